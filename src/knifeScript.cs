/*
 * Clicking the knife fires the Animator trigger named after the current cake shape number; for
 * example, shape 2 fires trigger "2". animEnd hides the knife and makes its parent blink, and the
 * audio methods are driven by name.
 */
using UnityEngine;

public class knifeScript : MonoBehaviour {

    public GameObject gobjParent;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {


        if (Utility.isClicked_2D(GetComponent<Collider2D>()) )
        {
            Utility.SoundPollInitCall();
            gameObject.GetComponent<Animator>().SetTrigger(((int)AppController.CakeShapeNumber).ToString());
        }
	}

    private void animEnd()
    {
        gameObject.SetActive(false);
        gobjParent.GetComponent<Animator>().SetTrigger("blink");
    }

    private void playAudio()
    {
        if (AppController.isMusic)
        {
            GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// Stopping does not check the music setting, so it is harmless when nothing is playing.
    /// </summary>
    private void stopAudio()
    {
        GetComponent<AudioSource>().Stop();
    }
}
