using UnityEngine;

/// <summary>
/// Game-wide state read by almost every script, and the scaling from the 1280 x 720 design
/// screen to the device's screen.
/// </summary>
public class AppController {

	public enum CakeShape
	{
		Round,Square,Heart,Star,Oval
	}

	public static bool isMusic = true;
	public static bool isDialogue;
	public static bool showPurchaseDialogue;
	public static bool isTutorial;
	public static bool isMiniGame;
	public static bool isDesign;
	/// <summary>
	/// 0 while nothing has been bought.
	/// </summary>
	public static int isPurchased;
	/// <summary>
	/// Plays so far: the days completed, as humanCreater saves them under "dayCount".
	/// </summary>
	public static int gamePlayed => PlayerPrefs.GetInt("dayCount");
	public static int toPlay;
	public static int Totalscoins;
	public static int Totalhearts;
	public static int collectedHearts;
	public static int brokenHearts;
	/// <summary>
	/// Seconds left in the day.
	/// </summary>
	public static int time;
	public static CakeShape CakeShapeNumber;

	public static float getMWidth(float x)
	{
		return x*Screen.width/1280f;
	}

	public static float getMHeight(float y)
	{
		return y*Screen.height/720f;
	}

	/// <summary>
	/// Inverse of getMWidth: screen pixels back to design pixels.
	/// </summary>
	public static float getRWidth(float x)
	{
		return x*1280f/Screen.width;
	}
}
