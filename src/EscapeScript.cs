/*
 * Handles the Escape key: outside the main menu it loads GoToLevel, and on the main menu it
 * toggles a dialog. Awake locks the camera to 16:9 and keeps the screen awake.
 */
using UnityEngine;

public class EscapeScript : MonoBehaviour {

    public int GoToLevel = 1;
    public bool BackAllowd = true;
    public bool isMainMenu;
	public static bool isRatus=false;
    public GameObject rateUsDialog = null;
    public GameObject quitdialog;

    void Awake(){
        Camera.main.aspect = 16f / 9f;
        Screen.sleepTimeout=SleepTimeout.NeverSleep;
    }

    void Update()
    {
        if (!AppController.isDialogue && Input.GetKeyUp(KeyCode.Escape) && BackAllowd)
        {
            if (isMainMenu)
            {
                isRatus=!isRatus;
                // A missing RateUs key reads as 0, so the rate-us dialog shows until that value is
                // changed.
                if (PlayerPrefs.GetInt("RateUs") == 0)
                {
                    rateUsDialog.SetActive(isRatus);

                }
                else
                {
                    quitdialog.SetActive(isRatus);
                }
            }else{
                Application.LoadLevel(GoToLevel);
            }
        }
    }
}
