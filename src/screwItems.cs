using UnityEngine;

public class screwItems : MonoBehaviour {
	
	public bool isDone;
	
	public GameObject otherObject;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Child 0 highlights unfinished holes while the screwdriver is held.
		if(screw.isScrewClicked && !isDone)
		{
			
			transform.GetChild(0).gameObject.SetActive(true);
			
			
		}
		else
		transform.GetChild(0).gameObject.SetActive(false);
	}
}
