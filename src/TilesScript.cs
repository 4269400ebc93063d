using UnityEngine;

/// <summary>
/// Holds the row and col of the tile so a drop can be mapped to a cell in the grid.
/// </summary>
public class TilesScript : MonoBehaviour
{
    public Vector2 _tileInformation;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
