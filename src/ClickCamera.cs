/*
 * Takes a screenshot when its own collider is tapped, hiding the UI first and restoring it two
 * seconds later. Awake loads a running image counter from PlayerPrefs and creates the target
 * folder if it is missing. Update names the file with that counter, captures it, then increments
 * and saves the counter. The coroutine plays a sound when music is on, shows the UI again and asks
 * an Android helper object to refresh the gallery for the new file.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class ClickCamera : MonoBehaviour {
    public GameObject homeBtn, retryBtn, bg;
    Vector3 touchPosition3;
    Vector2 touchPosition2;
    bool detected;

	SpriteRenderer selfRenderer;

    /// <summary>
    /// Stored under the ScreenShot key so file names keep counting up across sessions; it starts at
    /// 0 when the key is absent.
    /// </summary>
    private int screenShotNumber;
    private string screenShotName = "PrincessShoeBotique";
    private string ssName;
    AndroidJavaObject playerActivityContext;
    AndroidJavaObject gallery;

	void Awake () {
		selfRenderer = GetComponent<SpriteRenderer> ();

		AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		playerActivityContext = playerClass.GetStatic<AndroidJavaObject> ("currentActivity");
		gallery = new AndroidJavaObject ("com.garvavex.galleryupdate.GalleryUpdate");

		if (!PlayerPrefs.HasKey ("ScreenShot")) {
			PlayerPrefs.SetInt ("ScreenShot", screenShotNumber);
			PlayerPrefs.Save ();
		} else {
			screenShotNumber = PlayerPrefs.GetInt ("ScreenShot");
		}

		CreateFolder ();
	}

	void Update () {
		if (Input.touchCount == 1) {
			if (Input.GetTouch (0).phase == TouchPhase.Began) {
				touchPosition3 = Camera.main.ScreenToWorldPoint (Input.GetTouch (0).position);
				touchPosition2 = new Vector2 (touchPosition3.x, touchPosition3.y);
				// detected blocks more captures until the coroutine has restored the UI.
				if (GetComponent<Collider2D> () == Physics2D.OverlapPoint (touchPosition2) && !detected) {
					detected = true;
                    Buttons(false);
                    ssName = screenShotName + screenShotNumber + ".png";
                    // The buttons are hidden before capturing so they stay out of the image; this
                    // capture path is relative, while the gallery refresh adds persistentDataPath
                    // in front.
                    Application.CaptureScreenshot("/../../../../DCIM/PrincessShoeBotique/" + ssName);
					GalleryUpdate();
                    screenShotNumber++;
                    PlayerPrefs.SetInt("ScreenShot", screenShotNumber);
                    PlayerPrefs.Save();
                }
            }
		}
	}

	void GalleryUpdate() {
		StartCoroutine (GalleryUpdateRoutine ());
	}

	IEnumerator GalleryUpdateRoutine() {
		yield return new WaitForSeconds(2.0f);
		if (AppController.isMusic) {
            GetComponent<AudioSource>().Play();
		}
        Buttons(true);
        detected = false;
        gallery.CallStatic ("GalleryRefresh", playerActivityContext, Application.persistentDataPath + "/../../../../DCIM/PrincessShoeBotique/" + ssName);
    }

    void CreateFolder()
    {
        if (Directory.Exists(Application.persistentDataPath + "/../../../../DCIM/PrincessShoeBotique"))
		{
			return;
		}
        else
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/../../../../DCIM/PrincessShoeBotique");
        }
    }

    private void Buttons(bool show)
    {
        selfRenderer.enabled = show;
        bg.GetComponent<SpriteRenderer>().enabled = show;
        homeBtn.SetActive(show);
        retryBtn.SetActive(show);
    }
}
