/*
 * Shows the recipe from bowlItem. SetRecipiPad puts each slot's item sprite on the pad, and Update
 * ticks a slot when its count reaches 0. OnGUI writes the remaining counts once showValue has run,
 * a second after Start.
 */
using UnityEngine;

public class recipyPad : MonoBehaviour {
	
	
	public Sprite[] items;
	public GameObject[] selectedItem;
	
	
	
	public GUISkin newSkin;
	
	
	public static bool showRecipyPad;
	
	
	// Use this for initialization
	void Start () {
		showRecipyPad = false;
		Invoke("showValue",1);
	}
	
	
	public void SetRecipiPad()
	{
		for(int i = 0 ; i < 3; i++)
		{
			// Item numbers index items directly, so items needs entries up to index 6.
			selectedItem[i].GetComponent<SpriteRenderer>().sprite = items[bowlItem._itemsNo[i]];
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		
			// Reads bowlItem's arrays every frame, so bowlItem must have been enabled first;
			// nothing here hides a tick again.
			if(bowlItem._EveryItemAmount[0] == 0)
			{
				selectedItem[0].transform.GetChild(0).gameObject.SetActive(true);
			}
			if(bowlItem._EveryItemAmount[1] == 0)
			{
				selectedItem[1].transform.GetChild(0).gameObject.SetActive(true);
			}
			if(bowlItem._EveryItemAmount[2] == 0)
			{
				selectedItem[2].transform.GetChild(0).gameObject.SetActive(true);
			}
	}
	
	void OnGUI()
	{
		// blenderDrag.atAnimEnd clears this flag, which hides the counts after the blender step.
		if(showRecipyPad)
		{
		newSkin.customStyles[0].fontSize = Mathf.CeilToInt(AppController.getMWidth(22));
		newSkin.customStyles[0].normal.textColor = Color.black;
		
		GUI.Label (new Rect (AppController.getMWidth(420), AppController.getMHeight(500), 0, 0),  " X "+bowlItem._EveryItemAmount[0].ToString(),newSkin.customStyles[0]);
		
		
		
		GUI.Label (new Rect (AppController.getMWidth(420), AppController.getMHeight(570), 0, 0),  " X "+bowlItem._EveryItemAmount[1].ToString(),newSkin.customStyles[0]);
		
		
		GUI.Label (new Rect (AppController.getMWidth(420),AppController.getMHeight(640), 0, 0),  " X "+bowlItem._EveryItemAmount[2].ToString(),newSkin.customStyles[0]);
		}
		
	}
	
	
	void showValue() {
		
		showRecipyPad = true;
		
		gameObject.GetComponent<Animator>().SetTrigger("pad");
	}
}
