/*
 * Static sound player: Start copies the clips into a static list and caches the AudioSource, so
 * playClip and stopSound work only after some instance has started.
 */
using System.Collections.Generic;
using UnityEngine;

public class soundHandLer : MonoBehaviour
{
	public AudioClip[] sound;

	private static List<AudioClip> _sound;

	private static AudioSource source;

	private void Start()
	{
		soundHandLer._sound = new List<AudioClip>();
		soundHandLer.source = base.GetComponent<AudioSource>();
		for (int i = 0; i < this.sound.Length; i++)
		{
			soundHandLer._sound.Add(this.sound[i]);
		}
	}

	private void Update()
	{
	}

	public static void playClip(int index, bool isLoop = true)
	{
		// Clips play only while music is on, and they loop unless isLoop is false.
		if (AppController.isMusic)
		{
			if (isLoop)
			{
				soundHandLer.source.loop = true;
			}
			else
			{
				soundHandLer.source.loop = false;
			}
			soundHandLer.source.clip = soundHandLer._sound[index];
			soundHandLer.source.Play();
		}
	}

	public static void stopSound()
	{
		soundHandLer.source.Stop();
	}
}
