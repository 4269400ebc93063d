using UnityEngine;

/// <summary>
/// The per-scene marker: its Inspector isDesign flag says whether the scene lays out the shop, and
/// its Awake draws the shop.
/// </summary>
public class isDesighnScene : MonoBehaviour
{

    public bool isDesign;
    // Use this for initialization
    void Awake()
    {
        AppController.isDesign = isDesign;
        ArrayInterChnging.DrawGamePlay();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
