/*
 * Shows the sprite for the current cake shape by indexing shape with CakeShapeNumber cast to int,
 * so that number must be within the array. Non-solid outlines refresh on every enable; solid ones
 * change only when Load is called.
 */
using UnityEngine;

public class loadingShape : MonoBehaviour {

    public Sprite[] shape;
    public bool isSolidLine;
    SpriteRenderer sprendrer;




	void Awake () {

      

    }


    // Use this for initialization
    void Start () {

    }

    public void Load()
    {
        GetComponent<SpriteRenderer>().sprite = shape[(int)AppController.CakeShapeNumber];
    }
    void OnEnable()
    {
        if (!isSolidLine)
        {
            GetComponent<SpriteRenderer>().sprite = shape[(int)AppController.CakeShapeNumber];
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
