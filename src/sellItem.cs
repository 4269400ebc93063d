using UnityEngine;

/// <summary>
/// The btnSell button that ItemMovement shows for the tapped item: sells that item for the price
/// of its category.
/// </summary>
public class sellItem : MonoBehaviour {

	public static GameObject clickedGobj;
	public static int Price;
	/// <summary>
	/// Sell price per item category, indexed like ArrayInterChnging.path.
	/// </summary>
	public int[] prices;

	void Update () {
		Vector3 info = clickedGobj.GetComponent<ItemMovement>().itemInformation;
		Price = prices[(int)info.z / ArrayInterChnging.diffrenceInEachItem];
		if (!Utility.isClicked_2D(GetComponent<Collider2D>()))
		{
			return;
		}
		Utility.SoundPollInitCall();
		ArrayInterChnging.MyStore[(int)info.x][(int)info.y] = -1;
		ArrayInterChnging.GTables.Remove(clickedGobj);
		ArrayInterChnging.GOvans.Remove(clickedGobj);
		AppController.Totalscoins += Price;
		Destroy(clickedGobj);
		ArrayInterChnging.SaveData();
		// Hidden again, as it was before ItemMovement showed it.
		enabled = false;
		GetComponent<Collider2D>().enabled = false;
		GetComponent<SpriteRenderer>().enabled = false;
	}
}
