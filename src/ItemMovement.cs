/*
 * Lets the player drag a placed shop item to another cell in design mode and records the move in
 * ArrayInterChnging.MyStore. A touch on the item's collider starts a drag. Each frame the item
 * then follows the pointer while OnColliderDetected checks the tile underneath and tints the hint
 * green or red. On release the item snaps to the chosen cell or returns to where it was.
 * itemInformation (row, col, code) is set by instantiateGobj and updated after each move, and the
 * statics NewPositon and isItemClicked are shared by all items.
 */
using UnityEngine;

public class ItemMovement : MonoBehaviour
{

    public Vector3 itemInformation;
    public bool detected;
    /// <summary>
    /// Tile tag this item may land on. instantiateGobj sets it to "wall" for wall items.
    /// </summary>
    public string tagMovement = "floor";

    private Vector3 initialPosition;
    Vector2 offset;
    /// <summary>
    /// The z the item returns to after a successful drop.
    /// </summary>
    float initialz;
    /// <summary>
    /// Cell under the pointer that the item may drop on, or (-1,-1) when there is none.
    /// </summary>
    public static Vector2 NewPositon = new Vector2(-1, -1);
    public bool isTable;
    public static bool isItemClicked = false;
    public bool isTableMiniGame;
    public GameObject hint;
    public Sprite green;
    public Sprite red;
    SpriteRenderer spRendrerHint;
    public Vector3 TaPPosition;
    // Use this for initialization
    void Awake()
    {
        spRendrerHint = hint.GetComponent<SpriteRenderer>();
        spRendrerHint.enabled = false;
        isItemClicked = false;
        initialz = transform.position.z;
    }

    void Start()
    {
        // Outside design mode the first child is shown, and in design mode it is hidden. Tables
        // leave theirs as it is.
        if (!isTable)
        {
            if (AppController.isDesign && transform.childCount > 0)
            {
                transform.GetChild(0).transform.gameObject.SetActive(false);
            }
            else if (!AppController.isDesign && transform.childCount > 0)
            {
                transform.GetChild(0).transform.gameObject.SetActive(true);
            }
        }

    }

    void Update()
    {
        if (Utility.isTouched() == true)
        {


            // Drags start only in design mode, with no dialogue open and no item panel open from
            // itemGeneration.
            if (AppController.isDesign == true && AppController.isDialogue == false && itemGeneration._isItemGenerated == false)
            {
                // detected stops a held touch from restarting the drag every frame.
                if (Utility.isClicked_2D(this.GetComponent<Collider2D>()) == true && detected == false)
                {
                    Utility.SoundPollInitCall();
                    sellItem.clickedGobj = gameObject;
                    GameObject.Find("btnSell").GetComponent<sellItem>().enabled = true;
                    GameObject.Find("btnSell").GetComponent<Collider2D>().enabled = true;
                    GameObject.Find("btnSell").GetComponent<SpriteRenderer>().enabled = true;
                    detected = true;
                    spRendrerHint.enabled = true;
                    spRendrerHint.sprite = green;
                    isItemClicked = true ;
                    // The offset keeps the grab point under the finger, so the item's centre does
                    // not jump there.
                    offset = new Vector2(gameObject.transform.position.x - Utility.getPositionVector2().x, gameObject.transform.position.y - Utility.getPositionVector2().y);
                    initialPosition = transform.position;
                    NewPositon = new Vector2(-1, -1);
                    //for changing sorting order
                    transform.position = new Vector3(transform.position.x, transform.position.y, 0);
                    // The sorting layer goes back to "items" on release.
                    GetComponent<Renderer>().sortingLayerName = "fg";

                    TaPPosition = transform.position;

                }
                if (detected == true)
                {

                    gameObject.transform.position = new Vector3(Utility.getPositionVector2().x + offset.x, Utility.getPositionVector2().y + offset.y, transform.position.z);
                    // Every 2D collider under the pointer, tiles included, is handed to
                    // OnColliderDetected.
                    Collider2D[] hitColliders = Physics2D.OverlapPointAll(Utility.getPositionVector2());
                    if (hitColliders != null)
                    {
                        OnColliderDetected(hitColliders);
                    }
                    if (Utility.getTouched_Phase2D(0) == TouchPhase.Ended || Utility.getTouched_Phase2D(0) == TouchPhase.Canceled)
                    {
						if(detected == true)
						{
							// NewPositon keeps the last valid tile hovered. Releasing away from
							// the grid therefore still drops the item there if such a tile was
							// found.
							if (NewPositon != new Vector2(-1, -1))
							{
								if (ArrayInterChnging.ChangePosition(NewPositon, itemInformation) == true)
								{
									//change positon new
									if (AppController.isMusic == true)
									{
										GetComponent<AudioSource>().Play();
									}

									itemInformation = new Vector3(NewPositon.x, NewPositon.y, itemInformation.z);
									// Snaps the item to the cell's exact position and restores its
									// starting z.
									transform.position = ArrayInterChnging.Calculateposition((int)NewPositon.x, (int)NewPositon.y);
									transform.position = new Vector3(transform.position.x, transform.position.y, initialz);
									if (AppController.isTutorial == true)
									{
										// Tutorial step: hides one nested camera child and shows
										// another.
										Camera.main.gameObject.transform.GetChild(1).gameObject.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.transform.gameObject.SetActive(false);
										Camera.main.gameObject.transform.GetChild(0).gameObject.SetActive(true);
									}
								}
								else
								{
									transform.position = initialPosition;
								}
							}
							else
							{
								transform.position = initialPosition;
							}
							// This reset runs after every release, valid or not.
							spRendrerHint.enabled = false;
							spRendrerHint.sprite = green;
							detected = false;
							isItemClicked = false;
							GetComponent<Renderer>().sortingLayerName = "items";
						}
                    }
                }
            }


        }

    }
    /// <summary>
    /// Only colliders with the matching tag that contain the pointer count, and a later match
    /// overrides an earlier one. A cell is refused (red hint, NewPositon cleared) when it is
    /// occupied, one of [0][0], [0][1], [1][0], [1][1], or in row 1. The exception is the item's
    /// own cell, which stays green so the item can be dropped back.
    /// </summary>
    void OnColliderDetected(Collider2D[] colldr)
    { 
        if (detected == true)
        {
            Vector2 predefined = new Vector2(0, 0);
            Vector2 predefined1 = new Vector2(0, 1);
            Vector2 predefined2 = new Vector2(1, 0);
            Vector2 predefined3 = new Vector2(1, 1);
            foreach (Collider2D thisColl in colldr)
            {

                //only for floor tag
                GameObject detectedGobj = thisColl.gameObject;

                if (detectedGobj.tag == tagMovement && detectedGobj.GetComponent<Collider2D>().OverlapPoint(Utility.getPositionVector2()))
                {
                    TilesScript tileScript = detectedGobj.GetComponent<TilesScript>();
                    if (ArrayInterChnging.IsTileEmpty(tileScript._tileInformation) == false ||
                        tileScript._tileInformation == predefined || tileScript._tileInformation == predefined1 || tileScript._tileInformation == predefined2 || tileScript._tileInformation == predefined3 || tileScript._tileInformation.x == 1)
                    {
                        if (new Vector2(itemInformation.x, itemInformation.y) != tileScript._tileInformation)
                        {
                            NewPositon = new Vector2(-1, -1);
                            spRendrerHint.sprite = red;
                            continue;
                        }
                    }
                    spRendrerHint.sprite = green;
                    NewPositon = new Vector2(tileScript._tileInformation.x, tileScript._tileInformation.y);
                }

            }
        }
    }
}
