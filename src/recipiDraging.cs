/*
 * Lets a recipe item be dragged into the bowl (OtherObject). If bowlItem still needs that item
 * number, the drop plays a pouring animation and leaves the item in place. onAnimEnd later lowers
 * the recipe count, then sends the item home. When all three counts reach 0 it flags the bowl as
 * full and makes the blender blink. Items 5 and 6 always stay visible and pour through the
 * separate flourOrMilk object; other items are hidden until grabbed.
 */
using UnityEngine;

public class recipiDraging : MonoBehaviour {
	
		private bool detected;
		private Vector2 offset;
		private Vector3 initialPosition;
		private float animTime;
		private Vector3 initialScale;
		private int initialSortingOrder;
	
		public float x = 1f,y = 1f;
	
		public GameObject flourOrMilk;
		
		public GameObject OtherObject;
		
		public int itemNumber;
		
		public Vector3 positionAnim;
		
		SpriteRenderer sprend;
		SpriteRenderer sprendFlorMilk;
		
		bool goToInitial = true;
	
	void Awake () {
		
		initialSortingOrder = GetComponent<Renderer>().sortingOrder;
		
		sprend = GetComponent<SpriteRenderer>();
		
		initialPosition = transform.position;
		initialScale = transform.localScale;
		
		// Items 5 and 6 need flourOrMilk set, since their branches use flourOrMilk and
		// sprendFlorMilk without a check.
		if(flourOrMilk != null)
		{
			sprendFlorMilk = flourOrMilk.GetComponent<SpriteRenderer>();
			
			
			sprendFlorMilk.color = new Color(1,1,1,0.5f);
			
			sprendFlorMilk.enabled = false;
			
		}
	}
	
	void OnEnable () {
	
	// Each enable hides ordinary items and snaps every item to the position captured in Awake.
	if(itemNumber != 5  && itemNumber != 6)
	sprend.enabled = false;
	
	transform.position = initialPosition;
	transform.localScale = initialScale;
	goToInitial = true;
	
	}
	void Update () {
			
			
				if(!AppController.isDialogue)
				if(Utility.isClicked_2D(GetComponent<Collider2D>()))
				{
					
					Utility.SoundPollInitCall();
					
					animTime = 0;
					
					transform.localScale = new Vector3(x,y,1);
						offset = new Vector2(transform.position.x - Utility.getPositionVector2().x,transform.position.y -Utility.getPositionVector2().y);
						
						detected = true;
						
						sprend.enabled = true;
						if(itemNumber ==5 || itemNumber == 6)
						sprendFlorMilk.enabled = true;
						
				}
			
			if(detected)
			{
				transform.position = new Vector3(Utility.getPositionVector2().x + offset.x , Utility.getPositionVector2().y + offset.y, transform.position.z);
					
					if(GetComponent<Collider2D>().bounds.Intersects(OtherObject.GetComponent<Collider2D>().bounds))
					{
						
						
						// Dropping an item that is not in the recipe, or is already used up, does
						// nothing, so releasing lets the item ease home.
						if(bowlItem.checkIsItemRequired(itemNumber))
						{
							detected = false;
							GetComponent<Renderer>().sortingOrder =initialSortingOrder;
							if(itemNumber == 5 || itemNumber == 6)
							{
								flourOrMilk .SetActive(true);
								flourOrMilk.GetComponent<Animator>().SetTrigger("start");
								
								
								sprend.enabled = false;
								sprendFlorMilk.enabled = true;
								sprendFlorMilk.color = new Color(1,1,1,1);
								
								detected = false;
							}
							else
							{
								GetComponent<Animator>().SetTrigger("start");
								
								if(AppController.isMusic)
								{GetComponent<AudioSource>().Play();}
							}
							
							goToInitial = false;
							
							// Sorting order 10 draws the item above the bowl while it pours;
							// ending the touch or finishing the ease home restores the saved
							// order.
							GetComponent<Renderer>().sortingOrder =10;
						}
					
					
					}
				
				if(Utility.getTouched_Phase2D(0) == TouchPhase.Ended || Utility.getTouched_Phase2D(0) == TouchPhase.Canceled)
				{
						GetComponent<Renderer>().sortingOrder =initialSortingOrder;
					detected = false;
					transform.localScale = initialScale;
				}
			}
			
			
			
			if(!Utility.isTouched() && animTime <1 && goToInitial && !detected)
			{
				// A step of 0.01 gives about 100 frames. On the last one the item is hidden again,
				// or the pour object is put away. Mathf.Lerp clamps its factor, so that frame
				// lands the item on home.
				animTime +=0.01f;
				if(animTime >1)
				{
					
					GetComponent<Renderer>().sortingOrder =initialSortingOrder;
					if(itemNumber !=5 && itemNumber != 6)
					{
						sprend.enabled = false;
					}
					else
					{
						
						flourOrMilk.SetActive(false);
						
						sprendFlorMilk.color = new Color(1,1,1,0.5f);
						sprendFlorMilk.enabled = false;
					}
				}
				transform.position = new Vector3(Mathf.Lerp(transform.position.x,initialPosition.x,animTime), Mathf.Lerp(transform.position.y,initialPosition.y,animTime) , transform.position.z);
			}
		
	}
	
	public void onAnimEnd()
	{
		for(int i = 0 ; i < bowlItem._itemsNo.Length; i++)
		{
			if(bowlItem._itemsNo[i] == itemNumber && bowlItem._EveryItemAmount[i]>0)
			{
			// Only the matched slot is lowered; for example, amounts 0, 0, 1 become 0, 0, 0 here,
			// which raises AllItemDone and starts the blender blinking.
			bowlItem._EveryItemAmount[i] =bowlItem._EveryItemAmount[i] - 1;
				
				//check if all done
				if(bowlItem._EveryItemAmount[1] ==0 && bowlItem._EveryItemAmount[0] ==0 && bowlItem._EveryItemAmount[2] ==0)
				{
					
					bowlItem.AllItemDone = true;
					
					blenderDrag.blinkBlender();
				}
			}
			
		}
		
		detected = false;
		if(itemNumber !=5 && itemNumber != 6)
		{
			transform.position = initialPosition;
			
		}
		else
		{
			flourOrMilk.SetActive(false);
			
			// Items 5 and 6 restart from the pour object's position and, with goToInitial set,
			// ease home instead of jumping.
			transform.position = flourOrMilk.transform.position;
		}
		
		goToInitial=true;
		
	}
	
}
