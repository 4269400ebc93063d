/*
 * Lets a cleaner or paint tool be dragged by touch, and reports what is held through two static
 * flags that cleningObjectScript reads to show its spot highlights. A touch on the collider
 * records the finger offset, enlarges the tool to scale and raises the flag chosen by isPaint.
 * While the touch is held the tool follows the finger, and ending the touch lowers the flag. With
 * no touch the tool eases back to its start.
 */
using UnityEngine;

public class DragCleaner : MonoBehaviour {
	
	private bool detected;
	
	private Vector3 initialPosition;
	
	private Vector2 offset;
	
	
	public static bool isCleanerSelected = false;
	
	public bool isPaint;
	
	public static bool isPaintSelected;
	
	private Vector3 initialSize;
	
	public Vector3 scale;
	
	private Animator dogAnimator;
	
	void Awake () {
		
	}
	
	float animTime =1;
	
	/// <summary>
	/// Both flags are static and outlive this object, so Start lowers them before any touch; the
	/// position and size recorded here are where the return animation goes back to.
	/// </summary>
	void Start () {
		
		isCleanerSelected= false;
		isPaintSelected = false;
		initialPosition = transform.position;
		initialSize = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		
		
		// animTime climbs 0.05 a frame, so the return takes about 20 frames; because each Lerp
		// starts from the current position, the tool eases in rather than moving at a steady
		// speed.
		if(!Utility.isTouched() && animTime <1 && !detected)
		{
			transform.localScale = initialSize;
			animTime +=0.05f;
			transform.position = new Vector3(Mathf.Lerp(transform.position.x,initialPosition.x,animTime), Mathf.Lerp(transform.position.y,initialPosition.y,animTime) , transform.position.z);
		}
		
	if(Utility.isTouched())
	{
			if(Utility.isClicked_2D(GetComponent<Collider2D>()) && !detected)
			{
				if(AppController.isMusic)
				{Utility.SoundPollInitCall();
					GetComponent<AudioSource>().Play();
				}
				animTime =0;
					offset = new Vector2(gameObject.transform.position.x - Utility.getPositionVector2().x,gameObject.transform.position.y - Utility.getPositionVector2().y);
					
					detected = true;
					
					transform.localScale = scale ;
					if(isPaint)
						isPaintSelected = true;
					else
						isCleanerSelected = true;
			}
			
			if(detected)
			{
				gameObject.transform.position = new Vector3(Utility.getPositionVector2().x + offset.x , Utility.getPositionVector2().y + offset.y, transform.position.z);
					
					// The touch's end clears the selection; the held flag also drives the spot
					// highlight.
					if((Utility.getTouched_Phase2D(0) == TouchPhase.Ended || Utility.getTouched_Phase2D(0) == TouchPhase.Canceled) && detected)
					{
						detected = false;
						GetComponent<AudioSource>().Stop();
					
						if(isPaint)
							isPaintSelected = false;
						else
							isCleanerSelected = false;
					}
			}
			
	}
	}
}
