/*
 * Fades a blood stain while either cleaning collider rubs it. Each overlap, at most once per
 * timeDelayInWipe seconds, lowers alpha by 1/wipes; for example, wipes 4 gives 0.25 per wipe, so
 * four spaced contacts clear it. Cleared stains add to the shared bloodClean count. When that
 * reaches totalCleaeningObject, the cotton step is marked done, which unlocks the cream.
 */
using UnityEngine;

public class bloodScript : MonoBehaviour {

    public GameObject cleanColliderL;
    public GameObject cleanColliderR;
    public int totalCleaeningObject;
    public float wipes;
    public static int bloodClean;
    public GameObject tick;
    public float timeDelayInWipe = 0.5f;
    public GameObject hint;
    float subtractFacter;
    SpriteRenderer sprendrer;
    bool isDone;
    float timeCount;
    void Start()
    {
        bloodClean = 0;
        sprendrer = GetComponent<SpriteRenderer>();
        isDone = false;
        subtractFacter = 1f / wipes;
        hint.SetActive(false);
    }

    void Update()
    {
        // The timer runs even without contact, so the first contact after a pause wipes at once.
        timeCount += Time.deltaTime;
        
        if (GetComponent<Collider2D>().bounds.Intersects(cleanColliderR.GetComponent<Collider2D>().bounds) || GetComponent<Collider2D>().bounds.Intersects(cleanColliderL.GetComponent<Collider2D>().bounds))
        {
            if (!isDone && timeCount>timeDelayInWipe)
            {
                timeCount = 0f;
                sprendrer.color = new Color(1f, 1f, 1f, sprendrer.color.a - subtractFacter);
                if (sprendrer.color.a <= 0f)
                {
                    bloodClean++;
                    if (AppController.isMusic)
                    {
                        GetComponent<AudioSource>().Play();
                    }
                    if (bloodClean >= totalCleaeningObject)
                    {
                        MedicItemdrage.isCottonDone = true;
                        tick.SetActive(true);
                    }
                   
                    isDone = true;
                   
                }
            }
        }


       

        // The hint shows only while the cotton is held and this stain is not yet cleared.
        if (MedicItemdrage._isCottonSelected  && !isDone)
        {
            hint.SetActive(true);
             
        }
        else
        {
            hint.SetActive(false);
        }
    }
}
