/*
 * Marks one cream spot as applied when the cream tube's collider overlaps it. The spot starts
 * fully transparent. The first overlap after the delay makes it opaque, plays its sound and "on"
 * animation, and counts it in this class's own static bloodClean. Once the count reaches
 * totalCleaeningObject, the cream step is marked done, which unlocks the bandage.
 */
using UnityEngine;

public class cream : MonoBehaviour {

    public GameObject cleanCollider;
    public int totalCleaeningObject;
    public float wipes;
    public static int bloodClean;
    public GameObject tick;
    public GameObject hint;
    SpriteRenderer sprendrer;
    bool isDone;
    float timeCount;
    public float timeDelayInWipe = 0.5f;
    void Start()
    {
        bloodClean = 0;
        sprendrer = GetComponent<SpriteRenderer>();
        sprendrer.color = new Color(1f, 1f, 1f,0f);
        isDone = false;
        hint.SetActive(false);
    }

    void Update()
    {
        timeCount += Time.deltaTime;
        if (GetComponent<Collider2D>().bounds.Intersects(cleanCollider.GetComponent<Collider2D>().bounds))
        {
            // isDone makes each spot count once, however long the tube stays on it.
            if (!isDone &&  timeCount>timeDelayInWipe)
            {
                timeCount = 0f;
                sprendrer.color = new Color(1f, 1f, 1f, 1f);
                if (AppController.isMusic)
                {
                    GetComponent<AudioSource>().Play();
                }
                bloodClean++;
                GetComponent<Animator>().SetTrigger("on");
                if (bloodClean >= totalCleaeningObject)
                {
                    MedicItemdrage.isCreamDone = true;
                    tick.SetActive(true);
                }
               
                isDone = true;
            }
        }

        // The hint shows only while the cream tube is held and this spot is untreated.
        if (MedicItemdrage._isCreamTube && !isDone)
        {
            hint.SetActive(true);

        }
        else
        {
            hint.SetActive(false);
        }
    }

    
}
