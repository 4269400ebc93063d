/*
 * Tutorial OK button: plays its sound at start if music is on, and on a click while no purchase
 * dialogue shows it opens the store-button step and hides its parent.
 */
using UnityEngine;

public class btnOkStartTutorial : MonoBehaviour {
	public GameObject ClickStoreBtnTutorial;
	// Use this for initialization
	void Start () {
		if (AppController.isMusic) 
		{
			GetComponent<AudioSource>().Play();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!AppController.showPurchaseDialogue)
		{
			if(Utility.isClicked_2D(GetComponent<Collider2D>())){

				ClickStoreBtnTutorial.SetActive(true);
				transform.parent.gameObject.SetActive(false);
				
				// Needs the main camera to have a second child with nested first children, or
				// GetChild throws.
				Camera.main.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
			}
		}
	}
}
