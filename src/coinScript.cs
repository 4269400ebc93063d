/*
 * Counts AnimStart calls. When AnimEnd finds more than MaxCount (four with the default 3), it
 * starts the pet moving and hides this object.
 */
using UnityEngine;

public class coinScript : MonoBehaviour
{
    public GameObject pet;
    petsMovement petM;
    int coinCount;
    public int MaxCount = 3;
    void Awake()
    {
        petM = pet.GetComponent<petsMovement>();
    }
    // Use this for initialization
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {

    }

    void AnimStart()
    {
        coinCount++;
    }

    void AnimEnd()
    {
        if (MaxCount < coinCount)
        {
            petM.startMove();
            gameObject.SetActive(false);
        }
    }


}
