/*
 * Draws a scrollable grid of image buttons in an IMGUI window, with one button per custom style in
 * optionsSkin, and turns single-finger touches into taps, drags and flings. Start counts the items
 * and takes their size from the first style's background texture. Each GUI pass, OnGUI recomputes
 * windowRect and the visible list size, and DoWindow lays the buttons out row by row inside a
 * scroll view driven by scrollBarPosition. Update reads the touch against that last drawn layout:
 * a touch that begins inside the list picks a cell through TouchToRowIndex, a move of more than 5
 * pixels cancels the pick and scrolls, and a release either reports the pick through onItemClicked
 * or starts an inertia scroll that fades out over inertiaDuration. With isItemsLock set, the last
 * style is a lock overlay and each item's threshold comes from UnlockedArray.ItemsList.
 */
using System;
using UnityEngine;

public class ItemButtonScroller : MonoBehaviour
{
	public enum ORIENTATION
	{
		VERTICAL,
		HORIZONTAL
	}

	/// <summary>
	/// Each custom style is one item, and the buttons take their size from style 0's background;
	/// with isItemsLock, the last style is drawn as the lock overlay instead of as an item.
	/// </summary>
	public GUISkin optionsSkin;

	public GUIStyle rowSelectedStyle;

	/// <summary>
	/// Index into UnlockedArray.ItemsList, where 0 to 3 are Heal, Socks, Vamp and Decoration in the
	/// order UnlockedArray.Awake adds them.
	/// </summary>
	public int lockerId;

	/// <summary>
	/// Passed to GUI.Window as the window id, so two scrollers on screen at the same time need
	/// different values.
	/// </summary>
	public int scrollerId;

	public ItemButtonScroller.ORIENTATION orientation;

	/// <summary>
	/// Position, size, padding and margins are in units that AppController.getMWidth and getMHeight
	/// convert before use.
	/// </summary>
	public Vector2 windowPosition = new Vector2(0f, 0f);

	public Vector2 windowSize;

	public Vector2 listPadding;

	public Vector2 buttonMargin;

	/// <summary>
	/// Scroll offset shared by Update, which changes it on drags and during inertia, and DoWindow,
	/// which hands it to BeginScrollView and stores the value that call returns.
	/// </summary>
	public Vector2 scrollBarPosition;

	/// <summary>
	/// Seconds the release velocity takes to fall linearly to zero.
	/// </summary>
	public float inertiaDuration = 0.75f;

	public float scrollerSpeed;

	public float itemSizeFactor = 1f;

	public GameObject listener;

	public bool lockOnTutorial;

	/// <summary>
	/// Number of items placed side by side across the scroll direction; DoWindow treats 0 as 1.
	/// </summary>
	public int parallelItems = 1;

	public bool isItemsLock;

	private int totalItems;

	/// <summary>
	/// Inertia speed in pixels per second; any non-zero value means the list is still coasting
	/// after a release.
	/// </summary>
	private float scrollVelocity;

	private float timeTouchPhaseEnded;

	/// <summary>
	/// Cell picked when the touch began; -1 means there is no pending tap.
	/// </summary>
	private int selectedItemIndex = -1;

	private float previousDelta;

	/// <summary>
	/// Stepped speed level from -3 to 3, taken from the last move and scaled into a fling velocity
	/// on release.
	/// </summary>
	private int direction;

	/// <summary>
	/// Grid size computed in DoWindow, with x as columns and y as rows; TouchToRowIndex reads it,
	/// so hit testing uses the grid from the last draw.
	/// </summary>
	private Vector2 itemsIn_axis;

	private Vector2 itemSize;

	private Rect windowRect;

	private Vector2 listVisibleInWindowSize;

	private Rect rBtn;

	private Rect rLock;

	/// <summary>
	/// Per-item number of games played that unlocks the item, indexed like the styles.
	/// </summary>
	private int[] lockedItemArray;

	private void Start()
	{
		// The overlay style is excluded from the item count, so 9 styles with locking give 8
		// items.
		if (this.isItemsLock)
		{
			this.totalItems = this.optionsSkin.customStyles.Length - 1;
			this.lockedItemArray = (int[])UnlockedArray.ItemsList[this.lockerId];
		}
		else
		{
			this.totalItems = this.optionsSkin.customStyles.Length;
		}
		// Size comes from style 0's background texture only, so every item is laid out at that
		// size whatever its own texture is.
		this.itemSize.x = AppController.getMWidth(this.optionsSkin.customStyles[0].normal.background.width);
		this.itemSize.y = AppController.getMHeight(this.optionsSkin.customStyles[0].normal.background.height);
		this.itemSize.x = this.itemSize.x * this.itemSizeFactor;
		this.itemSize.y = this.itemSize.y * this.itemSizeFactor;
	}

	private void Update()
	{
		// Touches are ignored while any dialog is up, and inertia pauses with them.
		if (AppController.showPurchaseDialogue || dialogForArea.areaDialog)
		{
			return;
		}
		if (AppController.isTutorial && this.lockOnTutorial)
		{
			return;
		}
		if (AppController.isDialogue)
		{
			return;
		}
		// With zero or several touches, any pending tap is dropped and only the coasting
		// continues.
		if (Input.touchCount != 1)
		{
			this.selectedItemIndex = -1;
			if (this.scrollVelocity != 0f)
			{
				// t is the fraction of inertiaDuration since release; Lerp clamps t, so with 0.75
				// s and 0.375 s elapsed, v is half of scrollVelocity.
				float t = Time.time;
				t -= this.timeTouchPhaseEnded;
				t /= this.inertiaDuration;
				float v = Mathf.Lerp(this.scrollVelocity, 0f, t);
				if (this.orientation == ItemButtonScroller.ORIENTATION.VERTICAL)
				{
					// Touch y grows upward while the GUI scroll offset grows downward, so adding
					// the delta moves the content with the finger; the horizontal branch subtracts
					// for the same reason on x.
					this.scrollBarPosition.y = this.scrollBarPosition.y + v * Time.deltaTime;
				}
				else
				{
					this.scrollBarPosition.x = this.scrollBarPosition.x - v * Time.deltaTime;
				}
				// At t of 1 or more the velocity is cleared, which ends the inertia branch on
				// later frames.
				if (t >= 1f)
				{
					this.scrollVelocity = 0f;
				}
			}
			return;
		}
		Touch touch = Input.touches[0];
		bool touchIn = this.IsTouchInsideList(touch.position);
		// A new touch inside the list remembers the cell under it and stops any coasting at once.
		if (touch.phase == TouchPhase.Began && touchIn)
		{
			this.selectedItemIndex = this.TouchToRowIndex(touch.position);
			this.previousDelta = 0f;
			this.scrollVelocity = 0f;
			return;
		}
		// Sliding out of the list or a cancelled touch drops the tap but leaves scrollVelocity
		// unchanged.
		if (!touchIn || touch.phase == TouchPhase.Canceled)
		{
			this.selectedItemIndex = -1;
			this.previousDelta = 0f;
			return;
		}
		if (touch.phase == TouchPhase.Moved && touchIn)
		{
			if (this.orientation == ItemButtonScroller.ORIENTATION.VERTICAL)
			{
				// Moves of 5 pixels or less keep the tap alive, so a slightly shaky press still
				// selects.
				if (touch.deltaPosition.y > 5f || touch.deltaPosition.y < -5f)
				{
					this.selectedItemIndex = -1;
					this.previousDelta = touch.deltaPosition.y;
					this.scrollBarPosition.y = this.scrollBarPosition.y + touch.deltaPosition.y;
				}
				// The checks run in order and later ones overwrite earlier ones: a delta of 80
				// first sets 2, then 3, and 10 sets 1.
				if (touch.deltaPosition.y == 0f)
				{
					this.direction = 0;
				}
				if (touch.deltaPosition.y < 20f)
				{
					if (touch.deltaPosition.y > 0f)
					{
						this.direction = 1;
					}
				}
				if (touch.deltaPosition.y >= 20f)
				{
					this.direction = 2;
				}
				if (touch.deltaPosition.y > 70f)
				{
					this.direction = 3;
				}
				if (touch.deltaPosition.y < 0f && touch.deltaPosition.y > -20f)
				{
					this.direction = -1;
				}
				if (touch.deltaPosition.y <= -20f)
				{
					this.direction = -2;
				}
				if (touch.deltaPosition.y < -70f)
				{
					this.direction = -3;
				}
			}
			else
			{
				if (touch.deltaPosition.x > 5f || touch.deltaPosition.x < -5f)
				{
					this.selectedItemIndex = -1;
					this.previousDelta = touch.deltaPosition.x;
					this.scrollBarPosition.x = this.scrollBarPosition.x - touch.deltaPosition.x;
				}
				if (touch.deltaPosition.x == 0f)
				{
					this.direction = 0;
				}
				if (touch.deltaPosition.x < 20f)
				{
					if (touch.deltaPosition.x > 0f)
					{
						this.direction = 1;
					}
				}
				if (touch.deltaPosition.x >= 20f)
				{
					this.direction = 2;
				}
				if (touch.deltaPosition.x > 70f)
				{
					this.direction = 3;
				}
				if (touch.deltaPosition.x < 0f && touch.deltaPosition.x > -20f)
				{
					this.direction = -1;
				}
				if (touch.deltaPosition.x <= -20f)
				{
					this.direction = -2;
				}
				if (touch.deltaPosition.x < -70f)
				{
					this.direction = -3;
				}
			}
		}
		else if (touch.phase == TouchPhase.Ended && touchIn)
		{
			// A tap is only a release whose cell survived the touch without a move of more than 5
			// pixels.
			if (this.selectedItemIndex > -1)
			{
				Debug.Log("Player selected row " + this.selectedItemIndex);
				this.onItemClicked(this.selectedItemIndex);
				this.scrollVelocity = 0f;
				this.previousDelta = 0f;
				this.direction = 0;
				this.selectedItemIndex = -1;
			}
			else
			{
				// For example, direction 2, scrollerSpeed 10 and a last-frame touch.deltaTime of
				// 0.02 s give 1000 pixels per second, which then fades over inertiaDuration.
				this.scrollVelocity = this.direction * this.scrollerSpeed / touch.deltaTime;
				this.timeTouchPhaseEnded = Time.time;
			}
		}
	}

	private void OnGUI()
	{
		if (!AppController.isDialogue && !AppController.showPurchaseDialogue)
		{
			if (dialogForArea.areaDialog)
			{
				return;
			}
			// These rects are rebuilt on every GUI event, and IsTouchInsideList reads them, so a
			// touch is tested against the latest drawn position.
			this.windowRect = new Rect(AppController.getMWidth(this.windowPosition.x), AppController.getMHeight(this.windowPosition.y), AppController.getMWidth(this.windowSize.x), AppController.getMHeight(this.windowSize.y));
			// The visible list area is the window size minus the padding on both sides.
			this.listVisibleInWindowSize = new Vector2(this.windowRect.width - 2f * AppController.getMWidth(this.listPadding.x), this.windowRect.height - 2f * AppController.getMHeight(this.listPadding.y));
			GUI.Window(this.scrollerId, this.windowRect, new GUI.WindowFunction(this.DoWindow), string.Empty, this.rowSelectedStyle);
		}
	}

	private void DoWindow(int windowID)
	{
		// Inside the window function, coordinates are relative to the window, so the list starts
		// one padding in from its corner.
		Rect visibleWindow = new Rect(AppController.getMWidth(this.listPadding.x), AppController.getMHeight(this.listPadding.y), this.listVisibleInWindowSize.x, this.listVisibleInWindowSize.y);
		if (this.parallelItems == 0)
		{
			this.parallelItems = 1;
		}
		int lines;
		// lines is the ceiling of totalItems / parallelItems: 7 items with 3 side by side give 3
		// lines.
		if (this.totalItems % this.parallelItems == 0)
		{
			lines = this.totalItems / this.parallelItems;
		}
		else
		{
			lines = this.totalItems / this.parallelItems + 1;
		}
		// Horizontally, the lines become columns and parallelItems becomes rows; vertically, it is
		// the other way round.
		if (this.orientation == ItemButtonScroller.ORIENTATION.HORIZONTAL)
		{
			this.itemsIn_axis.x = lines;
			this.itemsIn_axis.y = this.parallelItems;
		}
		else
		{
			this.itemsIn_axis.x = this.parallelItems;
			this.itemsIn_axis.y = lines;
		}
		Vector2 totalContentSize;
		// The content extent is each axis's count times the item size plus one margin, which
		// defines how far BeginScrollView can scroll.
		totalContentSize.x = this.itemsIn_axis.x * (this.itemSize.x + AppController.getMWidth(this.buttonMargin.x));
		totalContentSize.y = this.itemsIn_axis.y * (this.itemSize.y + AppController.getMHeight(this.buttonMargin.y));
		Rect contentList = new Rect(0f, 0f, totalContentSize.x, totalContentSize.y);
		this.scrollBarPosition = GUI.BeginScrollView(visibleWindow, this.scrollBarPosition, contentList, false, false);
		// The first button sits one margin in from the content's top-left corner.
		this.rBtn = new Rect(AppController.getMWidth(this.buttonMargin.x), AppController.getMHeight(this.buttonMargin.y), this.itemSize.x, this.itemSize.y);
		if (this.isItemsLock)
		{
			// The overlay is 80 by 120 units and is pulled back by half of that from the button's
			// centre.
			this.rLock = new Rect(AppController.getMWidth(this.buttonMargin.x - 40f) + this.rBtn.width / 2f, AppController.getMHeight(this.buttonMargin.y - 60f) + this.rBtn.height / 2f, AppController.getMWidth(80f), AppController.getMHeight(120f));
		}
		for (int i = 0; i < this.totalItems; i++)
		{
			// Only the horizontal overlap with the visible area is tested; skipped buttons are not
			// drawn, but the layout still advances past them.
			if (this.rBtn.xMax >= this.scrollBarPosition.x && this.rBtn.xMin <= this.scrollBarPosition.x + visibleWindow.width)
			{
				bool buttonClicked = false;
				buttonClicked = GUI.Button(this.rBtn, string.Empty, this.optionsSkin.customStyles[i]);
				// The lock overlay is drawn over the item while nothing has been purchased and the
				// item's threshold has not been reached.
				if (AppController.isPurchased == 0 && this.isItemsLock && this.checkUnlockButtonState(i))
				{
					buttonClicked = GUI.Button(this.rLock, string.Empty, this.optionsSkin.customStyles[this.optionsSkin.customStyles.Length - 1]);
				}
			}
			// The index modulo the column count gives the column, and the last column wraps: with
			// 3 columns, i of 2 sends the next button back to the first column one row lower.
			float xIndex = i % this.itemsIn_axis.x;
			if (xIndex < this.itemsIn_axis.x - 1f)
			{
				this.rBtn.x = this.rBtn.x + (this.itemSize.x + AppController.getMWidth(this.buttonMargin.x));
				if (this.isItemsLock)
				{
					this.rLock.x = this.rLock.x + (this.itemSize.x + AppController.getMWidth(this.buttonMargin.x));
				}
			}
			else
			{
				this.rBtn.x = AppController.getMWidth(this.buttonMargin.x);
				this.rBtn.y = this.rBtn.y + (this.itemSize.y + AppController.getMHeight(this.buttonMargin.y));
				if (this.isItemsLock)
				{
					// The overlay's x is reset from rBtn.width, the same offset it got at the
					// start.
					this.rLock.x = AppController.getMWidth(this.buttonMargin.x - 40f) + this.rBtn.width / 2f;
					this.rLock.y = this.rLock.y + (this.itemSize.y + AppController.getMHeight(this.buttonMargin.y));
				}
			}
		}
		GUI.EndScrollView();
	}

	private int TouchToRowIndex(Vector2 touchPos)
	{
		// The touch is flipped to a top-left origin, then shifted by the scroll offset and moved
		// back by the window position and padding, and the result is divided by the pitch of item
		// plus margin; both branches do the same arithmetic. With an item height of 100, a margin
		// of 20 and a local y of 250, the row is 2.
		int row = -1;
		int col = -1;
		if (this.orientation == ItemButtonScroller.ORIENTATION.VERTICAL)
		{
			float y = Screen.height - touchPos.y;
			y += this.scrollBarPosition.y;
			y -= AppController.getMHeight(this.windowPosition.y);
			y -= AppController.getMHeight(this.listPadding.y);
			row = Mathf.FloorToInt(y / (this.itemSize.y + AppController.getMHeight(this.buttonMargin.y)));
			float x = touchPos.x;
			x += this.scrollBarPosition.x;
			x -= AppController.getMWidth(this.windowPosition.x);
			x -= AppController.getMWidth(this.listPadding.x);
			col = Mathf.FloorToInt(x / (this.itemSize.x + AppController.getMWidth(this.buttonMargin.x)));
		}
		else
		{
			float y = Screen.height - touchPos.y;
			y += this.scrollBarPosition.y;
			y -= AppController.getMHeight(this.windowPosition.y);
			y -= AppController.getMHeight(this.listPadding.y);
			row = Mathf.FloorToInt(y / (this.itemSize.y + AppController.getMHeight(this.buttonMargin.y)));
			float x = touchPos.x;
			x += this.scrollBarPosition.x;
			x -= AppController.getMWidth(this.windowPosition.x);
			x -= AppController.getMWidth(this.listPadding.x);
			col = Mathf.FloorToInt(x / (this.itemSize.x + AppController.getMWidth(this.buttonMargin.x)));
		}
		// Row and column are capped at the last line, not floored at 0. An empty cell of the last
		// line gives -1, no item.
		row = Mathf.Min(row, (int)this.itemsIn_axis.y - 1);
		col = Mathf.Min(col, (int)this.itemsIn_axis.x - 1);
		// Row-major index: with 3 columns, row 2 and column 1 give 7, which becomes -1 when there
		// are only 7 items.
		int index = row * (int)this.itemsIn_axis.x + col;
		return (index < this.totalItems) ? index : -1;
	}

	private bool IsTouchInsideList(Vector2 touchPos)
	{
		// Both branches flip y the same way, so the list area is tested in top-left screen
		// coordinates whatever the orientation.
		Vector2 point;
		if (this.orientation == ItemButtonScroller.ORIENTATION.HORIZONTAL)
		{
			point = new Vector2(touchPos.x, Screen.height - touchPos.y);
		}
		else
		{
			point = new Vector2(touchPos.x, Screen.height - touchPos.y);
		}
		// Before the first OnGUI, the rect has zero size, so every touch counts as outside.
		Rect rect = new Rect(AppController.getMWidth(this.listPadding.x) + this.windowRect.x, AppController.getMHeight(this.listPadding.y) + this.windowRect.y, this.listVisibleInWindowSize.x, this.listVisibleInWindowSize.y);
		return rect.Contains(point);
	}

	private void onItemClicked(int itemIndex)
	{
		if (!AppController.showPurchaseDialogue)
		{
			if (this.isItemsLock)
			{
				// For a locked item without a purchase, toPlay gets the games still missing, for
				// example 10 - 4 = 6, and the purchase dialog opens instead of reporting the
				// index.
				if (this.checkUnlockButtonState(itemIndex) && AppController.isPurchased == 0)
				{
					AppController.toPlay = Convert.ToInt32(this.lockedItemArray[itemIndex] - AppController.gamePlayed);
					InAppDialogue.inApp();
				}
				else
				{
					// The listener receives the item index through SendMessage as IndexRecieved,
					// the method ListnerLoadByPath implements.
					this.listener.SendMessage("IndexRecieved", itemIndex);
				}
			}
			else
			{
				this.listener.SendMessage("IndexRecieved", itemIndex);
			}
		}
	}

	private bool checkUnlockButtonState(int indexNumber)
	{
		// True while the item is still locked, meaning fewer games have been played than its
		// threshold.
		return AppController.gamePlayed < (int)this.lockedItemArray[indexNumber];
	}
}
