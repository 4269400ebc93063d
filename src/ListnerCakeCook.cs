/*
 * Drives one oven's cake through five steps (Selection, Mixing, Baking, Shaping, Decoration) as a
 * tappable sprite. A tap in Selection opens the picker, whose IndexRecieved message stores the
 * cake and starts Mixing. In later steps a tap either plays the step animation, after which
 * AnimStateEnd advances the state, or opens that step's mini-game. Wrapping from Decoration back
 * to Selection spawns the finished draggable cake above the oven and hides this object until
 * CakePlaced. Tutorial hints are switched along the way.
 */
using UnityEngine;

public class ListnerCakeCook : MonoBehaviour {

	public enum cakeState 
	{	
		Selection,Mixing,Baking,Shaping,Decoration
	}
	
	public Sprite[] stateSprites;
	public Sprite[] stateSpriteTexts;
	public GameObject scroller;
	public GameObject CakePrefab;
	public GameObject[] miniGames;
	public GameObject OvenMiniGame;
	[HideInInspector]
	public cakeState ckState;
	
	public bool IsW8ing;
	public bool isMiniGame;
	private int miniGameIndex;
	private Vector3 OvenPosition;
	private int cakeIndex;
	private Animator animator;
	private SpriteRenderer sprendrer;
	private bool isDetected;
	
	void Start () 
	{
		scroller.SetActive(false);
		if(AppController.isTutorial)
		{
			// Tutorial Work
			GameObject Tutorial = GameObject.Find("Tutorial");
			// Moves the first tutorial hint onto this object and draws it three sorting orders
			// above it.
			Tutorial.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.transform.position = transform.root.position;
			Tutorial.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.GetComponent<Renderer>().sortingLayerName = transform.root.transform.GetComponent<Renderer>().sortingLayerName;
			Tutorial.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.transform.GetComponent<Renderer>().sortingOrder = transform.root.transform.GetComponent<Renderer>().sortingOrder+3;
			Tutorial.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.transform.gameObject.SetActive(true);
		}
		// The oven is the grandparent; its position anchors the spawned cake, and its sorting
		// settings are copied here.
		OvenPosition = transform.parent.parent.position;
		transform.GetComponent<Renderer>().sortingLayerName=transform.parent.parent.transform.GetComponent<Renderer>().sortingLayerName;
		transform.GetComponent<Renderer>().sortingOrder=transform.parent.parent.transform.GetComponent<Renderer>().sortingOrder;
	}
	
	void OnEnable () {
		animator = GetComponent<Animator>();
		sprendrer = GetComponent<SpriteRenderer>();
		// cakeCook false resets to Selection without spawning a cake.
		setState(cakeState.Selection,false);
		IsW8ing = false;
		isMiniGame = false;
	}
	
	void Update () 
	{
		if (AppController.isMiniGame) 
		{
			// Freezes the step animation while AppController.isMiniGame is set, which opening the
			// picker also sets.
			GetComponent<Animator> ().speed = 0f;
		}
		else
		{
			GetComponent<Animator> ().speed = 1f;
		}
		if(Utility.isClicked_2D(GetComponent<Collider2D>()))
		{
			if (AppController.isDialogue == false && AppController.isMiniGame == false && transform.GetComponent<Collider2D>().enabled==true) 
			{
				Utility.SoundPollInitCall();
				isDetected=true;
			}
		}
		// A press counts only while no dialogue or mini-game is open, and it is acted on at touch
		// release.
		if(isDetected && Utility.getTouched_Phase2D(0)==TouchPhase.Ended)
		{
			isDetected=false;
			if(isMiniGame)
			{
				// Picks one of five cake shapes at random for the mini-game.
				AppController.CakeShapeNumber = (AppController.CakeShape)(Random.Range(0,5));
				GameObject go = Instantiate(miniGames[miniGameIndex],new Vector3(Camera.main.transform.position.x,-1.06f,0f),transform.rotation);
				go.transform.parent = transform;
				AppController.isMiniGame = true;
			}
			else if( ckState == cakeState.Selection)
			{
				scroller.SetActive(true);
				AppController.isDialogue = true;
				AppController.isMiniGame = true;
			}
			else
			{
				gameObject.GetComponent<Collider2D>().enabled = false;
				gameObject.GetComponent<SpriteRenderer>().enabled = false;
				transform.GetChild(0).transform.gameObject.SetActive(true);
				animator.SetTrigger("click");
				// Shows the caption for the current step while its animation plays.
				transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = stateSpriteTexts[(int)ckState];
			}
		}
	}
	
	void AnimStateEnd()
	{
		GetComponent<AudioSource>().Stop();
		gameObject.GetComponent<Collider2D>().enabled = true;
		gameObject.GetComponent<SpriteRenderer>().enabled = true;
		transform.GetChild(0).transform.gameObject.SetActive(false);
		// Advances one step modulo 5; Decoration (4) wraps to Selection (0), and setState with its
		// default cakeCook true then spawns the cake.
		setState((cakeState)((((int)ckState) + 1) % 5));
	}
	void AnimStateStart()
	{
		if (AppController.isMusic) 
		{
			GetComponent<AudioSource>().Play();
		}
	}
	public void setState(cakeState state,bool cakeCook = true)
	{
		if ( !cakeCook || state != cakeState.Selection) {
			ckState = state;
			sprendrer.sprite = stateSprites [((int)state)];
			// Range(0,5) gives 0 to 4, so a mini-game comes one time in five, and always in the
			// tutorial. miniGameIndex maps Mixing to 0 through Decoration to 3 when indexing
			// miniGames.
			int chance = Random.Range (0, 5);
			if (AppController.isTutorial) {
				chance = 1;
			}
			if (chance == 1 && state != cakeState.Selection) {
				isMiniGame = true;
				miniGameIndex = (int)ckState - 1;
			} else {
				isMiniGame = false;
			}		
		} else {
			if(AppController.isTutorial)
			{
				GameObject Tutorial = GameObject.Find("Tutorial");
				Tutorial.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.SetActive(false);
				Tutorial.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.SetActive(true);
			}
			gameObject.SetActive(false);
			ItemButtonScrollerMine ibm = scroller.GetComponent<ItemButtonScrollerMine>();
			GameObject cake = Instantiate(CakePrefab,new Vector3(OvenPosition.x,OvenPosition.y + 0.25f,OvenPosition.z-1f),transform.rotation);
			cakeDraging cd = cake.GetComponent<cakeDraging>();
			cd.isItemOnTable = false;
			cd.initilizer = gameObject;
			// Plates, price and sprite come from the picker's arrays and style at cakeIndex, so
			// IndexRecieved must have set it first.
			cd.plates = ibm.numberOfPlates[cakeIndex];
			cd.price = ibm.price[cakeIndex];
			cd.cakeNumber = cakeIndex;
			cd.CakeInformation = new Vector2(transform.parent.parent.gameObject.GetComponent<ItemMovement>().itemInformation.x,transform.parent.parent.gameObject.GetComponent<ItemMovement>().itemInformation.y);
			Texture2D texture = ibm.optionsSkin.customStyles[cakeIndex].normal.background;
			// The pivot sits near the bottom centre at 100 pixels per unit; the polygon collider
			// is added after the sprite, so it follows the sprite's outline.
			cake.GetComponent<SpriteRenderer>().sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(.5f, .05f), 100.0f);
			cake.AddComponent<PolygonCollider2D>();
			cake.GetComponent<Renderer>().sortingOrder = transform.parent.parent.GetComponent<Renderer>().sortingOrder+1;
			cake.GetComponent<Renderer>().sortingLayerName=transform.parent.parent.GetComponent<Renderer>().sortingLayerName;
		}
	}

	public void CakePlaced()
	{
		// One time in five, the oven mini-game replaces this object for the next cake.
		int chance = Random.Range(0,5);
		if (chance == 0) 
		{
			gameObject.SetActive(false);
			OvenMiniGame.SetActive(true);
		}
		else
		{
			gameObject.SetActive(true);
			OvenMiniGame.SetActive(false);
		}
		if(AppController.isTutorial)
		{
			GameObject Tutorial = GameObject.Find("Tutorial");
			Tutorial.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.SetActive(false);
			Tutorial.transform.GetChild(0).gameObject.transform.GetChild(2).gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Called through SendMessage by the picker after payment; it closes the picker and clears the
	/// flags set when the picker opened.
	/// </summary>
	private void IndexRecieved(int index){
		cakeIndex = index;
		setState(cakeState.Mixing);
		IsW8ing = false;
		AppController.isDialogue = false;
		scroller.SetActive(false);
		AppController.isMiniGame = false;
	}
}
