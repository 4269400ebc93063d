using UnityEngine;

/// <summary>
/// Places a new copy of the mini game inside this object, just in front of it, each time it is
/// enabled.
/// </summary>
public class MiniSpawnerTable : MonoBehaviour
{

    public GameObject miniGame;
    // Use this for initialization
    void OnEnable()
    {
        var mini = Instantiate(miniGame);
        mini.transform.parent = gameObject.transform;
        mini.transform.localPosition = new Vector3(0f, 0f, -1f);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
