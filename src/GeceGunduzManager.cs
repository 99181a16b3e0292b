/*
 * Runs a sorting game in which day and night items are carried onto a matching Night or Day zone
 * while a wheel turns. On a press, CheckInputs picks up an item. On release, it compares the
 * item's kind (isNight) with the tag of the zone under the pointer. FixedUpdate then either glides
 * the item from the pointer back to where it was picked up, or flies it into its slot while
 * enlarging it. The flags isHandFull, isLeft and isDropped share handItem, startPos, endPos and
 * lerpCounter, so a new pickup waits until the glide has finished. Eleven correct drops unlock the
 * next level and open scene 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class GeceGunduzManager : MonoBehaviour {

    public GameObject wheel;
    public float RotationSpeed;
    bool isHandFull;
    bool isLeft;
    bool isDropped;
    GameObject handItem;
    Vector3 startPos;
    Vector3 endPos;
    float lerpCounter;
    /// <summary>
    /// Set when a NightObject is picked up and cleared after every release, so it describes only
    /// the item in hand.
    /// </summary>
    public bool isNight;
    /// <summary>
    /// Counts correct drops; the level is won when it reaches 11.
    /// </summary>
    int objectCounter;
    public LayerMask layer;
    /// <summary>
    /// Slot targets indexed by item name in CheckInputs; needs at least 11 entries, indices 0 to
    /// 10.
    /// </summary>
    public Transform[] positions;
    public GameObject loadingScreen;
    public GoogleAnalyticsV3 googleAnalytics;

    /// <summary>
    /// The item's scale at drop time; the fly-in grows it to 1.471 times this value.
    /// </summary>
    Vector3 scaleBefore;

    void Start() {

        googleAnalytics = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
        googleAnalytics.LogScreen(Application.loadedLevelName);

        GetComponent<TutorialManager>().ShowTutorial(1);
    }

    void FixedUpdate()
    {
        wheel.transform.Rotate(Vector3.forward * Time.deltaTime * RotationSpeed);

        if (isHandFull)
        {
            // Runs before the glide code below in the same step, so during a glide the lerp
            // overwrites this pointer-following position.
            handItem.transform.position = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
        }

        if (isLeft)
        {
            lerpCounter += Time.deltaTime;
            if (handItem != null)
            {
                // startPos is the pointer position at release and endPos is the pickup position,
                // so the item drifts back home over about one second.
                handItem.transform.position = Vector3.Lerp(startPos, endPos, lerpCounter);
            }

            if (lerpCounter >= 1)
            {
                if (handItem != null)
                {
                    handItem.GetComponent<Collider2D>().enabled = true;
                }
                isLeft = false;
                handItem = null;
                isHandFull = false;
                lerpCounter = 0;
            }
        }
        else if(isDropped)
        {
            lerpCounter += Time.deltaTime;
            if (handItem != null)
            {
                handItem.transform.position = Vector3.Lerp(startPos, endPos, lerpCounter);
                handItem.transform.localScale = Vector3.Lerp(scaleBefore, scaleBefore*1.471f, lerpCounter);
            }

            if (lerpCounter >= 1)
            {
                handItem.GetComponent<SpriteRenderer>().sortingOrder = 1;
                isDropped = false;
                handItem = null;
                isHandFull = false;
                lerpCounter = 0;

                GetComponent<TutorialManager>().ShowTutorial(0);
            }

        }
    }

    private void Update()
    {
        CheckInputs();
    }

    void CheckInputs()
    {
        Vector2 worldPos = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
        // The layer mask limits which items can be picked up.
        RaycastHit2D hit = Physics2D.Raycast(worldPos, Vector2.zero, Mathf.Infinity, layer);

        if (isHandFull)
        {
            // While an item is held, the ray tests every layer, so the Night and Day zones are
            // found even if the mask excludes them; the held item's collider is off and does not
            // block the ray.
            hit = Physics2D.Raycast(worldPos, Vector2.zero, Mathf.Infinity);
        }

        if (Input.GetMouseButtonDown(0))
        {
            if (!isHandFull)
            {
                if (hit != null && hit.collider != null && (hit.collider.tag == "NightObject" || hit.collider.tag == "DayObject"))
                {
                    // The item's current position is kept as its way home after a wrong drop.
                    endPos = hit.collider.transform.position;
                    handItem = hit.collider.gameObject;
                    isHandFull = true;
                    handItem.GetComponent<Collider2D>().enabled = false;
                    if (hit.collider.tag == "NightObject")
                    {
                        isNight = true;
                    }

                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (isHandFull)
            {
                // A release while the last item still glides back or into its slot is ignored.
                if (!isLeft && !isDropped)
                {
                    // Both glides start from the pointer position at release.
                    startPos = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
                    if (hit != null && hit.collider != null)
                    {
                        if (hit.collider.tag == "Night")
                        {
                            if (isNight)
                            {
                                handItem.transform.SetParent(null);
                                scaleBefore = handItem.transform.localScale;

                                isDropped = true;
                                // Counted at release, before the fly-in finishes.
                                objectCounter++;
                            }
                            else
                            {
                                isLeft = true;
                            }
                        }
                        else if (hit.collider.tag == "Day")
                        {
                            if (!isNight)
                            {
                                handItem.transform.SetParent(null);
                                scaleBefore = handItem.transform.localScale;

                                isDropped = true;
                                objectCounter++;
                            }
                            else
                            {
                                isLeft = true;
                            }
                        }
                        else
                        {
                            isLeft = true;
                        }
                    }
                    else
                    {
                        isLeft = true;
                    }

                    // Checked right after the eleventh correct release, so the scene change starts
                    // while the last item is still flying in.
                    if(objectCounter == 11)
                    {


                        GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySound(10);
                        PlayerPrefs.SetInt("main", 1);
                        PlayerPrefs.SetInt("Level" + 5 + "Unlocked", 1);
                        loadingScreen.GetComponent<LoadingScreen>().OpenScene(1);
                    }
                    
                }

                // Replaces the home position with the slot for the item's name. A name not in this
                // list keeps the pickup position as the target.
                if (isDropped)
                {
                    switch (handItem.name)
                    {
                        case "owl":
                            endPos = positions[0].position;
                            break;
                        case "bird":
                            endPos = positions[1].position;
                            break;
                        case "sun":
                            endPos = positions[2].position;
                            break;
                        case "star":
                            endPos = positions[3].position;
                            break;
                        case "lightOff":
                            endPos = positions[4].position;
                            break;
                        case "lightOn":
                            endPos = positions[5].position;
                            break;
                        case "rooster":
                            endPos = positions[6].position;
                            break;
                        case "catSleep":
                            endPos = positions[7].position;
                            break;
                        case "cat":
                            endPos = positions[8].position;
                            break;
                        case "hilal":
                            endPos = positions[9].position;
                            break;
                        case "cloud":
                            endPos = positions[10].position;
                            break;
                    }
                }
                // Cleared on every release, including one ignored during a glide, so each pickup
                // sets it afresh.
                isNight = false;
            }
        }
    }

    public void BackToMaps()
    {
        // Plays sound 24, sets the main flag and opens scene 1, the same scene opened after a win.
        GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySound(24);
        PlayerPrefs.SetInt("main", 1);
        loadingScreen.GetComponent<LoadingScreen>().OpenScene(1);
    }
}
