/*
 * Shows a "not enough space" message while the static areaDialog flag is true, so other code opens
 * it by setting the flag. Start clears the flag, and so does the dialog's button, which also plays
 * a sound through Utility. The layout is sized from the skin's background textures and scaled
 * through AppController.
 */
using UnityEngine;

public class dialogForArea : MonoBehaviour {

    public GUISkin newSkin;
    string inAppText;
    public static bool areaDialog = false;
	// Use this for initialization
	void Start () 
    {
        areaDialog = false;
	}


    void UnlockDialogue()
    {
        inAppText = "Not enough space\n to place item.\nExtend your shop";
        // Centres the box on screen, making it 300 by 100 design units larger than the label
        // background.
        Rect distDialogBoxRect = new Rect(Screen.width/2 - AppController.getMWidth(newSkin.GetStyle("label").normal.background.width / 2 + 150), Screen.height/2 - AppController.getMHeight(newSkin.GetStyle("label").normal.background.height/2 + 50), AppController.getMWidth(newSkin.GetStyle("label").normal.background.width + 300), AppController.getMHeight(newSkin.GetStyle("label").normal.background.height + 100));
        GUI.BeginGroup(distDialogBoxRect, string.Empty, newSkin.GetStyle("label"));
        // Custom style 2 is changed on every frame, which needs the skin to have at least three
        // custom styles.
        newSkin.customStyles[2].fontSize = Mathf.CeilToInt(AppController.getMWidth(45));
        newSkin.customStyles[2].normal.textColor = Color.white;
        GUI.Label(new Rect(AppController.getMWidth(570), AppController.getMHeight(450), 0, 0), inAppText, newSkin.customStyles[2]);
        // GUI.Button returns true only on the click frame, and clearing the flag then stops the
        // dialog from being drawn on the next pass.
        if (GUI.Button(new Rect(AppController.getMWidth(665), AppController.getMHeight(600), (AppController.getMWidth(newSkin.customStyles[1].normal.background.width + 10)), AppController.getMHeight(newSkin.customStyles[1].normal.background.height + 10)), string.Empty, newSkin.customStyles[1]))
        {
            Utility.SoundPollInitCall();
            areaDialog = false;
        }
        GUI.EndGroup();
   }

    void OnGUI()
    {
        if (areaDialog)
        {
            UnlockDialogue();
        }
    }
	// Update is called once per frame
	void Update () {
	
	}
}
