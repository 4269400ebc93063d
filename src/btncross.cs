/*
 * Closes the store panel by firing its parent animator's close trigger when clicked. Clicks are
 * ignored while a purchase dialogue shows, and the button is hidden during the tutorial.
 */
using UnityEngine;

public class btncross : MonoBehaviour
{

    public GameObject parentAnim;
    
    // Use this for initialization
    void Start()
    {

		if (AppController.isTutorial)
		{
			this.gameObject.SetActive (false);
		}
    }

    // Update is called once per frame
    void Update()
    {
        if (AppController.showPurchaseDialogue == false)
        {
            if (Utility.isClicked_2D(this.GetComponent<Collider2D>()) == true)
            {
                Utility.SoundPollInitCall();
                closeStore();
            }
        }
    }

    public void closeStore()
    {
        parentAnim.GetComponent<Animator>().SetTrigger("close");
        if (AppController.isTutorial == true)
        {
            // Shows the nested camera child that ItemMovement hides after a tutorial move.
            Camera.main.gameObject.transform.GetChild(1).gameObject.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.transform.gameObject.SetActive(true);
        }

    }
}
