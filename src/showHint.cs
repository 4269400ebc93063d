/*
 * Hint hand: after timeDelay seconds with hints enabled and not complete, it moves to the position
 * of the first step in unlockScene.IsWorkDone that is unfinished and not in SkipIndex, then shows
 * Hand.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class showHint : MonoBehaviour
{
	public GameObject Hand;

	public static bool _showHint = true;

	public float timeDelay = 5f;

	public Vector2[] position;

	public GameObject unlcScene;

	public List<int> SkipIndex;

	public static bool isHintShow;

	public static bool Iscomplete;

	private unlockScene _unlockScene;

	public static float count;

	public showHint()
	{
		this.SkipIndex = new List<int>();
	}

	private void Start()
	{
		showHint.count = 0f;
		this._unlockScene = this.unlcScene.GetComponent<unlockScene>();
		showHint._showHint = true;
		showHint.Iscomplete = false;
	}

	private void Update()
	{
		if (showHint._showHint && !showHint.Iscomplete)
		{
			showHint.count += Time.deltaTime;
			// The timer is static, restarts after every check, and any touch resets it and hides
			// the hand.
			if (showHint.count >= this.timeDelay)
			{
				for (int i = 0; i < this._unlockScene.IsWorkDone.Length; i++)
				{
					if (!this._unlockScene.IsWorkDone[i] && !this.SkipIndex.Contains(i))
					{
						base.transform.position = this.position[i];
						this.Hand.SetActive(true);
						showHint.isHintShow = true;
						break;
					}
				}
				showHint.count = 0f;
			}
		}
		else
		{
			showHint.count = 0f;
		}
		if (Utility.isTouched())
		{
			this.Hand.SetActive(false);
			showHint.isHintShow = false;
			showHint.count = 0f;
		}
	}
}
