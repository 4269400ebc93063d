using UnityEngine;

public class itemBowlAnim : MonoBehaviour {
	
	
	public GameObject refrenceObject;//item
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	void playSound()
	{
				if(AppController.isMusic)
				{
					GetComponent<AudioSource>().Play();
				}
		
	}
	
	/// <summary>
	/// Animation event: shows the dragged item again and lets it update the recipe counts.
	/// </summary>
	void atAnimEnd()
	{
		
		GetComponent<AudioSource>().Stop();
		
		refrenceObject.GetComponent<SpriteRenderer>().enabled = true;
		
		refrenceObject.GetComponent<recipiDraging>().onAnimEnd();
		
	}
	
}
