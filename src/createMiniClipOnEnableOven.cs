using UnityEngine;

/// <summary>
/// The broken oven: each enable opens a new copy of the repair game inside it, run as the current
/// mini-game, so that Gmini_4_Done's miniGameDone closes it.
/// </summary>
public class createMiniClipOnEnableOven : MonoBehaviour {

	public GameObject miniGame;
	/// <summary>
	/// The oven's ListnerCakeCook object, which comes back once the oven is repaired.
	/// </summary>
	public GameObject cakeCreator;

	void OnEnable () {
		var mini = Instantiate(miniGame);
		mini.transform.parent = gameObject.transform;
		mini.transform.localPosition = new Vector3(0f, 0f, -1f);
		AppController.isMiniGame = true;
		miniGameSpawner.runningMiniGame = mini;
	}

	public void ActiveCakeCreator()
	{
		cakeCreator.SetActive(true);
		gameObject.SetActive(false);
	}
}
