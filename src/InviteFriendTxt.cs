/*
 * Draws one text label on every GUI pass, with its font size and position scaled through
 * AppController from the values set in the Inspector.
 */
using UnityEngine;

public class InviteFriendTxt : MonoBehaviour {

    public GUIStyle bubbleStyle;
    public int fontSize;
    public Color fontColor;
    public string _bubbleTxt;
    public Vector2 rectPosition;
    // Use this for initialization

    private void Awake()
    {
        // Color is copied into the style only once, so later changes to fontColor do not reach the
        // label.
        bubbleStyle.normal.textColor = fontColor;
    }
	void Start () {
	
	}

    void OnEnable()
    {
    }

	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        // Recomputed on every OnGUI call so the font follows AppController's current scaling.
        bubbleStyle.fontSize = Mathf.FloorToInt(AppController.getMWidth(fontSize));
        GUI.Label(new Rect(AppController.getMWidth(rectPosition.x), AppController.getMHeight(rectPosition.y), 0, 0), _bubbleTxt, bubbleStyle);
    }
}
