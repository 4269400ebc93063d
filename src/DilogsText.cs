using UnityEngine;

public class DilogsText : MonoBehaviour {

	private string text;
	public int fontSize=25;
	public float xPosition = 20;
	public float ypositon = 5;
	public Color textColor = Color.white;
	string headingtext = string.Empty;
	public GUISkin bubbleStyle;
	Vector2 rectPosition;
	public bool isStoreSelectDialog;
	public bool isDrageItemDialog;
	public bool isEndDialog;
	public bool isStartTutorial;
	public bool isStartTutorialChild;
	public bool LetsStart;
	public GameObject tutorailCompete;
	// Use this for initialization
	void Awake () {
	
	}
	
	/// <summary>
	/// Finishing the day during the tutorial also shows the completion object.
	/// </summary>
	void OnEnable(){

		if(isEndDialog && AppController.isTutorial)
		{
			tutorailCompete.SetActive(true);
		}



	}
	// Update is called once per frame
	void Update () {
		// The first flag that is set decides the text; with none set, text stays unset.
		if(isStoreSelectDialog)
		{

			text = "Click on the store button\n      to buy items";
		}
		else if(isDrageItemDialog)
		{

			text = "Drag items to place them anywhere you want:,\n     The green box shows you can\nplace the item and the red shows you can't";
		}
		else if(isEndDialog)
		{

			text = "        Congratulations!\n You have completed the\n              tutorial.";
		}
		else if(isStartTutorial)
		{

			text = "Follow instructions \n    to get trained!";
		}
		else if(isStartTutorialChild)
		{

			text = "Tutorial";
		}
		else if(LetsStart)
		{

			text = "Lets start selling the cakes!";
		}


	}


	/// <summary>
	/// Each label is drawn twice: first in purple, 2.5 pixels higher, as a shadow, then in
	/// textColor on top.
	/// </summary>
	void OnGUI(){

		// WorldToScreenPoint converts world coordinates in 3d to screen coordinates in 2d
		// normally on GUI we have to deal with the up-side down height so we have to subtract the height by the height of the screen

		rectPosition = Camera.main.WorldToScreenPoint (gameObject.transform.position);
		Color prevColor = bubbleStyle.customStyles [0].normal.textColor;
		bubbleStyle.customStyles [0].normal.textColor = new Color (0.5f, 0, 0.5f);
		// Font size is scaled through getMWidth so the text keeps its proportions on every screen
		// width.
		bubbleStyle.customStyles[0].fontSize = Mathf.FloorToInt (AppController.getMWidth(fontSize));
		GUI.Label (new Rect (rectPosition.x - AppController.getMWidth (xPosition), Screen.height-rectPosition.y-2.5f -AppController.getMHeight (ypositon), 0, 0), text, bubbleStyle.customStyles [0]);

		bubbleStyle.customStyles [0].normal.textColor = prevColor;

		// The style is shared through the GUISkin, so colour and size are set again before each
		// label.
		bubbleStyle.customStyles [0].normal.textColor = textColor;
		bubbleStyle.customStyles[0].fontSize = Mathf.FloorToInt (AppController.getMWidth(fontSize));
		GUI.Label (new Rect (rectPosition.x - AppController.getMWidth(xPosition), Screen.height-rectPosition.y -AppController.getMHeight (ypositon), 0, 0), text, bubbleStyle.customStyles [0]);
		
	}
}
