using UnityEngine;

/// <summary>
/// Yes button of the extend dialog: buys one more column of shop for its price, rewarding hearts.
/// </summary>
public class ExtendColomns : MonoBehaviour {

	/// <summary>
	/// Price of the next column; 0 once the list is used up. ShowText shows it.
	/// </summary>
	public static int ExtendPrice;
	/// <summary>
	/// One entry a further column: the ninth column costs prices[0].
	/// </summary>
	public int[] prices;
	public GameObject dialog;

	void OnEnable () {
		int index = ArrayInterChnging.col - 8;
		if (index < prices.Length)
		{
			ExtendPrice = prices[index];
		}
		else
		{
			ExtendPrice = 0;
		}
	}

	void Update () {
		if (!Utility.isClicked_2D(GetComponent<Collider2D>()))
		{
			return;
		}
		Utility.SoundPollInitCall();
		if (ExtendPrice == 0)
		{
			closeDialog();
		}
		else if (AppController.Totalscoins >= ExtendPrice)
		{
			AppController.Totalscoins -= ExtendPrice;
			AppController.Totalhearts += ExtendPrice / 40;
			ArrayInterChnging.IncreaseColomn(1);
			ArrayInterChnging.SaveData();
			closeDialog();
			// Loading the level again draws the shop with its new column.
			Application.LoadLevel(Application.loadedLevel);
		}
		else
		{
			AppController.toPlay = ExtendPrice - AppController.Totalscoins;
			InAppDialogue.IsHeart = false;
			InAppDialogue.inApp();
		}
	}

	void closeDialog()
	{
		AppController.isDialogue = false;
		dialog.SetActive(false);
	}
}
