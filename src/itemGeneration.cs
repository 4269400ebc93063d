/*
 * Clicking this object opens an item panel: ItemPrefab is spawned at the camera's centre as a
 * camera child and the open sprite is shown. Until the static deActiveItem destroys the panel, no
 * further panels open and ItemMovement drags stay blocked.
 */
using UnityEngine;

public class itemGeneration : MonoBehaviour
{
    public GameObject ItemPrefab;

    public static bool _isItemGenerated;

    public static GameObject item;
    static Sprite close;
    static Sprite open;

    static SpriteRenderer sprendrer;

    public Sprite OpenSprite;
    public Sprite CloseSpite;

    bool isCliked;
    public GameObject checkOutTheseItems;
    // Use this for initialization

    void Start()
    {
        if (AppController.isTutorial == true)
        {
            this.gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.transform.gameObject.SetActive(false);
            this.gameObject.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.transform.gameObject.SetActive(false);
        }
        // Statics let deActiveItem, which has no instance, reset the sprite. A later Start
        // overwrites them.
        close = CloseSpite;
        open = OpenSprite;
        sprendrer = this.GetComponent<SpriteRenderer >();
        sprendrer.sprite = close;
        _isItemGenerated = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (AppController.isDialogue == false && Utility.isClicked_2D(this.GetComponent<Collider2D>()) == true && _isItemGenerated == false)
        {
            if (AppController.showPurchaseDialogue == false)
            {
                // During the tutorial only the first click opens the panel. Otherwise every click
                // while it is closed does.
                if (isCliked == false || AppController.isTutorial == false)
                {
                    Utility.SoundPollInitCall();
                    isCliked = true;
                    item = Instantiate(ItemPrefab, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, -3), this.transform.rotation);
                    // Parenting to the camera keeps the panel following it.
                    item.transform.parent = Camera.main.transform;
                    _isItemGenerated = true;
                    this.GetComponent<Animator>().SetTrigger("start");
                    sprendrer.sprite = open;
                    if (AppController.isTutorial == true)
                    {
                        this.gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.transform.gameObject.SetActive(false);
                        checkOutTheseItems.SetActive(true);
                    }
                }
            }
        }

    }

    public static void deActiveItem()
    {

        Destroy(item);
        // Clearing the flag allows the panel to open again and ItemMovement drags to start.
        _isItemGenerated = false;
        sprendrer.sprite = close;
    }
}
