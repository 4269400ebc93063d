/*
 * Drives the blender step. Once every recipe item is in the bowl, the blender can be dragged onto
 * OtherObject, which hides it and starts the HintBlender animation. atAnimEnd then brings the
 * blender back, marks the step done and reports it. A small state machine separates idle, blinking
 * (set by blinkBlender when the bowl fills) and rotation. CurentState and anim are static, so
 * blinkBlender acts on whichever instance woke last.
 */
using UnityEngine;

public class blenderDrag : MonoBehaviour {
	
	enum BlenderState{
		idle,
		blinking,
		rotation
	}
	
	
	
	private bool detected;
	private Vector2 offset;
	private Vector3 initialPosition;
	private float animTime;
	private Vector3 initialScale;
	static BlenderState CurentState;
	
	private bool goToInitial = true;
	
	
	public float x = 1f,y = 1f;
	
	
	
	public GameObject HintBlender;
	
	
	public GameObject OtherObject;
	
	public GameObject thisCollider;
	
	public static bool isDone = false;
	
	static Animator anim;
	
	/// <summary>
	/// Needs some blenderDrag to have woken first, as anim is assigned only in Awake.
	/// </summary>
	public static void blinkBlender()
	{
		CurentState =BlenderState.blinking;
		
		anim.SetTrigger("blink");
		
	}
	
	
	SpriteRenderer sprendrer;
	void Awake () {
		
		
		CurentState = BlenderState.idle;
		
		anim = GetComponent<Animator>();
		
		initialScale =transform.localScale;
		HintBlender.SetActive(false);
		
		sprendrer = HintBlender.GetComponent<SpriteRenderer>();
		
		// The hint starts at half alpha as a ghost of the drop target and turns fully opaque only
		// when the blender is dropped.
		sprendrer.color = new Color(1,1,1,0.5f);
	}
	
	void OnEnable(){
		
		isDone = false;
		transform.localScale = initialScale;
		goToInitial = true;
		bowlItem.AllItemDone = false;
		goToInitial = false;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!AppController.isDialogue)
		if(Utility.isClicked_2D(GetComponent<Collider2D>()) && bowlItem.AllItemDone && !isDone)
		{
			Utility.SoundPollInitCall();	
				transform.localScale = new Vector3(x,y,1);
			offset = new Vector2(transform.position.x - Utility.getPositionVector2(). x,transform.position.y - Utility.getPositionVector2().y);	
				detected = true;
				initialPosition = transform.position;
			
			// Grabbing ends any blinking, so the prompt stops once the player picks the blender
			// up.
			if(CurentState == BlenderState.blinking)
				{
					CurentState = BlenderState.idle;
					anim.SetTrigger("idle");
				}
			
			animTime = 0;
			HintBlender.SetActive(true);
		}
		
		
				
		
			if(detected)
			{
				transform.position = new Vector3(Utility.getPositionVector2().x + offset.x , Utility.getPositionVector2().y + offset.y, transform.position.z);
					if(thisCollider.GetComponent<Collider2D>().bounds.Intersects(OtherObject.GetComponent<Collider2D>().bounds))
					{
						// Only an idle blender starts rotating; deactivating the object stops
						// further Update calls until atAnimEnd reactivates it.
						if(CurentState ==BlenderState.idle)
						{
							CurentState = BlenderState.rotation;
							
							sprendrer.color = new Color(1,1,1,1);
							
							GetComponent<SpriteRenderer>().enabled = false;
							HintBlender.GetComponent<Animator>().SetTrigger("start");
							goToInitial = false;
							detected = false;
							isDone = true;
							gameObject.SetActive(false);
							
						}
					}
				if(Utility.getTouched_Phase2D(0) == TouchPhase.Ended || Utility.getTouched_Phase2D(0) == TouchPhase.Canceled)
				{
					detected = false;
					transform.localScale = initialScale;
					goToInitial = true;
					
					if(CurentState == BlenderState.rotation)
					{
						sprendrer.color = new Color(1,1,1,0.5f);
						
						HintBlender.SetActive(false);
					 CurentState =BlenderState.idle;
					anim.SetTrigger("idle");
					}
					
				}
				
				
				
			}
			
			
			// The return runs only after a release has set goToInitial, easing over about 20
			// frames toward the position recorded at the grab.
			if(!Utility.isTouched() && animTime <1 && goToInitial && !detected)
			{
				HintBlender.SetActive(false);
				animTime +=0.05f;
				transform.position = new Vector3(Mathf.Lerp(transform.position.x,initialPosition.x,animTime), Mathf.Lerp(transform.position.y,initialPosition.y,animTime) , transform.position.z);
			}
		
			
	
	}
	
	public void atAnimEnd()
	{
		
		Log.LogCount("Gmini",0);
		// Shown again before isDone is set, as OnEnable clears it.
		gameObject.SetActive(true);
		isDone = true;
		recipyPad.showRecipyPad = false;
		
		gminiDone.workDone();
		
		goToInitial = true;
		
		GetComponent<SpriteRenderer>().enabled = true;
		
		 goToInitial = true;
		
		 animTime = 0;
		
		// Starting from the hint's position with animTime 0 makes the blender glide home from
		// where the animation finished.
		transform.position = HintBlender.transform.position;
		
		HintBlender.SetActive(false);
		
	}
	
	
}
