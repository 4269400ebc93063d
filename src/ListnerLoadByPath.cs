/*
 * Shows the selected item by loading the sprite at Path, followed by the index and a closing
 * parenthesis, from Resources; both receivers behave the same.
 */
using UnityEngine;

public class ListnerLoadByPath : MonoBehaviour
{
	[SerializeField]
	public string Path;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void IndexRecievedSuccess(int index)
	{
		base.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(this.Path + index.ToString() + ")");
	}

	public void IndexRecieved(int index)
	{
		base.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(this.Path + index.ToString() + ")");
	}
}
