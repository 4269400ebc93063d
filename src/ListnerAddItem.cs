using UnityEngine;

/// <summary>
/// A store picker's listener: places the picked item of category pathIndex on the first free tile
/// of its kind, or opens the not-enough-space dialog.
/// </summary>
public class ListnerAddItem : MonoBehaviour
{
	/// <summary>
	/// Item category, an index into ArrayInterChnging.path and prefabs: 0 ovens, 1 tables, 2
	/// decorations, 5 windows.
	/// </summary>
	public int pathIndex;

	public void IndexRecieved(int index)
	{
		// Windows, and decorations numbered 10 and above, go on the wall, as instantiateGobj decides.
		Vector2 tile = ArrayInterChnging.FindEmptyTile(this.pathIndex == 5 || (this.pathIndex == 2 && index >= 10));
		if (tile == new Vector2(-1, -1))
		{
			dialogForArea.areaDialog = true;
			return;
		}
		ArrayInterChnging.MyStore[(int)tile.x][(int)tile.y] = this.pathIndex * ArrayInterChnging.diffrenceInEachItem + index;
		ArrayInterChnging.instantiateGobj(this.pathIndex, (int)tile.x, (int)tile.y, "items", true);
		ArrayInterChnging.SaveData();
	}
}
