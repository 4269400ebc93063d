/*
 * Tracks one bulb slot: its arrow shows while a bulb item is dragged and this slot is unfilled,
 * and AnimEnd sets the shared isBulbDone and the tick only once drageItem has counted two fits.
 */
using UnityEngine;

public class OnBulbAnim : MonoBehaviour {
	
	public static bool isBulbDone;
	
	public GameObject tick;
	public  bool isDone;
	
	public GameObject arrow;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
			
			if(!isDone && drageItem.isBulbClicked)
			{
				arrow.SetActive(true);
				
			}else
				arrow.SetActive(false);
			
	}
	
	void OnEnable(){
		
		tick.SetActive(false);
		isBulbDone = false;
		
	}
	
	void AnimEnd()
	{
		isDone = true;
		if(drageItem.itemDoneCount >=2)
		{
			isBulbDone  = true;
			tick.SetActive(true);
		}
	}
}
