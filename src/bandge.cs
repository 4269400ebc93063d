/*
 * Applies one bandage spot when the dragged bandage tool overlaps it. The spot starts hidden at
 * half alpha and appears with a hint while a bandage is held. On contact it turns opaque, sends
 * the tool home, plays its sound and animation, and adds to the shared bandageDoneCount. Reaching
 * totalCleaeningObject marks the bandage step done and shows the tick.
 */
using UnityEngine;

public class bandge : MonoBehaviour
{

    public GameObject cleanCollider;
    public int totalCleaeningObject;
    public static int bandageDoneCount;
    public GameObject tick;
    public GameObject hint;
    SpriteRenderer sprendrer;
    bool isDone;


    void Start()
    {
        sprendrer = GetComponent<SpriteRenderer>();
        sprendrer.color = new Color(1f, 1f, 1f, 0.5f);
        sprendrer.enabled = false;

        isDone = false;
        hint.SetActive(false);
        bandageDoneCount = 0;
    }

    void Update()
    {

        if (Utility.isTouched())
        {
            if (GetComponent<Collider2D>().bounds.Intersects(cleanCollider.GetComponent<Collider2D>().bounds) && !isDone && MedicItemdrage._isBandage)
            {
                Debug.Log("comming bandaage Drage");
                sprendrer.color = new Color(1f, 1f, 1f, 1f);
                // The tool is returned to its start and its drag ended. Clearing _isBandage means
                // spots updated later in the same frame see no bandage held.
                cleanCollider.transform.position = MedicItemdrage.initialPositionS;
                cleanCollider.transform.gameObject.GetComponent<MedicItemdrage>().detected = false;
                MedicItemdrage._isBandage = false;
                bandageDoneCount++;
                if (AppController.isMusic)
                {
                    GetComponent<AudioSource>().Play();
                }
                GetComponent<Animator>().SetTrigger("on");
                if (bandageDoneCount >= totalCleaeningObject)
                {
                    MedicItemdrage.isBandageDone = true;
                    tick.SetActive(true);
                }

                isDone = true;
            }
        }

        // An applied spot keeps its renderer on and only hides the hint; an untouched spot hides
        // entirely when no bandage is held.
        if (MedicItemdrage._isBandage && !isDone)
        {
            hint.SetActive(true);
            sprendrer.enabled = true;
        }
        else if (isDone)
        {
            hint.SetActive(false);
        }
        else
        {
            sprendrer.enabled = false;
            hint.SetActive(false);
        }

    }

    
}
