using UnityEngine;

/// <summary>
/// The current Android activity, whose generateGAEvent sends an analytics event.
/// </summary>
public class GoogleAnalytics {

	public static AndroidJavaObject GAActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
}
