using UnityEngine;

/// <summary>
/// A character that opens its mini-game when tapped; only one mini-game runs at a time.
/// </summary>
public class miniGameSpawner : MonoBehaviour {

	public GameObject miniGame;
	public static GameObject runningMiniGame;

	void Update () {
		if (!AppController.isDialogue && !AppController.showPurchaseDialogue && !AppController.isMiniGame && Utility.isClicked_2D(GetComponent<Collider2D>()))
		{
			Utility.SoundPollInitCall();
			// In front of the camera, at the same depth as the store item.
			runningMiniGame = Instantiate(miniGame, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, -3f), transform.rotation);
			AppController.isMiniGame = true;
		}
	}

	/// <summary>
	/// Called by the mini-game when it ends; a finished game is removed.
	/// </summary>
	public static void miniGameDone(bool isDone)
	{
		if (isDone)
		{
			Destroy(runningMiniGame);
			AppController.isMiniGame = false;
		}
	}
}
