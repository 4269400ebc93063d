/*
 * Lets a screw be dragged onto any of the screwItems targets. An overlap marks that target done,
 * starts the screwing animation and holds the screw there. animEnd then swaps the target to
 * fixedSprite, sends the screw home and counts it. The fourth count shows the tick and sets
 * isScrewDone for Gmini_4_Done. isScrewClicked lets the targets show their highlight while the
 * screw is held.
 */
using UnityEngine;

public class screw : MonoBehaviour {
	
	
	private bool detected;
	private Vector2 offset;
	private Vector3 initialPosition;
	
	public GameObject tick;
	
	public GameObject[] OtherObject;
	
	public GameObject thisCollider;
	
	float animTime =0;
	
	public static bool isScrewClicked;
	public static bool isScrewDone;
	
	public Sprite fixedSprite;
	
	Vector3 initialScale;
	
	bool goToInitial;
	
	public static int ScrewCount =0;
	
	GameObject curentCollided = null;
	Animator anim;
	
	public float x = 1f,y = 1f;

	/// <summary>
	/// Awake resets the static count and flag so a new instance starts at zero screws.
	/// </summary>
	void Awake()
	{
		isScrewDone = false;
		
		anim = GetComponent<Animator>();
		
		ScrewCount = 0;
		
		 curentCollided = null;
	}
	// Update is called once per frame
	void Update () {
		
				
				// ScrewCount <= 3 allows grabs for counts 0 to 3; after the fourth animEnd the
				// count is 4 and grabbing stops.
				if(!AppController.isDialogue)
				if(Utility.isClicked_2D(GetComponent<Collider2D>()) && ScrewCount <=3)
				{
					
					Utility.SoundPollInitCall();
				
					initialScale = transform.localScale;
					transform.localScale = new Vector3(x,y,1);
						offset = new Vector2(transform.position.x - Utility.getPositionVector2().x,transform.position.y -Utility.getPositionVector2().y);
						
						detected = true;
						
						isScrewClicked = true;
							// A grab while it eases home keeps its home.
							if(!goToInitial || animTime >= 1)
							initialPosition = transform.position;
						
						animTime = 0;
						
				}
			
			if(detected)
			{
				transform.position = new Vector3(Utility.getPositionVector2().x + offset.x , Utility.getPositionVector2().y + offset.y, transform.position.z);
					
					foreach(GameObject otherObject in OtherObject)
					{
						
					if(thisCollider.GetComponent<Collider2D>().bounds.Intersects(otherObject.GetComponent<Collider2D>().bounds))
					{
						curentCollided = otherObject;
						// Marking the target done turns off its highlight in screwItems.
						curentCollided.GetComponent<screwItems>().isDone = true;
						
						isScrewClicked = false;
						
						curentCollided.GetComponent<Collider2D>().enabled = false;
						
						curentCollided.transform.position = new Vector3(	curentCollided.transform.position.x,	curentCollided.transform.position.y,2);
						
						detected = false;
						// goToInitial false keeps the screw at the target while the animation
						// plays; animEnd sets it again.
						goToInitial = false;
						
						anim.SetTrigger("start");
						
						if( AppController.isMusic)
						GetComponent<AudioSource>().Play();
						
					}
					}
					
				if(Utility.getTouched_Phase2D(0) == TouchPhase.Ended || Utility.getTouched_Phase2D(0) == TouchPhase.Canceled)
				{
					isScrewClicked = false;
					detected = false;
					goToInitial = true;
					transform.localScale = initialScale;
				
				}
			}
			
			
			
			if(!Utility.isTouched() && animTime <1 && goToInitial && !detected)
			{
				animTime +=0.05f;
				transform.position = new Vector3(Mathf.Lerp(transform.position.x,initialPosition.x,animTime), Mathf.Lerp(transform.position.y,initialPosition.y,animTime) , transform.position.z);
			}
		
	}
	
	void animEnd()
	{
		GetComponent<AudioSource>().Stop();
		
		// animTime 0 with goToInitial true would start an ease, but the screw is already placed at
		// initialPosition, so it stays home.
		animTime = 0;
		
		isScrewClicked = false;
		
		transform.position = initialPosition;
		
		curentCollided.GetComponent<SpriteRenderer>().sprite = fixedSprite;
		
		goToInitial = true;
		
		ScrewCount ++;
		
		if(ScrewCount >= 4)
		{
		tick.SetActive(true);
		isScrewDone = true;
		}
	}
}
