/*
 * Draws a label at its object's screen position with IMGUI. Update picks the text each frame from
 * whichever flag is set first: time, coins, hearts, then the extend, sell, day-complete, rate and
 * quit dialogs.
 */
using UnityEngine;


public class ShowText : MonoBehaviour
{

    public GUISkin bubbleStyle;
    public int fontSize = 25;

    public float xPosition = 20;
    public float ypositon = 5;
    string text;
    Vector2 rectPosition;
    public bool isHreat;
    public bool isCoin;
    public bool isTime;
    public bool isExtendDialog;
    public bool isSellDialog;
    public bool isDayCompleteDialog;
    public bool rateUssDialog;
    public bool quitDialog;
    public GameObject wellServe;
    public GameObject takeCareOfCustomers;
    void Awake()
    {
        // White is the base colour that OnGUI restores after its purple pass.
        bubbleStyle.customStyles[0].normal.textColor = Color.white;
    }
    void OnEnable()
    {
        if(isDayCompleteDialog)
        {
            // A tie also counts as serving well.
            if(AppController.collectedHearts >= AppController.brokenHearts)
            {
                wellServe.SetActive(true);
            }
            else
            {
                takeCareOfCustomers.SetActive(true);
            }
        }
    }

    void Update()
    {
		if(isTime )
		{
			text = AppController.time.ToString();
		}
        else if (isCoin)
        {
            text = AppController.Totalscoins.ToString();
        }
        else if (isHreat)
        {
            text = AppController.Totalhearts.ToString();
        }
        else if (isExtendDialog == true)
        {
            // A price of 0 means no more extension is possible. The reward is integer price/40, so
            // 2000 coins gives 50 hearts.
            if (ExtendColomns.ExtendPrice != 0)
            {
                text = "Are you sure you want to \n       extend area for \n\n            " + ExtendColomns.ExtendPrice + " coins?"+"\n     Reward : "+ExtendColomns.ExtendPrice/40+ " Hearts";
            }
            else
            {
                text = "Sorry! No more space \n  to extent your shop \n     in this market.";
                // The moved ypositon stays in place for all later frames.
                ypositon = 14.13f;
            }
        }
        else if (isSellDialog == true)
        {
            text = "Selling Price = " + sellItem.Price;
        }
        else if (isDayCompleteDialog == true)
        {
            text = "     Day " + PlayerPrefs.GetInt("dayCount") + " Completed \n\nCustomers Served = " + AppController.collectedHearts + "\nHearts Broken       = " + AppController.brokenHearts ;
        }
        else if (rateUssDialog == true)
        {
            text = "We'd Love your feedback!";
        }
        else if (quitDialog == true)
        {
            text = "Do you really want to quit?";
        }
    }
    void OnGUI()
    {

        // GUI y runs from the top of the screen, so the screen y is flipped with Screen.height.
        rectPosition = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        Color prevColor = bubbleStyle.customStyles[0].normal.textColor;
        // The first pass draws the text in purple 2.5 pixels higher, and the second draws it in
        // the skin's own colour over it. The colour is put back so the shared skin is left
        // unchanged.
        bubbleStyle.customStyles[0].normal.textColor = new Color(0.5f,0f,0.5f);
        bubbleStyle.customStyles[0].fontSize = Mathf.FloorToInt(AppController.getMWidth(fontSize));
        GUI.Label(new Rect(rectPosition.x - AppController.getMWidth(xPosition), Screen.height - rectPosition.y -2.5f-AppController.getMHeight(ypositon), 0, 0), text, bubbleStyle.customStyles[0]);
        bubbleStyle.customStyles[0].normal.textColor = prevColor;
        bubbleStyle.customStyles[0].fontSize = Mathf.FloorToInt(AppController.getMWidth(fontSize));
        GUI.Label(new Rect(rectPosition.x - AppController.getMWidth(xPosition), Screen.height - rectPosition.y - AppController.getMHeight(ypositon), 0, 0), text, bubbleStyle.customStyles[0]);
    }
}
