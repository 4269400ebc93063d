/*
 * Lets a bulb item be dragged onto either of two bulb slots. Each fit starts that slot's
 * animation, marks its OnBulbAnim done and raises the shared itemDoneCount. That count stops
 * further grabs at 2 and lets OnBulbAnim set isBulbDone. isBulbClicked tells the slots to show
 * their arrows while the item is held.
 */
using UnityEngine;

public class drageItem : MonoBehaviour {
	
	private bool detected;
	private Vector2 offset;
	private Vector3 initialPosition;
	private float animTime;
	private Vector3 initialScale;
	
	public static bool isBulbClicked;
	bool goToInitial = true;
	
	public float x = 1f,y = 1f;
	
	public GameObject[] otherObject;
	
	public static bool isDone = false;
	
	
	public static int itemDoneCount;
	
	void Awake () {
		isBulbClicked = false;
	}
	
	/// <summary>
	/// Re-enabling resets the fit count so both slots can be filled again; goToInitial false keeps
	/// the item still until it is first grabbed.
	/// </summary>
	void OnEnable(){
		
		itemDoneCount = 0;
		goToInitial = false;
		
	}
	
	
	// Update is called once per frame
	void Update () {
	
			
				
				if(!AppController.isDialogue)
				if(Utility.isClicked_2D(GetComponent<Collider2D>()) && itemDoneCount< 2)
				{
						Utility.SoundPollInitCall();
				
				initialScale = transform.localScale;
				transform.localScale = new Vector3(x,y,1);
						offset = new Vector2(transform.position.x - Utility.getPositionVector2().x,transform.position.y -Utility.getPositionVector2().y);
						
						detected = true;
						
							// A grab while it eases home keeps its home.
							if(!goToInitial || animTime >= 1)
							initialPosition = transform.position;
						goToInitial = true;
						
						isBulbClicked = true;
						
						animTime = 0;
						
				}
			
			if(detected)
			{
				transform.position = new Vector3(Utility.getPositionVector2().x + offset.x , Utility.getPositionVector2().y + offset.y, transform.position.z);
					
					
					// Slot 0 is tested first, so an item overlapping both slots fills only slot 0
					// in that frame; setting detected false and snapping home end the drag, so one
					// drop counts once.
					if(GetComponent<Collider2D>().bounds.Intersects(otherObject[0].GetComponent<Collider2D>().bounds))
					{
						otherObject[0].GetComponent<Animator>().SetTrigger("start");
						
						otherObject[0].GetComponent<Collider2D>().enabled = false;
						
						transform.position = initialPosition;
						otherObject[0].GetComponent<OnBulbAnim>().isDone = true;
						if(AppController.isMusic)
						otherObject[0].GetComponent<AudioSource>().Play();
						
						animTime = 1;
						detected = false;
						
						isBulbClicked = false;
						
						itemDoneCount ++;
					}
					else if(GetComponent<Collider2D>().bounds.Intersects(otherObject[1].GetComponent<Collider2D>().bounds))
					{
					
					
						if( AppController.isMusic)
						otherObject[1].GetComponent<AudioSource>().Play();
					
						otherObject[1].GetComponent<Animator>().SetTrigger("start");
						otherObject[1].GetComponent<Collider2D>().enabled = false;
						otherObject[1].GetComponent<OnBulbAnim>().isDone = true;
						
						transform.position = initialPosition;
						animTime = 1;
						detected = false;
						
						isBulbClicked = false;
						itemDoneCount ++;
							
					}
					
					
					 
				// Release restores the size saved at the grab and starts the ease home.
				if(Utility.getTouched_Phase2D(0) == TouchPhase.Ended || Utility.getTouched_Phase2D(0) == TouchPhase.Canceled)
				{
					detected = false;
					
					goToInitial = true;
					transform.localScale = initialScale;
					
					
					isBulbClicked = false;
				}
			}
			
			
			
			// The ease runs about 20 frames at 0.05 per frame; a fit sets animTime to 1, so no
			// ease follows it.
			if(!Utility.isTouched() && animTime <1 && goToInitial && !detected)
			{
				animTime +=0.05f;
				transform.position = new Vector3(Mathf.Lerp(transform.position.x,initialPosition.x,animTime), Mathf.Lerp(transform.position.y,initialPosition.y,animTime) , transform.position.z);
			}
		
	}
}
