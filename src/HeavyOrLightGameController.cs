/*
 * Runs a side-scrolling level in which the player moves right on its own. Objects from a light
 * list and a heavy list are placed one at a time at a spawn point, and tapping a nearby light
 * object collects it. Update counts frames to space out spawns, handles taps and moves the player
 * according to the left and right button flags; FixedUpdate only ends the one-second pause that
 * follows a pickup. PoolBG, called by a trigger, recycles background tiles by placing the next one
 * at the end of the last. The level ends once both lists are spent.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class HeavyOrLightGameController : MonoBehaviour {

    public bool isPlaying;
    public float speed;
    public int spawnTimer;
    public int spawnThresholdMin;
    public int spawnThresholdMax;
    /// <summary>
    /// Counted in Update calls, so the real time between spawns depends on the frame rate.
    /// </summary>
    public int spawnThreshold;
    public GameObject spawnPoint;
    public List<GameObject> lightObjects;
    public List<GameObject> heavyObjects;
    /// <summary>
    /// Index of the next unused entry in each list; entries are placed once each, in list order.
    /// </summary>
    int lightIndex;
    int heavyIndex;
    public int numberOfObjectsPickedUp;
    public int numberOfLightObjects;

    public bool left;
    public bool right;

    Rigidbody2D playerBody;
    public GameObject leftButton;
    public GameObject rightButton;

    public Transform backgroundParent;
    Transform[] backgroundPool;
    int backgroundIndex;
    Vector3 endPointBG;
    public GameObject loadingScreen;

    int bgCounter;
    bool lightEnded;
    bool heavyEnded;

    /// <summary>
    /// Position of the first light spawn, used to show the tutorial once the player comes near it.
    /// </summary>
    Vector3 firstLightObstacle;
    Vector3 firstHeavyObstacle;
    bool firstLightStored;
    bool firstHeavyStored;

    SoundManager sm;
    bool shouldWait;
    float waitTimer;

    bool gameEnded;
    public Text countText;

    public GoogleAnalyticsV3 googleAnalytics;

    // Use this for initialization
    void Start () {

        googleAnalytics = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
        googleAnalytics.LogScreen(Application.loadedLevelName);

        backgroundPool = new Transform[backgroundParent.childCount];
        // The player starts moving right without any button pressed.
        right = true;
        playerBody = GetComponent<Rigidbody2D>();
        isPlaying = true;
        sm = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        LoadBG();
        // The first tile's child 0 marks where the next tile is placed.
        endPointBG = backgroundPool[backgroundIndex].GetChild(0).position;
    }

    private void FixedUpdate()
    {
        if(shouldWait)
        {
            waitTimer += Time.deltaTime;
            // Uses strictly more than one second, so the pause runs from the tap until the first
            // step after that.
            if(waitTimer > 1f)
            {
                waitTimer = 0;
                shouldWait = false;
                GetComponent<Animator>().enabled = true;
            }
        }
    }

    void LoadBG()
    {
        for (int i = 0; i < backgroundPool.Length; i++)
        {
            backgroundPool[i] = backgroundParent.GetChild(i);
        }
    }

    void CheckTouch()
    {
        if(Input.GetMouseButtonDown(0))
        {
            Vector2 worldPos = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
            RaycastHit2D hit = Physics2D.Raycast(worldPos, Vector2.zero, Mathf.Infinity);
            if(hit != null && hit.collider != null)
            {
                if(hit.transform.gameObject.GetComponent<TypeScript>())
                {
                    // Only objects less than 5 units ahead of the player, or behind it, react to a
                    // tap.
                    if(hit.transform.position.x-transform.position.x < 5)
                    {
                        int type = hit.transform.gameObject.GetComponent<TypeScript>().type;
                        if (type == 1)
                        {
                            sm.PlaySound(12);
                        }
                        else if (type == 0)
                        {
                            sm.PlaySound(11);
                            // The pause stops both the rightward motion and the animator until
                            // FixedUpdate ends the wait.
                            shouldWait = true;
                            GetComponent<Animator>().enabled = false;
                            numberOfObjectsPickedUp++;

                            countText.text = numberOfObjectsPickedUp.ToString();

                            // Heavy objects stay active; only light ones are removed and counted.
                            hit.transform.gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
    }

    private void Update()
    {
        if(isPlaying && !gameEnded)
        {
            CheckTouch();
            spawnTimer++;

            if (spawnTimer >= spawnThreshold)
            {
                int side = Random.Range(0, 2); //0 light, 1 heavy
                if (side ==0 && lightIndex >= lightObjects.Count)
                {
                    side = 1;
                    Debug.Log("lightend");
                    lightEnded = true;
                }
                // Checked after the light swap, so a roll switched to heavy is tested again here. The
                // switch back to light also finds the light list spent, if it is.
                if(side == 1 && heavyIndex >= heavyObjects.Count)
                {
                    side = 0;
                    Debug.Log("heavyend");
                    heavyEnded = true;
                    lightEnded = lightIndex >= lightObjects.Count;
                }

                // Example: with both lists spent, a roll of 0 sets lightEnded and switches to
                // heavy, then sets heavyEnded and rechecks the light list, so both flags hold and
                // the game ends without a spawn.
                if (lightEnded && heavyEnded)
                {
                    sm.PlaySound(13);
                    PlayerPrefs.SetInt("main", 1);
                    PlayerPrefs.SetInt("Level" + 3 + "Unlocked", 1);
                    Debug.Log("gameEnd");
                    gameEnded = true;
                    // gameEnded stops Update from doing any further work in this level.
                    loadingScreen.GetComponent<LoadingScreen>().OpenScene(1);
                    //game ended!
                }
                else
                {
                    GameObject selected = null;
                    if (side == 0)
                    {
                        selected = lightObjects[lightIndex];
                        if(!firstLightStored)
                        {
                            firstLightObstacle = spawnPoint.transform.position;
                            firstLightStored = true;
                        }
                        lightIndex++;
                    }
                    else
                    {
                        selected = heavyObjects[heavyIndex];
                        if (!firstHeavyStored)
                        {
                            firstHeavyObstacle = spawnPoint.transform.position;
                            firstHeavyStored = true;
                        }
                        heavyIndex++;
                    }

                    // Objects are moved rather than created, so each list entry must already exist
                    // in the scene.
                    selected.transform.position = spawnPoint.transform.position;
                    spawnTimer = 0;
                }
                
            }

            if(left)
            {
                transform.Translate(-Vector2.right * speed * Time.deltaTime);
            }
            else if(right && !shouldWait)
            {
                transform.Translate(Vector2.right * speed * Time.deltaTime);
            }

            if(firstLightStored)
            {
                // ShowTutorial is called on every frame for which this condition holds.
                if(firstLightObstacle.x - playerBody.transform.position.x < 5)
                {
                    GetComponent<TutorialManager>().ShowTutorial(0);
                }
            }
        }
    }

    public void LeftButtonDown()
    {
        left = true;
    }

    public void LeftButtonUp()
    {
        left = false;
    }

    public void RightButtonDown()
    {
        right = true;
    }

    public void RightButtonUp()
    {
        right = false;
    }

    /// <summary>
    /// Advances through the tiles as a ring: with three tiles the index runs 0, 1, 2, 0.
    /// Odd-numbered moves mirror the tile horizontally and take its end marker from child 1;
    /// even-numbered moves keep it upright and use child 0, so mirrored and plain tiles alternate.
    /// </summary>
    public void PoolBG()
    {
        backgroundIndex++;

        if(backgroundIndex >= backgroundPool.Length)
        {
            backgroundIndex = 0;
        }

        backgroundPool[backgroundIndex].position = endPointBG;
        bgCounter++;

        if (bgCounter % 2 == 1)
        {
            backgroundPool[backgroundIndex].localScale = new Vector3(-1, 1, 1);
            endPointBG = backgroundPool[backgroundIndex].GetChild(1).position;
        }
        else
        {
            backgroundPool[backgroundIndex].localScale = new Vector3(1, 1, 1);
            endPointBG = backgroundPool[backgroundIndex].GetChild(0).position;
        }
    }

    /// <summary>
    /// Returns to scene 1 with sound 24 and the main flag set, without unlocking anything.
    /// </summary>
    public void BackToMaps()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySound(24);
        PlayerPrefs.SetInt("main", 1);
        loadingScreen.GetComponent<LoadingScreen>().OpenScene(1);
    }
}
