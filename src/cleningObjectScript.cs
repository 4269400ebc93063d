/*
 * Fades a dirty or unpainted spot each time the dragged cleaner overlaps it, and counts faded
 * spots in static totals shared by all spots of the same kind. When the total reaches
 * totalCleaeningObject, the tick shows and isCleaningDone or isPaintDone is set for Gmini_4_Done.
 */
using UnityEngine;

public class cleningObjectScript : MonoBehaviour {
	
	public GameObject cleanerObject;
	public int totalCleaeningObject;
	
	
	
	public static int objectsCleaned =0;
	public static int objectsPainted =0;
	
	public float wipes;
	
	public bool isPaint;
	
	public GameObject tick;
	
	public float timeDelayInWipe = 0.5f;
	
	float subtractFacter;
	
	SpriteRenderer sprendrer;
	
	bool isDone;
	
	float timeCount;
	
	public static bool isCleaningDone;
	
	public static bool isPaintDone;
	
	
	// Use this for initialization
	void Start () {

		isCleaningDone = false;

		isPaintDone = false;
		objectsCleaned = 0;
		objectsPainted = 0;
		sprendrer = GetComponent<SpriteRenderer>();
		isDone = false;
		
		// Each wipe removes 1/wipes of alpha; with wipes 4 the spot goes 1, 0.75, 0.5, 0.25, 0 and
		// is counted after the fourth wipe.
		subtractFacter = 1/wipes;
	}
	
	// Update is called once per frame
	void Update () {
		
		
		timeCount +=Time.deltaTime;
		if(GetComponent<Collider2D>().bounds.Intersects(cleanerObject.GetComponent<Collider2D>().bounds) && !isDone)
		{	
			// timeCount keeps growing while nothing overlaps, so the first wipe on contact is
			// immediate and later ones need more than timeDelayInWipe seconds between them.
			if(timeCount > timeDelayInWipe)
			{
			timeCount = 0;
			
			sprendrer.color = new Color(1,1,1,sprendrer.color.a - subtractFacter);
			
			if(sprendrer.color.a <= 0)
				{
					{
						if(!isPaint)
							objectsCleaned++;
						else
							objectsPainted ++;
					}
					
					
					if(objectsCleaned >= totalCleaeningObject && !isPaint)
					{
						isCleaningDone = true;
						
						tick.SetActive(true);
						
						
					}else
						if(objectsPainted >= totalCleaeningObject && isPaint)
					{
						tick.SetActive(true);
						isPaintDone = true;
					}
					
						isDone = true;
						
				}
			}
		}
		{
			// Child 0 is the highlight, shown while the matching tool is held and this spot is
			// unfinished.
			if(( DragCleaner.isCleanerSelected && !isDone && !isPaint) || (DragCleaner.isPaintSelected && !isDone && isPaint) )
			{
				transform.GetChild(0).gameObject.SetActive(true);
				
			}else
				transform.GetChild(0).gameObject.SetActive(false);
		
		}
		
		
	}
}
