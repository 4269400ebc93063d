/*
 * Drives a cotton, cream and bandage treatment sequence through static flags shared with the
 * stain, cream and bandage spot scripts. Each tool instance can be dragged, but cream unlocks only
 * after cotton is done and bandage only after cream is done; otherwise a wrong-tool hint shows.
 * The spot scripts read the _is… flags to see which tool is held and set the …Done flags. Once the
 * drops and bandages are both done, the progress bar is swapped for the scanner. After the bones,
 * CallWorkDon flags completion, which Update turns into a coin, a log entry, 10 coins and a
 * delayed mini-game finish.
 */
using UnityEngine;

public class MedicItemdrage : MonoBehaviour
{

    public bool detected;
    Vector3 initialPosition;
    public static Vector3 initialPositionS;
    Vector2 offset;
    Vector3 initialSize;
    public Vector3 scale;
    public bool iscotton, isCream, isBandge;
    public static bool _isCottonSelected = false, _isCreamTube, _isBandage;
    public static bool isCottonDone, isCreamDone, isBandageDone;
    public GameObject WrongTabHint;
    float animTime = 1f;
    bool gotoinitial;
    bool isHintShown;
    public GameObject scaner;
    static bool isDone;

    public GameObject bar;
    static GameObject _bar;
    static GameObject _scaner;
    public GameObject coin;
    void Awake()
    {
        // Static copies let the static CallWorkDon reach the bar and scanner; with several
        // instances, the last Awake to run supplies them.
        _bar = bar;
        _scaner = scaner;
    }

    void Start()
    {
        // Every instance resets the shared flags and the dropScene counters to the same values, so
        // the order in which instances start does not change the result.
        coin.SetActive(false);
        isDone = false;
        dropScene.count = 0;
        dropScene.isDropDone = false;
        initialPosition = transform.position;

        // Only the bandage instance publishes its start position, which bandge uses to snap the
        // tool home after each application.
        if (isBandge)
        {
            initialPositionS = initialPosition;
            transform.position = initialPosition;
        }

        initialSize = transform.localScale;
        detected = false;
        isCottonDone = false;
        isCreamDone = false;
        isBandageDone = false;
        _isCottonSelected = false;
        _isBandage = false;
        _isCreamTube = false;
    }

    void Update()
    {
        // isDone is static, so the first instance to update after CallWorkDon consumes it and the
        // reward is granted once. The completion call waits 1 second through Invoke.
        if (isDone)
        {
            isDone = false;
            coin.SetActive(true);
            Log.LogCount("Gmini", 6);
            Invoke("_callWorkDone", 1f);
            AppController.Totalscoins += 10;
        }
        if (dropScene.isDropDone && isBandageDone)
        {
            scaner.SetActive(true);
            bar.SetActive(false);
        }

        // The return tween adds 0.05 per frame, so it runs for about 20 frames after release and
        // restores the normal scale first.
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
                    // Cotton can always be picked up, cream needs cotton done, and bandage needs
                    // cream done.
                    if (iscotton || (  (isBandge && isCreamDone)||(isCream && isCottonDone)) )
                    {
                        Utility.SoundPollInitCall();
                        animTime = 0f;
                        offset = new Vector2(gameObject.transform.position.x - Utility.getPositionVector2().x, gameObject.transform.position.y - Utility.getPositionVector2().y);
                        detected = true;
                        transform.localScale = scale;
                        // Publishing which tool is held is what lets the spot scripts react and
                        // show their hints.
                        _isCottonSelected = iscotton;
                        _isBandage = isBandge;
                        gotoinitial = true;
                        _isCreamTube = isCream;
                        

                    }else
                    {
                        WrongTabHint.SetActive(true);
                        isHintShown = true;
                    }
            }

            if (detected)
            {
                gameObject.transform.position = new Vector3(Utility.getPositionVector2().x + offset.x, Utility.getPositionVector2().y + offset.y, transform.position.z);

                // On release all three selection flags are cleared, so no spot keeps treating the
                // tool as held.
                if ((Utility.getTouched_Phase2D(0) == TouchPhase.Ended || Utility.getTouched_Phase2D(0) == TouchPhase.Canceled) && detected)
                {
                    detected = false;
                    _isCottonSelected = false;
                    _isCreamTube = false;
                    _isBandage = false;
                    
                }
            }
        }

        // The hint stays up while the finger is down and is hidden once touch ends.
        if (!Utility.isTouched() && isHintShown)
        {
            WrongTabHint.SetActive(false);
        }
    }


    void _callWorkDone()
    {
        miniGameSpawner.miniGameDone(true);
    }


    /// <summary>
    /// Called by boneDraging after the fourth bone is placed; it swaps the scanner back to the bar
    /// and leaves the reward to the next Update.
    /// </summary>
    public static void CallWorkDon()
    {
        isDone = true;
        // The scanner step is over, so Update must not show the scanner again.
        isBandageDone = false;
        _scaner.SetActive(false);
        _bar.SetActive(true);
    }
}
