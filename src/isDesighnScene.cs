using UnityEngine;

/// <summary>
/// Holds a single isDesign flag that is set in the Inspector.
/// </summary>
public class isDesighnScene : MonoBehaviour
{

    public bool isDesign;
    // Use this for initialization
    void Awake()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
