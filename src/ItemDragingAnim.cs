/*
 * Lets a 2D object be dragged by touch and eases it back to where it started once released. Awake
 * records the starting position and scale, and OnEnable puts both back each time the object is
 * shown. Update then runs grab, follow and return in that order every frame.
 */
using UnityEngine;

public class ItemDragingAnim : MonoBehaviour
{
   public float x=1f,y=1f;


    bool detected;
    Vector2 offset;
    Vector3 initialPosition;
    float animTime=0f;
    Vector3 initialScale;
    bool goToInitial=true;


    void Awake()
    {
        initialPosition = transform.position;
        initialScale = transform.localScale;
    }
    // Use this for initialization
    void OnEnable()
    {
        transform.position = initialPosition;
        transform.localScale = initialScale;
        goToInitial = true;
    }

    // Update is called once per frame
    void Update()
    {
    
    

        // Grabs are ignored while a dialogue is open. A grab enlarges the object to x by y and
        // keeps the offset from the touch point, so the object does not jump to centre under the
        // finger.
        if ( !AppController.isDialogue &&   Utility.isClicked_2D(GetComponent<Collider2D>()))
        {
            Utility.SoundPollInitCall();
            animTime = 0f;
            transform.localScale = new Vector3(x, y, 1f);
            offset = new Vector2(transform.position.x - Utility.getPositionVector2().x, transform.position.y - Utility.getPositionVector2().y);
            detected = true;
       
           
        }

        if (detected)
        {
            transform.position = new Vector3(Utility.getPositionVector2().x + offset.x, Utility.getPositionVector2().y + offset.y, transform.position.z);

            if (Utility.getTouched_Phase2D(0) == TouchPhase.Ended || Utility.getTouched_Phase2D(0) == TouchPhase.Canceled)
            {

                detected = false;
                transform.localScale = initialScale;
            }
        }

        // animTime grows by 0.01 per frame, and each frame lerps from the current position rather
        // than the drop point. The return therefore slows as it nears the start and stops after
        // roughly 100 frames.
        if (!Utility.isTouched() && animTime < 1f && goToInitial)
        {
            animTime += 0.01f;

            transform.position = new Vector3(Mathf.Lerp(transform.position.x, initialPosition.x, animTime),
                                                          Mathf.Lerp(transform.position.y, initialPosition.y, animTime),
                                                    transform.position.z);
        }

    }
}
