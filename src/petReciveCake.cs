using UnityEngine;

/// <summary>
/// Character that takes a finished cake.
/// </summary>
public class petReciveCake : MonoBehaviour {
	public GameObject leftarm,RightArm,leftCakeHand,RightCakeHand;
	SpriteRenderer sp;
	// Use this for initialization
	void Awake () {

		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Shows the given cake sprite and swaps the empty arms for the arms holding the cake.
	/// </summary>
	public void setHands(Sprite cake){
		GetComponent<SpriteRenderer>().sprite=cake;
		leftarm.SetActive(false);
		RightArm.SetActive(false);
		leftCakeHand.SetActive(true);
		RightCakeHand.SetActive(true);
	}
}
