using UnityEngine;

/// <summary>
/// Touch helpers; touch 0 is the one that counts.
/// </summary>
public class Utility {

	static Vector2 lastPosition;

	/// <summary>
	/// True on the frame a single touch begins over c, as ClickCamera.Update tests it.
	/// </summary>
	public static bool isClicked_2D(Collider2D c)
	{
		if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began)
		{
			Vector3 touchPosition3 = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
			Vector2 touchPosition2 = new Vector2(touchPosition3.x, touchPosition3.y);
			return Physics2D.OverlapPoint(touchPosition2) == c;
		}
		return false;
	}

	public static bool isTouched()
	{
		return Input.touchCount == 1;
	}

	/// <summary>
	/// World point under touch 0, or under the last touch when there is none.
	/// </summary>
	public static Vector2 getPositionVector2()
	{
		if (Input.touchCount > 0)
		{
			Vector3 position = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
			lastPosition = new Vector2(position.x, position.y);
		}
		return lastPosition;
	}

	/// <summary>
	/// Canceled when there is no touch i.
	/// </summary>
	public static TouchPhase getTouched_Phase2D(int i)
	{
		if (i < Input.touchCount)
		{
			return Input.GetTouch(i).phase;
		}
		return TouchPhase.Canceled;
	}

	/// <summary>
	/// The tap sound, clip 0, while music is on.
	/// </summary>
	public static void SoundPollInitCall()
	{
		if (AppController.isMusic)
		{
			soundHandLer.playClip(0, false);
		}
	}
}
