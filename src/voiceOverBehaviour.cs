using UnityEngine;

public class voiceOverBehaviour : MonoBehaviour {

	GameObject voiceOver;
	AudioSource voiceover,audio;
	public bool isMainMenu;
	// Use this for initialization
	void Awake () {
	

		
	}

	/// <summary>
	/// Ducks the music found by name while this voice-over plays; with music off, nothing plays.
	/// </summary>
	void Start()
	{

		audio = GetComponent<AudioSource>();

		if(!isMainMenu)
		{
			voiceOver = GameObject.Find("GamePlayM");
			voiceover = voiceOver.GetComponent<AudioSource>();

			if(AppController.isMusic){
				voiceover.volume = 0.4f;
				
				audio.Play();
			}
		}
		else
		{
			voiceOver = GameObject.Find ("soundOn");
			voiceover = voiceOver.GetComponent<AudioSource> ();

			if (AppController.isMusic) {
			voiceover.volume = 0.5f;
			audio.Play();
			}
		}

	}

	// Update is called once per frame
	void Update () 
	{
		if(AppController.isMusic)
		{

			// When the voice-over ends, music returns to full volume and this object turns itself
			// off, so Update stops.
			if(!audio.isPlaying)
			{
				voiceover.volume = 1f;
				gameObject.SetActive(false);
			}
			// Sets the volume to 0.5 on every frame while the voice-over plays, replacing the 0.4
			// set in Start.
			if(audio.isPlaying)
				voiceover.volume = .5f;

		}
	}
}
