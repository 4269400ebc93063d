/*
 * Draws a 24-cake picker as a scrollable immediate-mode GUI window and reports the chosen cake to
 * a listener object. Update reads single-touch input to drag the list, fling it with decaying
 * inertia, or pick a cell. OnGUI lays out and draws the cells each frame, and the geometry it
 * stores (windowRect, listVisibleInWindowSize, itemsIn_axis) is what Update's hit tests read. A
 * picked cell passes a lock, heart and coin check before the listener receives IndexRecieved. Lock
 * states persist through PlayerPrefsX under one key.
 */
using UnityEngine;

public class ItemButtonScrollerMine : MonoBehaviour
{
	public enum ORIENTATION
	{
		VERTICAL,HORIZONTAL
	}
	public GUISkin optionsSkin;
	public Texture2D btnSelection;
	public Texture2D btnCook;
	public Texture2D btnUnlock;
	public Texture2D heartBar;
	public Texture2D priceBar;
	/// <summary>
	/// Per-cake values indexed by cell number; each array needs at least totalItems entries because
	/// DoWindow and onItemClicked index them directly.
	/// </summary>
	public int[] heart;
	public int[] price;
	public int[] numberOfPlates;
	public GUIStyle rowSelectedStyle;
	public int lockerId;
	public int scrollerId;
	public ORIENTATION orientation;
	public Vector2 windowPosition;
	public Vector2 windowSize;
	public Vector2 listPadding;
	public Vector2 buttonMargin;
	public Vector2 scrollBarPosition;
	/// <summary>
	/// -1 means no cell is pending. A Began touch sets it, and a drag beyond 5 units or leaving the
	/// list clears it, so only a still tap reaches onItemClicked.
	/// </summary>
	private int selectedItemIndex=-1;
	public float inertiaDuration=.75f;
	public float scrollerSpeed;
	public float itemSizeFactor=1.0f;
	public int parallelItems=1;
	public GameObject listener;

	/// <summary>
	/// True marks a locked cake. Start loads it from PlayerPrefs when saved, otherwise the
	/// inspector values are written as the initial state.
	/// </summary>
	public bool[] LockCakesArray;
	public bool isItemsLock;
	
	public GameObject selectYourCake;
	//Privates
	private const string key = "LockArray";
	private int totalItems;
	/// <summary>
	/// Fling speed set on touch release; while it is nonzero, Update keeps gliding the list.
	/// </summary>
	private float scrollVelocity=0.0f;
	private float timeTouchPhaseEnded;
	/// <summary>
	/// Last drag speed level, from -3 to 3, multiplied by scrollerSpeed on release.
	/// </summary>
	private int direction;
	private Vector2 itemsIn_axis;
	private Vector2 itemSize;
	private Rect windowRect;
	private Vector2 listVisibleInWindowSize;
	private Rect rBtn;
	private int cake1;
	private int cake2;
	private Color oldcolor;

	void OnEnable()
	{
		selectYourCake.SetActive(true);
		// Random.Range with ints excludes the upper bound, so both decorative cakes come from
		// styles 0 to 23, the same styles the list cells use; both may pick the same cake.
		cake1 = Random.Range(0, 24);
		cake2 = Random.Range(0, 24);
		if (AppController.isMusic) 
		{
			GetComponent<AudioSource>().Play();
		}
	}

	//Initialization
	void Start()
	{
		if (PlayerPrefs.HasKey(key))
			LockCakesArray = PlayerPrefsX.GetBoolArray(key);
		else
			PlayerPrefsX.SetBoolArray(key, LockCakesArray);
		// Fixed at 24; heart, price, numberOfPlates, LockCakesArray and customStyles 0 to 23 must
		// cover this many entries.
		totalItems=24;
		// Cell size is the selection texture size converted to screen scale, then multiplied by
		// itemSizeFactor.
		itemSize.x=AppController.getMWidth( btnSelection.width);
		itemSize.y=AppController.getMHeight( btnSelection.height);
		itemSize.x*=itemSizeFactor;
		itemSize.y*=itemSizeFactor;
	}

	//Update
	void Update()
	{
		if (!AppController.showPurchaseDialogue)
		{
			// Only a single finger drives the list; with zero or several touches the else branch
			// below runs the inertia glide instead.
			if(Input.touchCount == 1)//if U touch your mobile device
			{
				Touch t=Input.touches[0];
				bool touchIn=IsTouchInsideList(t.position);
				// A fresh touch inside the list picks the cell under it and stops any glide.
				if( t.phase==TouchPhase.Began && touchIn)
				{
					selectedItemIndex=TouchToRowIndex(t.position);
					scrollVelocity=0.0F;
				}
				else if(t.phase==TouchPhase.Canceled || !touchIn)
				{
					selectedItemIndex=-1;
				}
				else if(t.phase==TouchPhase.Moved && touchIn)
				{
					if(orientation==ORIENTATION.VERTICAL)
					{
						// Moves under 5 units keep the pending tap, so small jitter still counts
						// as a selection.
						if(t.deltaPosition.y>5.0f||t.deltaPosition.y<-5.0f)
						{
							selectedItemIndex=-1;
							scrollBarPosition.y+=t.deltaPosition.y;
						}
						
						// Buckets the per-frame move into a speed level: 0 for none, 1 for under
						// 20, 2 from 20, 3 above 70, negatives mirrored. Example: a move of 45
						// gives 2, a move of -80 gives -3.
						if(t.deltaPosition.y==0)
						{direction=0;}
						if(t.deltaPosition.y < 20)
						{if(t.deltaPosition.y > 0)
							{direction=1;}
						}
						if(t.deltaPosition.y >= 20)
						{direction=2;}
						if(t.deltaPosition.y > 70)
						{direction=3;}
						
						if(t.deltaPosition.y < 0)
						{if(t.deltaPosition.y > -20)
							{direction=-1;}
						}
						if(t.deltaPosition.y <= -20)
						{direction =-2;}
						if(t.deltaPosition.y < -70)
						{direction=-3;}
						
					}
					else
					{
						if(t.deltaPosition.x>5||t.deltaPosition.x<-5)
						{
							selectedItemIndex=-1;
							// The horizontal drag subtracts x so the content follows the finger;
							// the vertical case adds y because screen y grows upward while GUI y
							// grows downward.
							scrollBarPosition.x-=t.deltaPosition.x;
						}
						
						if(t.deltaPosition.x==0)
						{direction=0;}
						if(t.deltaPosition.x < 20)
						{if(t.deltaPosition.x > 0)
							{direction=1;}
						}
						if(t.deltaPosition.x >= 20)
						{direction=2;}
						if(t.deltaPosition.x > 70)
						{direction=3;}
						
						if(t.deltaPosition.x < 0)
						{if(t.deltaPosition.x > -20)
							{direction=-1;}
						}
						if(t.deltaPosition.x <= -20)
						{direction =-2;}
						if(t.deltaPosition.x < -70)
						{direction=-3;}
					}
				}
				else if( t.phase==TouchPhase.Ended && touchIn)
				{
					if(selectedItemIndex>-1)
					{
						Debug.Log("Player selected row "+selectedItemIndex);
						onItemClicked(selectedItemIndex);
						scrollVelocity=0.0f;
						direction=0;
						selectedItemIndex=-1;
					}
					else
					{
					// Fling speed is the last drag level times scrollerSpeed divided by that
					// frame's duration. Example: level 2, scrollerSpeed 10 and deltaTime 0.02 give
					// 1000 units per second.
					scrollVelocity=direction*scrollerSpeed/t.deltaTime;
					timeTouchPhaseEnded=Time.time;
					}
				}
				
			}
			else
			{
				selectedItemIndex=-1;
				if(scrollVelocity!=0.0f)
				{
					float t=Time.time;
					t-=timeTouchPhaseEnded;
					// t is the fraction of inertiaDuration elapsed since release. Lerp clamps it,
					// so speed falls linearly from scrollVelocity to 0, and the glide ends once t
					// reaches 1.
					t/=inertiaDuration;
					
					float v=Mathf.Lerp(scrollVelocity, 0, t);
					if(orientation==ORIENTATION.VERTICAL)
					{scrollBarPosition.y+=v*Time.deltaTime;}
					else
					{scrollBarPosition.x-=v*Time.deltaTime;}
					
					if(t>=1)
					{
						scrollVelocity=0.0f;
					}
				}
			}
		}
	}

	//Scroller
	void OnGUI()
	{
		// The picker draws only while a dialogue is open and no purchase dialogue covers it.
		if (AppController.isDialogue && !AppController.showPurchaseDialogue) 
		{	
		// These rectangles are rebuilt every GUI pass and read by IsTouchInsideList in Update, so
		// until the first draw the list rectangle is empty and no touch counts as inside.
		windowRect = new Rect(AppController.getMWidth(windowPosition.x), AppController.getMHeight(windowPosition.y), AppController.getMWidth(windowSize.x), AppController.getMHeight(windowSize.y));
		listVisibleInWindowSize=new Vector2(windowRect.width-2*AppController.getMWidth(listPadding.x),windowRect.height-2*AppController.getMHeight(listPadding.y));
		GUI.Window(scrollerId, windowRect, DoWindow, string.Empty, rowSelectedStyle);
		}
	}
	void DoWindow(int windowID)
	{
		Rect visibleWindow=new Rect( AppController.getMWidth(listPadding.x), AppController.getMHeight(listPadding.y),listVisibleInWindowSize.x, listVisibleInWindowSize.y);
		// Forces at least one item per line so the division below cannot be by zero.
		if(parallelItems==0)
		{parallelItems=1;}
		int y=0;
		int x=0;
		int xIndex=0;
		// The number of lines is the ceiling of totalItems over parallelItems. Example: 24 items
		// with 2 parallel give 12 lines; with 5 parallel they give 5.
		if(totalItems%parallelItems==0)
		{y=(totalItems/parallelItems);}
		else
		{y=(totalItems/parallelItems)+1;}
		
		// Horizontal lists put the lines along x, so 24 items with 2 parallel form 12 columns by 2
		// rows; vertical swaps the axes.
		if(orientation==ORIENTATION.HORIZONTAL)
		{
			itemsIn_axis.x=y;
			itemsIn_axis.y=parallelItems;	
		}
		else
		{
			itemsIn_axis.x=parallelItems;
			itemsIn_axis.y=y;
		}
		Rect contentList;
		{
			Vector2 totalContentSize;
			totalContentSize.x=itemsIn_axis.x*(itemSize.x+AppController.getMWidth(buttonMargin.x));
			totalContentSize.y=itemsIn_axis.y*(itemSize.y+AppController.getMHeight(buttonMargin.y));
			contentList=new Rect(0,0,totalContentSize.x,totalContentSize.y);
		}
		scrollBarPosition=GUI.BeginScrollView(visibleWindow, scrollBarPosition,contentList,false,false);
		
		rBtn=new Rect(AppController.getMWidth(buttonMargin.x),AppController.getMHeight(buttonMargin.y),itemSize.x,itemSize.y);	
		for(int i=0;i<totalItems;i++)
		{
			
			// Culling tests only the x range, so cells scrolled out vertically are still drawn and
			// left to the scroll view's clipping.
			if(rBtn.xMax >= scrollBarPosition.x && rBtn.xMin <= scrollBarPosition.x+visibleWindow.width)
			{			
				bool buttonClicked=false;

				// Style 24 is the shared text style; its size and color are reset here because the
				// locked branch and the heading change them.
				optionsSkin.customStyles[24].fontSize=Mathf.CeilToInt(AppController.getMWidth(25));
				optionsSkin.customStyles[24].normal.textColor=Color.white;

				GUI.Button(new Rect(rBtn.xMin,rBtn.yMin,AppController.getMWidth(optionsSkin.customStyles[25].normal.background.width),AppController.getMHeight(optionsSkin.customStyles[25].normal.background.height)),string.Empty,optionsSkin.customStyles[25]);	
				// The cell image is style i, so the cake at cell i is customStyles[i], the same
				// texture ListnerCakeCook uses for the spawned cake.
				buttonClicked=GUI.Button(new Rect(rBtn.xMin+AppController.getMWidth(25),rBtn.yMin,AppController.getMWidth(optionsSkin.customStyles[i].normal.background.width),AppController.getMHeight(optionsSkin.customStyles[i].normal.background.height)),string.Empty,optionsSkin.customStyles[i]);	

				// Locked cells show the heart cost and an unlock badge; unlocked cells show the
				// coin price and the plate count.
				if(isItemsLock && checkUnlockButtonState(i))
				{
					GUI.Button(new Rect(rBtn.xMin+AppController.getMWidth(230),rBtn.yMin + AppController.getMHeight(50),AppController.getMWidth(optionsSkin.customStyles[26].normal.background.width),AppController.getMHeight(optionsSkin.customStyles[26].normal.background.height)),string.Empty,optionsSkin.customStyles[26]);	
					// Each label is drawn twice, first in purple and then in the restored color;
					// the UnLock text's purple layer sits 2 units lower, so it shows as an edge.
					oldcolor = optionsSkin.customStyles[24].normal.textColor;
					optionsSkin.customStyles[24].normal.textColor = new Color(1f/2f, 0, 1f/2f);
					GUI.Label(new Rect(rBtn.xMin+AppController.getMWidth(280),rBtn.yMin+AppController.getMHeight(63),AppController.getMWidth(priceBar.width + 10),AppController.getMHeight(priceBar.height)),heart[i].ToString(),optionsSkin.customStyles[24]);
					optionsSkin.customStyles[24].normal.textColor = oldcolor;
					GUI.Label(new Rect(rBtn.xMin+AppController.getMWidth(280),rBtn.yMin+AppController.getMHeight(63),AppController.getMWidth(priceBar.width + 10),AppController.getMHeight(priceBar.height)),heart[i].ToString(),optionsSkin.customStyles[24]);
					GUI.Button(new Rect(rBtn.xMin+AppController.getMWidth(230),rBtn.yMin + AppController.getMHeight(125),AppController.getMWidth(optionsSkin.customStyles[29].normal.background.width),AppController.getMHeight(optionsSkin.customStyles[29].normal.background.height)),string.Empty,optionsSkin.customStyles[29]);
					oldcolor = optionsSkin.customStyles[24].normal.textColor;
					optionsSkin.customStyles[24].normal.textColor = new Color(1f/2f, 0, 1f/2f);
					GUI.Label(new Rect(rBtn.xMin+AppController.getMWidth(250),rBtn.yMin + AppController.getMHeight(147),AppController.getMWidth(50),AppController.getMHeight(50)),"UnLock",optionsSkin.customStyles[24]);
					optionsSkin.customStyles[24].normal.textColor = oldcolor;
					GUI.Label(new Rect(rBtn.xMin+AppController.getMWidth(250),rBtn.yMin + AppController.getMHeight(145),AppController.getMWidth(50),AppController.getMHeight(50)),"UnLock",optionsSkin.customStyles[24]);
				}
				else
				{
					GUI.Button(new Rect(rBtn.xMin+AppController.getMWidth(230),rBtn.yMin+AppController.getMHeight(51),AppController.getMWidth(optionsSkin.customStyles[27].normal.background.width),AppController.getMHeight(optionsSkin.customStyles[27].normal.background.height)),string.Empty,optionsSkin.customStyles[27]);	
					GUI.Label(new Rect(rBtn.xMin+AppController.getMWidth(275),rBtn.yMin+AppController.getMHeight(63),AppController.getMWidth(priceBar.width + 10),AppController.getMHeight(priceBar.height)),price[i].ToString(),optionsSkin.customStyles[24]);
					GUI.Button(new Rect(rBtn.xMin+AppController.getMWidth(230),rBtn.yMin + AppController.getMHeight(125),AppController.getMWidth(optionsSkin.customStyles[28].normal.background.width),AppController.getMHeight(optionsSkin.customStyles[28].normal.background.height)),string.Empty,optionsSkin.customStyles[28]);	
					GUI.Label(new Rect(rBtn.xMin+AppController.getMWidth(145),rBtn.yMin+AppController.getMHeight(160),AppController.getMWidth(50),AppController.getMHeight(50)),"X "+numberOfPlates[i].ToString(),optionsSkin.customStyles[24]);	
				}
			}
			// Advance the cursor one cell right; after the last column, wrap to the left margin
			// and move down one line. Example: with 12 columns, cell 11 wraps, so cell 12 starts
			// the second row.
			xIndex=(int)(i%itemsIn_axis.x);
			
			x=i/(int)itemsIn_axis.x;
			if(xIndex < itemsIn_axis.x-1)
			{rBtn.x+=itemSize.x+AppController.getMWidth(buttonMargin.x);}
			else
			{rBtn.x=AppController.getMWidth(buttonMargin.x);
				rBtn.y+=itemSize.y+AppController.getMHeight(buttonMargin.y);}		
		}		
		GUI.EndScrollView();
		// The close button clears the dialogue and mini-game flags and hides the picker;
		// ListnerCakeCook ignores taps while those flags are set.
		if (GUI.Button(new Rect(AppController.getMWidth(870), AppController.getMHeight(50),AppController.getMWidth(optionsSkin.customStyles[30].normal.background.width),AppController.getMHeight(optionsSkin.customStyles[30].normal.background.height)),string.Empty,optionsSkin.customStyles[30])) 
		{
			AppController.isDialogue = false;
			AppController.isMiniGame = false;
			gameObject.SetActive(false);
		}
		// Two decorative cakes chosen in OnEnable, each drawn 30 source pixels narrower and
		// shorter than its texture.
		GUI.Button(new Rect(AppController.getMWidth(50), AppController.getMHeight(100),AppController.getMWidth(optionsSkin.customStyles[cake1].normal.background.width-30),AppController.getMHeight(optionsSkin.customStyles[cake1].normal.background.height-30)),string.Empty,optionsSkin.customStyles[cake1]);
		GUI.Button(new Rect(AppController.getMWidth(780), AppController.getMHeight(100),AppController.getMWidth(optionsSkin.customStyles[cake2].normal.background.width-30),AppController.getMHeight(optionsSkin.customStyles[cake2].normal.background.height-30)),string.Empty,optionsSkin.customStyles[cake2]);
		optionsSkin.customStyles[24].fontSize = Mathf.CeilToInt(AppController.getMWidth(60));
		oldcolor = optionsSkin.customStyles[24].normal.textColor;
		optionsSkin.customStyles[24].normal.textColor = new Color(1f/2f, 0, 1f/2f);
		GUI.Label(new Rect(AppController.getMWidth(180),AppController.getMHeight(150),0,0),"Select Cake to Bake ",optionsSkin.customStyles[24]);
		optionsSkin.customStyles[24].normal.textColor = oldcolor;
		GUI.Label(new Rect(AppController.getMWidth(180),AppController.getMHeight(160),0,0),"Select Cake to Bake ",optionsSkin.customStyles[24]);
	}
	
	//other functions
	int TouchToRowIndex(Vector2 touchPos)
	{
		int row = -1,col = -1;
		// Touch positions have their origin at the bottom left and GUI positions at the top left,
		// so y is flipped. The scroll offset is then added and the window and padding offsets
		// removed to get content coordinates.
		float y=Screen.height-touchPos.y;
		y+=scrollBarPosition.y;
		y-=AppController.getMHeight(windowPosition.y);
		y-=AppController.getMHeight(listPadding.y);
		// Dividing by the cell pitch gives the line. Example: cell height 200 and margin 20 give a
		// pitch of 220, so y 500 is row 2.
		row=Mathf.FloorToInt(y/(itemSize.y+AppController.getMHeight(buttonMargin.y)));
		
		float x=touchPos.x;
		x+=scrollBarPosition.x;
		x-=AppController.getMWidth(windowPosition.x);
		x-=AppController.getMWidth(listPadding.x);
		col = Mathf.FloorToInt(x/(itemSize.x+AppController.getMWidth(buttonMargin.x)));
		
		// Clamps to the last row and column so a touch past the content edge maps to the final
		// cell.
		row=Mathf.Min(row, (int)itemsIn_axis.y-1);
		col=Mathf.Min(col, (int)itemsIn_axis.x-1);
		// Row-major index. Example: 12 columns, row 1, column 3 gives 15. An empty cell of the last
		// line gives -1, no cake.
		int index=row*((int)itemsIn_axis.x)+col;
		return (index<totalItems) ? index : -1;
	}
	/// <summary>
	/// Tests the padded list area in screen GUI coordinates; both orientations flip y the same way.
	/// </summary>
	bool IsTouchInsideList(Vector2 touchPos)
	{
		Vector2 guiTouchPos;
		if(orientation==ORIENTATION.VERTICAL)
		{
			guiTouchPos=new Vector2(touchPos.x,Screen.height-touchPos.y);
		}
		else
		{
			guiTouchPos=new Vector2(touchPos.x,Screen.height-touchPos.y);
		}
		Rect listRect=new Rect(AppController.getMWidth(listPadding.x)+windowRect.x,AppController.getMHeight(listPadding.y)+windowRect.y,listVisibleInWindowSize.x,listVisibleInWindowSize.y);
		return listRect.Contains(guiTouchPos);
	}
	/// <summary>
	/// Locked cells spend hearts to unlock and save the new state without starting a cook, so a
	/// second tap is needed to buy the cake. Unlocked cells spend coins, then send IndexRecieved.
	/// When a balance is short, the purchase dialogue opens instead, with IsHeart telling it which
	/// currency.
	/// </summary>
	void onItemClicked(int itemIndex)
	{
		if (!AppController.showPurchaseDialogue) 
		{
			if (isItemsLock) 
			{
				if(checkUnlockButtonState(itemIndex))
				{
					if(heart[itemIndex]>AppController.Totalhearts)
					{
						// toPlay carries the hearts still missing to the purchase dialogue.
						AppController.toPlay = heart[itemIndex] - AppController.Totalhearts;
						InAppDialogue.IsHeart = true;
						InAppDialogue.inApp ();
					}
					else
					{
						AppController.Totalhearts-=heart[itemIndex];
						LockCakesArray[itemIndex] = false;
						PlayerPrefsX.SetBoolArray(key, LockCakesArray);
					}
				}
				else
				{
					if(AppController.Totalscoins >= price[itemIndex])
					{
						AppController.Totalscoins-=price[itemIndex];
						listener.SendMessage("IndexRecieved",itemIndex);
					}
					else
					{
						AppController.toPlay = price[itemIndex] - AppController.Totalscoins;
						InAppDialogue.IsHeart = false;
						InAppDialogue.inApp ();
					}
				}
			} else {
					// With locking off, every cell is free and goes straight to the listener.
					listener.SendMessage("IndexRecieved",itemIndex);
			}
		}
	}
	bool checkUnlockButtonState(int indexNumber)
	{
		if (LockCakesArray[indexNumber] == true)
		{	
			return true;
		}
		return false;
	}

	void OnDestroy()
	{
		// Flushes PlayerPrefs so the saved lock states are written to disk.
		PlayerPrefs.Save ();
	}
}
