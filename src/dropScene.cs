/*
 * Receives the eye-drop animation's events through playSound and AnimEnd, reached by name. AnimEnd
 * hides whichever eye dragDroper recorded and counts it. The second drop shows the tick and sets
 * isDropDone, which MedicItemdrage combines with isBandageDone.
 */
using UnityEngine;

public class dropScene : MonoBehaviour
{
    public static int count=0;
    public GameObject leftEye, rightEye;
    public GameObject eyeUpps;
    public GameObject droper;
    public GameObject tick;

   public static bool isDropDone;

    void Awake()
    {
        
    }

    // Update is called once per frame
    void Update()
    {


    }
    void playSound()
    {
        if (AppController.isMusic)
        {
            GetComponent<AudioSource>().Play();
        }
    }
    void AnimEnd()
    {
        if (dragDroper.isLeftCollided)
        {
            leftEye.SetActive(false);

        }
        else
        {
            rightEye.SetActive(false);
        }
        // count is static and reset by MedicItemdrage.Start, so two drops are needed per run of
        // the scene.
        count++;
        if (count >= 2)
        {
            eyeUpps.SetActive(false);
            tick.SetActive(true);
            isDropDone = true;
        }
        // Freeing the dropper before this object hides lets it tween home for the next eye.
        droper.GetComponent<dragDroper>().gotoinitial = true;
        gameObject.SetActive(false);
     

    }
}
