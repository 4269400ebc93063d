/*
 * Waits until the paint, bulb, cleaning and screw flags are all set, then once only logs and
 * reports the mini game as done; myscript is fetched only in that step, six parents up, so
 * OnDestroy calls ActiveCakeCreator only after it.
 */
using UnityEngine;

public class Gmini_4_Done : MonoBehaviour {

	bool isdone;
	createMiniClipOnEnableOven myscript;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(cleningObjectScript.isPaintDone && OnBulbAnim.isBulbDone && cleningObjectScript.isCleaningDone && screw.isScrewDone && !isdone)
		{
			isdone = true;
			GameObject baseObj = transform.parent.parent.parent.parent.parent.parent.gameObject;
			myscript= baseObj.GetComponent<createMiniClipOnEnableOven>();
			
			

			Log.LogCount("Gmini",4);
			miniGameSpawner.miniGameDone(true);

		}
		
	}
		
	void OnDestroy()
	{
		if(isdone)
		{
			myscript.ActiveCakeCreator();
			
		}
	}
}
