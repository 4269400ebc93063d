/*
 * Awake appends the four arrays in the order Heal, Socks, Vamp, Decoration to the static
 * ItemsList, which ItemButtonScroller indexes by lockerId.
 */
using System.Collections;
using UnityEngine;

public class UnlockedArray : MonoBehaviour
{
	/// <summary>
	/// Static and never cleared, so every extra Awake appends four more entries after the existing
	/// ones.
	/// </summary>
	public static ArrayList ItemsList = new ArrayList();

	public int[] Heal;

	public int[] Socks;

	public int[] Vamp;

	public int[] Decoration;

	private void Awake()
	{
		UnlockedArray.ItemsList.Add(this.Heal);
		UnlockedArray.ItemsList.Add(this.Socks);
		UnlockedArray.ItemsList.Add(this.Vamp);
		UnlockedArray.ItemsList.Add(this.Decoration);
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
