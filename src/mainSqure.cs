/*
 * Plays the "start" animation once per click window. allowClick, reached by name, opens the
 * window, a click closes it, and setDone reports to gminiDone. Clicks do nothing until allowClick
 * has run.
 */
using UnityEngine;

public class mainSqure : MonoBehaviour {

    bool isClickAllow;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (Utility.isClicked_2D(GetComponent<Collider2D>()) && isClickAllow )
        {
            Utility.SoundPollInitCall();
            GetComponent<Animator>().SetTrigger("start");
            isClickAllow = false;
        }
	}


    void allowClick()
    {
        isClickAllow = true;
    }

    void setDone()
    {
        gminiDone.workDone();
    }
}
