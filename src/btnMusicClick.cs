/*
 * Music toggle button: Awake sets the sprite and playback from AppController.isMusic, and each
 * click on its 2D collider flips that flag and swaps the On or Off sprite.
 */
using UnityEngine;

public class btnMusicClick : MonoBehaviour
{
	public Sprite On;

	public Sprite Off;

	private SpriteRenderer sprendrer;

	private void Awake()
	{
		this.sprendrer = base.GetComponent<SpriteRenderer>();
		if (AppController.isMusic)
		{
			this.sprendrer.sprite = this.On;
			base.GetComponent<AudioSource>().Play();
		}
		else
		{
			this.sprendrer.sprite = this.Off;
			base.GetComponent<AudioSource>().Stop();
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
		if (!AppController.isDialogue && !EscapeScript.isRatus)
		{
			if (!Utility.isClicked_2D(base.GetComponent<Collider2D>()))
			{
				return;
			}
			// The sound pool is called both before and after the toggle.
			Utility.SoundPollInitCall();
			if (AppController.isMusic)
			{
				this.sprendrer.sprite = this.Off;
				AppController.isMusic = false;
				base.GetComponent<AudioSource>().Stop();
			}
			else
			{
				this.sprendrer.sprite = this.On;
				AppController.isMusic = true;
				base.GetComponent<AudioSource>().Play();
			}
			Utility.SoundPollInitCall();
		}
	}
}
