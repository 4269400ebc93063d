/*
 * Drags an eye dropper until its tip touches an eye that is still active. On contact, the dragged
 * eye is recorded in static isLeftCollided, the drag stops and animObj is switched on;
 * dropScene.AnimEnd later hides that eye and frees the dropper. A release away from the eyes
 * simply drops it, and the return tween brings it home once touch ends.
 */
using UnityEngine;

public class dragDroper : MonoBehaviour
{
    public static bool isLeftCollided = false;
    bool detected;
    Vector3 initialPosition;
    Vector2 offset;
    Vector3 initialSize;

    public Vector3 scale;
    public GameObject _collider;
    public GameObject leftEye;
    public GameObject rightEye;
    public GameObject animObj;
    public GameObject hint;
    float animTime = 1f;
    public bool gotoinitial=true;


    void Awake()
    {
        isLeftCollided = false;
        initialPosition = transform.position;

      
            initialSize = transform.localScale;
        
        hint.SetActive(false);
        gotoinitial = true;
        

    }

    void Update()
    {

      
      
            // gotoinitial is cleared while the drop animation plays, so the dropper stays at the
            // eye until AnimEnd sets it true again. Because animTime was zeroed at the grab, the
            // tween then runs for about 20 frames.
            if (!Utility.isTouched() && animTime < 1f && gotoinitial && !detected )
            {

                transform.localScale = initialSize;
                animTime += 0.05f;

                transform.position = new Vector3(Mathf.Lerp(transform.position.x, initialPosition.x, animTime),
                                                              Mathf.Lerp(transform.position.y, initialPosition.y, animTime),
                                                        transform.position.z);
            }

            if (Utility.isTouched())
            {
                if (Utility.isClicked_2D(GetComponent<Collider2D>()) && !detected)
                {
                    Utility.SoundPollInitCall();
                    animTime = 0f;
                    offset = new Vector2(gameObject.transform.position.x - Utility.getPositionVector2().x, gameObject.transform.position.y - Utility.getPositionVector2().y);
                    detected = true;
                    transform.localScale = scale;
                    hint.SetActive(true);


                }

                if (detected)
                {
                    gameObject.transform.position = new Vector3(Utility.getPositionVector2().x + offset.x, Utility.getPositionVector2().y + offset.y, transform.position.z);

                    // The tip uses _collider, separate from the grab collider. The left eye is
                    // tested first, so touching both counts as left. Inactive eyes, already
                    // treated, are skipped.
                    if (_collider.GetComponent<Collider2D>().bounds.Intersects(leftEye.GetComponent<Collider2D>().bounds) && leftEye.activeInHierarchy)
                    {
                        isLeftCollided = true;
                        detected = false;
                        gotoinitial = false;
                        animObj.SetActive(true);
                        hint.SetActive(false);
                    }
                    else if (_collider.GetComponent<Collider2D>().bounds.Intersects(rightEye.GetComponent<Collider2D>().bounds) && rightEye.activeInHierarchy)
                    {

                        isLeftCollided = false;
                        detected = false;
                        gotoinitial = false;
                        animObj.SetActive(true);
                        hint.SetActive(false);
                    }




                    // The hit above may already have cleared detected, so this branch only handles
                    // a release away from the eyes.
                    if ((Utility.getTouched_Phase2D(0) == TouchPhase.Ended || Utility.getTouched_Phase2D(0) == TouchPhase.Canceled) && detected)
                    {
                        detected = false;
                        hint.SetActive(false);

                    }
                }
            }
        
        
    }
}
