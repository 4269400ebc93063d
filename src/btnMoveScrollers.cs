/*
 * Steps the picker's horizontal scroll by clickAdder on each tap, clamped between 0 and
 * maxValue_x, and shrinks the button while it is pressed.
 */
using UnityEngine;

public class btnMoveScrollers : MonoBehaviour {

	public GameObject scrollers;
	public float clickAdder;
	public float maxValue_x;
	public bool MoveForward;
	public float initial_X;
	public float initial_y;

	private ItemButtonScrollerMine _scroller;
	
	void Start () {
		_scroller = scrollers.GetComponent<ItemButtonScrollerMine> ();
		_scroller.scrollBarPosition.x = 0;
		// Re-anchors the button relative to the camera and places it in front of the scene.
		float tempX = transform.localPosition.x + Camera.main.gameObject.transform.position.x - transform.root.transform.position.x;
		float tempY = transform.localPosition.y + Camera.main.gameObject.transform.position.y - transform.root.transform.position.y;
		transform.localPosition = new Vector3(tempX,tempY,-2f);
		transform.localScale = new Vector3 (1.6f, 2f, 1f);
	}	
	// Update is called once per frame
	void Update () {
		if (!AppController.showPurchaseDialogue) 
		{
			if (Utility.isClicked_2D(GetComponent<Collider2D>()))
			{
				Utility.SoundPollInitCall();
				if (MoveForward) 
				{
					// Example: clickAdder 300, offset 900 and maxValue_x 1000 give 1200, which is
					// not below 1000, so the offset becomes 1000.
					if((clickAdder + _scroller.scrollBarPosition.x) < maxValue_x)
					{
						_scroller.scrollBarPosition.x +=  clickAdder;
					}
					else
					{
						_scroller.scrollBarPosition.x = maxValue_x;
					}
				}
				else
				{
					if(_scroller.scrollBarPosition.x - clickAdder > 0)
					{
						_scroller.scrollBarPosition.x -=  clickAdder;
					}
					else
					{
						_scroller.scrollBarPosition.x = 0;
					}
				}
				// Pressed scale, restored at touch release.
				transform.localScale = new Vector3 (1.4f, 1.7f, 1f);
			}

			if (Utility.getTouched_Phase2D (0) == TouchPhase.Ended) 
			{
				transform.localScale = new Vector3 (1.6f, 2f, 1f);
			}
		}
	}
}
