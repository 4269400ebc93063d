/*
 * Drags one bone piece onto its target slot, OtherObject; four placements finish the step.
 * OnEnable shows the resting placeholder, hides this piece's sprite and shows the target faded. A
 * grab swaps the placeholder for the dragged sprite and the target outline. A release over the
 * target hides this piece, shows the target opaque and counts the placement. A release anywhere
 * else tweens the piece home and restores the placeholder.
 */
using UnityEngine;

public class boneDraging : MonoBehaviour {
/// <summary>
/// The count is shared by all pieces and zeroed in each OnEnable, so enabling any piece resets
/// progress.
/// </summary>
public static int    fixedBoneCount=0;
   public float  x=1f,y=1f;


    bool detected;
    Vector2 offset;
    Vector3 initialPosition;
    float animTime=0f;
    public GameObject OtherObject;
    Vector3 initialScale;
    public GameObject initialPlaceObj;
    bool isDone;
    bool goToInitial=true;
    public GameObject parent;
    public GameObject otherParent;
    SpriteRenderer sprend;
    SpriteRenderer spOtherRendrer;


    void Awake()
    {
        sprend = GetComponent<SpriteRenderer>();
        spOtherRendrer = OtherObject.GetComponent<SpriteRenderer>();
        initialPosition = transform.position;
        initialScale = transform.localScale;
    }
    // Use this for initialization
    void OnEnable()
    {
        initialPlaceObj.SetActive(true);
        sprend.enabled = false;
        spOtherRendrer.enabled = false;
        spOtherRendrer.color = new Color(1f, 1f, 1f, 0.5f);
        isDone = false;
        fixedBoneCount = 0;
        transform.position = initialPosition;
        transform.localScale = initialScale;
        goToInitial = true;
    }

    // Update is called once per frame
    void Update()
    {

        // isDone blocks grabbing a piece that has already been placed.
        if ( !AppController.isDialogue &&  Utility.isClicked_2D(GetComponent<Collider2D>()) && !isDone)
        {
            Utility.SoundPollInitCall();
            animTime = 0f;
            transform.localScale = new Vector3(x, y, 1f);
            offset = new Vector2(transform.position.x - Utility.getPositionVector2().x, transform.position.y - Utility.getPositionVector2().y);
            detected = true;
            initialPlaceObj.SetActive(false);
            sprend.enabled = true;
            spOtherRendrer.enabled = true;
           
        }

        if (detected)
        {
            transform.position = new Vector3(Utility.getPositionVector2().x + offset.x, Utility.getPositionVector2().y + offset.y, transform.position.z);

            if (Utility.getTouched_Phase2D(0) == TouchPhase.Ended || Utility.getTouched_Phase2D(0) == TouchPhase.Canceled)
            {

                detected = false;
                transform.localScale = initialScale;
                // Overlap is tested only on release, so passing over the target while dragging
                // does nothing.
                if (GetComponent<Collider2D>().bounds.Intersects(OtherObject.GetComponent<Collider2D>().bounds))
                {
                    if (AppController.isMusic)
                    {
                        OtherObject.GetComponent<AudioSource>().Play();
                    }
                    goToInitial = false;
                    isDone = true;
                    fixedBoneCount++;
                    gameObject.SetActive(false);
                    OtherObject.SetActive(true);
                    spOtherRendrer.color = new Color(1f, 1f, 1f, 1f);

                    // At four placements the parent groups are swapped and the medic script is
                    // told the work is done.
                    if (fixedBoneCount >= 4)
                    {
                        parent.SetActive(false);
                        otherParent.SetActive(true);
                        MedicItemdrage.CallWorkDon();
                        
                    }
                }
            }
        }

        if (!Utility.isTouched() && animTime < 1f && goToInitial && !detected)
        {
            animTime += 0.05f;
           
            
            // On the step that carries animTime past 1, the last of about 20, the placeholder
            // returns and both drag sprites are hidden.
            if(animTime>1f)
            {
                spOtherRendrer.enabled = false;
                initialPlaceObj.SetActive(true);
                sprend.enabled = false;
            }
            
            transform.position = new Vector3(Mathf.Lerp(transform.position.x, initialPosition.x, animTime),
                                                          Mathf.Lerp(transform.position.y, initialPosition.y, animTime),
                                                    transform.position.z);
        }

    }
}
