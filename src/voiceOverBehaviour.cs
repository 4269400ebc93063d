/*
 * Plays a voice-over clip while lowering background music found by name, GamePlayM in game or
 * soundOn in the main menu; when the voice stops, it restores the music to full volume and
 * deactivates itself.
 */
using UnityEngine;

public class voiceOverBehaviour : MonoBehaviour {

	GameObject musicObject;
	AudioSource music,voice;
	public bool isMainMenu;
	// Use this for initialization
	void Awake () {
	

		
	}

	void Start()
	{

		voice = GetComponent<AudioSource>();

		if(!isMainMenu)
		{
			musicObject = GameObject.Find("GamePlayM");
			music = musicObject.GetComponent<AudioSource>();

			if(AppController.isMusic){
				// Update overrides this with 0.5 on the first frame the voice is playing.
				music.volume = 0.4f;
				
				voice.Play();
			}
		}
		else
		{
			musicObject = GameObject.Find ("soundOn");
			music = musicObject.GetComponent<AudioSource> ();

			if (AppController.isMusic) {
			music.volume = 0.5f;
			voice.Play();
			}
		}

	}

	// Update is called once per frame
	void Update () 
	{
		if(AppController.isMusic)
		{

			if(!voice.isPlaying)
			{
				music.volume = 1f;
				gameObject.SetActive(false);
			}
			if(voice.isPlaying)
				music.volume = .5f;

		}
	}
}
