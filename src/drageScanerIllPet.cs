/*
 * Drags a scanner onto a target outline. Each time the scanner is enabled, the target is made half
 * transparent. A grab enlarges the scanner and shows the target. A release over the target
 * switches wireObject on and parent off. Any release hides the target and restores the scale, and
 * the return tween then brings the scanner home.
 */
using UnityEngine;

public class drageScanerIllPet : MonoBehaviour {
   public float  x=1f,y=1f;
   public GameObject otherObject;
   public GameObject wireObject;
   public GameObject parent;
   public static bool isDone=false;

    bool detected;
    Vector2 offset;
    Vector3 initialPosition;
    float animTime=0f;
    Vector3 initialScale;
    SpriteRenderer spOtherRendrer;
    bool goToInitial=true;


    void Awake()
    {
        initialPosition = transform.position;
        initialScale = transform.localScale;
    }
    // Use this for initialization
    void OnEnable()
    {
         spOtherRendrer = otherObject.GetComponent<SpriteRenderer>();
        spOtherRendrer.color = new Color(1f, 1f, 1f, 0.5f);

        transform.position = initialPosition;
        transform.localScale = initialScale;
        goToInitial = true;
    }

    // Update is called once per frame
    void Update()
    {

      
        
        // Unlike the other draggers, a new grab is accepted even while one is in progress, which
        // simply recomputes the offset.
        if ( !AppController.isDialogue &&  Utility.isClicked_2D(GetComponent<Collider2D>()) )
        {
            Utility.SoundPollInitCall();
            transform.localScale = new Vector3(x, y, 1f);
            offset = new Vector2(transform.position.x - Utility.getPositionVector2().x, transform.position.y - Utility.getPositionVector2().y);
            detected = true;
            otherObject.SetActive(true);
            animTime = 0f;
        }

        if (detected)
        {
            transform.position = new Vector3(Utility.getPositionVector2().x + offset.x, Utility.getPositionVector2().y + offset.y, transform.position.z);

            if (Utility.getTouched_Phase2D(0) == TouchPhase.Ended || Utility.getTouched_Phase2D(0) == TouchPhase.Canceled)
            {

                // Overlap is checked only at release; wireObject and parent are toggled before the
                // drag state is cleared.
                if (GetComponent<Collider2D>().bounds.Intersects(otherObject.GetComponent<Collider2D>().bounds))
                {
                    wireObject.SetActive(true);
                    parent.SetActive(false);

                }
                detected = false;
                otherObject.SetActive(false);
                transform.localScale = initialScale;
                
            }
        }

        // goToInitial is set only in OnEnable and never cleared here, so the tween runs after
        // every release, over about 20 frames.
        if (!Utility.isTouched() && animTime < 1f && goToInitial)
        {
            animTime += 0.05f;

            transform.position = new Vector3(Mathf.Lerp(transform.position.x, initialPosition.x, animTime),
                                                          Mathf.Lerp(transform.position.y, initialPosition.y, animTime),
                                                    transform.position.z);
        }

    }
}
