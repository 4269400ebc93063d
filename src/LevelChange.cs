/*
 * Scene button: a click on its 2D collider plays a sound, then either loads scene LevelNumber or
 * fires an Animator trigger, and changeLevel loads that scene, or scene 6 during the tutorial.
 */
using UnityEngine;

public class LevelChange : MonoBehaviour
{
	public int LevelNumber = 1;

	public bool onAnimationChange;

	public string trigger;

	private bool HandShow;

	public GameObject dialog;

	private void Start()
	{
	}

	private void OnEnable()
	{
		// During the tutorial, the first enable sets the coins to 500 and hides both this object
		// and the dialog; every later enable shows the dialog.
		EscapeScript.isRatus = false;
		if (AppController.isTutorial)
		{
			if (!this.HandShow)
			{
				AppController.Totalscoins = 500;
				this.HandShow = true;
				base.gameObject.SetActive(false);
				this.dialog.SetActive(false);
			}
			else
			{
				this.dialog.SetActive(true);
			}
		}
	}

	private void Update()
	{
		if (AppController.isDialogue || EscapeScript.isRatus || AppController.showPurchaseDialogue)
		{
			return;
		}
		// Clicks are ignored while itemGeneration reports its items as generated.
		if (!itemGeneration._isItemGenerated)
		{
			if (!Utility.isClicked_2D(base.GetComponent<Collider2D>()))
			{
				return;
			}
			Utility.SoundPollInitCall();
			if (!this.onAnimationChange)
			{
				Application.LoadLevel(this.LevelNumber);
			}
			else
			{
				base.GetComponent<Animator>().SetTrigger(this.trigger);
			}
		}
	}

	public void changeLevel()
	{
		if (!AppController.isTutorial)
		{
			Application.LoadLevel(this.LevelNumber);
		}
		else
		{
			Application.LoadLevel(6);
		}
	}

	private void soundPlay()
	{
		if (AppController.isMusic)
		{
			base.GetComponent<AudioSource>().Play();
		}
	}
}
