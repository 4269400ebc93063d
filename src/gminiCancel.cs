using UnityEngine;

/// <summary>
/// Cancel button of a mini-game: closes the whole mini-game without advancing the cake state.
/// </summary>
public class gminiCancel : MonoBehaviour {
	public GameObject parent;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Ignored while the purchase dialogue is up so a tap there does not also cancel.
		if(AppController.showPurchaseDialogue==false && Utility.isClicked_2D(GetComponent<Collider2D>())){
			Utility.SoundPollInitCall();
			AppController.isMiniGame=false;
			Destroy(parent);
		}
	}
}
