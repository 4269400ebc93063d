using UnityEngine;

public class itemblenderHint : MonoBehaviour {
	
	
	public GameObject refrenceBlender;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	
	}
	
	void soundStart()
	{
		if(AppController.isMusic)
		{
			GetComponent<AudioSource>().Play();
		}
	}
	
	/// <summary>
	/// Animation event at the end of the blend; hands control back to the blender.
	/// </summary>
	void animEnd()
	{
		
		GetComponent<AudioSource>().Stop();
		
		refrenceBlender.GetComponent<blenderDrag>().atAnimEnd();
	}
	
}
