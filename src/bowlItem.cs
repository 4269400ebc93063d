/*
 * Picks the recipe each time the bowl is enabled and holds it in static arrays shared with
 * recipiDraging and recipyPad.
 */
using UnityEngine;

public class bowlItem : MonoBehaviour {

	
	public int totalItem;
	
	public GameObject recipiPad;
	
	public static int[] _EveryItemAmount ;
	public static int[] _itemsNo ;
	
	
	public static bool AllItemDone;
	
	
	recipyPad rcPad;
	
	void Awake () {
		
		rcPad = recipiPad.GetComponent<recipyPad>();
	}
	
	
	// Use this for initialization
	void OnEnable () {
		
		_itemsNo= new int[3];
		_EveryItemAmount = new int[3];
		
		// Slots draw from disjoint ranges (0–1, 2–4 and 5–6), so an item number matches at most
		// one slot; only items 5 and 6, which only slot 2 can hold, need 1 to 3 units, for example
		// item 6 with amount 2.
		for(int i = 0 ; i < _itemsNo.Length; i++)
		{
			if(i==0)
			_itemsNo[i]=Random.Range(0,2);
			else if(i==1)
			_itemsNo[i]=Random.Range(2,5);
			else
			_itemsNo[i]=Random.Range(5,7);
			
			if(_itemsNo[i] != 5  && _itemsNo[i] != 6)
			_EveryItemAmount[i] = 1;
			else
			_EveryItemAmount[i] = Random.Range(1,4);
		}
		
	rcPad.SetRecipiPad();
		
	}
	
	/// <summary>
	/// Needs OnEnable to have filled the arrays; returns false once the matching slot's count has
	/// reached 0.
	/// </summary>
	public static bool checkIsItemRequired(int itemNumber)
	{
		bool returnValue = false;
		
		for(int i = 0 ; i < _itemsNo.Length; i++)
		{
			if(_itemsNo[i] == itemNumber && _EveryItemAmount[i]>0)
			{
			returnValue = true;
			}
			
		}
		
		
		return returnValue;
	}
	
	// Update is called once per frame
	void Update () {
			
	}
}
