/*
 * Runs a sorting level: with no item in play, two seconds later SpawnObject takes the next item
 * from emptyObjects or fullObjects at random, slides it from startPos to endPos while fading and
 * growing it, and records in objectInHand which basket it belongs to. Once it arrives, Update
 * reads clicks and raycasts for a collider tagged EmptyBasket or FullBasket; a right pick sends
 * the item to that basket, fades it and raises the counter, a wrong one only plays a sound. When
 * both lists are used up, the level waits one second, saves unlock flags and loads scene 1.
 * FixedUpdate steps through animation phases chained by boolean flags.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class FullEmptyManager : MonoBehaviour {

    public List<GameObject> emptyObjects;
    public List<GameObject> fullObjects;
    int emptyIndex;
    int fullIndex;

    bool emptyDone;
    bool fullDone;

    float spawnTimer;
    float spawnRate;
    public GameObject objectToSpawn;
    GameObject objectToMove;
    bool objectComing;
    bool objectMoving;
    bool objectDissappearing;
    float objectTimer, objectTime;
    float objectMoveTimer;
    /// <summary>
    /// Stays 0 until the first spawn and keeps its last value after delivery.
    /// </summary>
    public int objectInHand; // 1 = empty, 2 = full
    public GameObject emptyBarrel, fullBarrel;
    public Transform emptyPos, fullPos;
    public Transform startPos, endPos;
    
    /// <summary>
    /// Set when the incoming slide finishes and cleared by a correct pick, so clicks are read only
    /// while an item waits at endPos.
    /// </summary>
    bool comingEnded;

    public GameObject loadingScreen;

    int objectCounter;
    public Text counterText;

    bool ended;

    public GoogleAnalyticsV3 googleAnalytics;

	void Start () {

        googleAnalytics = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
        googleAnalytics.LogScreen(Application.loadedLevelName);
        // Two seconds from a delivery to the next spawn, one second for each slide.
        spawnRate = 2;
        objectTime = 1;
        GameObject.Find("OtherSoundManager").GetComponent<OtherSounds>().PlaySound(1);
	}

    bool shouldEnd;
    float endTimer;
	
    void CheckInput()
    {
        if(objectInHand != 0 && Input.GetMouseButtonDown(0))
        {
            // A raycast with zero direction acts as a point test, returning the 2D collider under
            // the cursor in world space.
            Vector2 mouseVec = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
            RaycastHit2D hit = Physics2D.Raycast(mouseVec, Vector2.zero);

            if (hit != null && hit.collider != null)
            {
                if(hit.collider.gameObject.tag == "EmptyBasket")
                {
                    SelectEmpty();
                }
                else if(hit.collider.gameObject.tag == "FullBasket")
                {
                    SelectFull();
                }
            }
        }
    }

	// Update is called once per frame
	void Update () {

        if(comingEnded)
        {
            CheckInput();
        }
	
	}

    void FixedUpdate()
    {
        // The end delay has priority; once ended is set, no spawning or animation runs again.
        if (shouldEnd)
        {
            endTimer += Time.deltaTime;
            if (endTimer >= 1)
            {
                endTimer = 0;
                shouldEnd = false;
                PlayerPrefs.SetInt("main", 1);
                PlayerPrefs.SetInt("Level" + 7 + "Unlocked", 1);
                loadingScreen.GetComponent<LoadingScreen>().OpenScene(1);
            }
        }
        else if (!ended)
        {
            //** spawn objects
            if (objectToSpawn == null)
            {
                // objectToSpawn is null at start and after each correct pick, which is also when
                // spawnTimer is reset.
                if (IsTimeUp())
                {
                    SpawnObject();
                }
            }

            //** object coming animation
            if (objectComing)
            {
                objectTimer += Time.deltaTime;
                // objectTimer / objectTime goes from 0 to 1 over one second, and Lerp clamps t, so
                // a last step that overshoots still lands exactly on endPos.
                objectToSpawn.transform.position = Vector3.Lerp(startPos.position, endPos.position, objectTimer / objectTime);
                objectToSpawn.GetComponent<SpriteRenderer>().color = Color.Lerp(new Color(1, 1, 1, 0), Color.white, objectTimer / objectTime);
                objectToSpawn.transform.localScale = Vector3.Lerp(Vector3.one / 4, Vector3.one, objectTimer / objectTime);

                if (objectTimer >= objectTime)
                {
                    // Tutorial 0 goes with empty items and tutorial 1 with full ones, shown once
                    // the item arrives.
                    if (objectInHand == 1)
                    {
                        GetComponent<TutorialManager>().ShowTutorial(0);
                    }
                    else if (objectInHand == 2)
                    {
                        GetComponent<TutorialManager>().ShowTutorial(1);
                    }   
                    objectTimer = 0;
                    objectComing = false;
                    comingEnded = true;
                }
            }


            //** object going to the box
            if (objectMoving)
            {
                // The trip to the basket also lasts objectTime and always starts from endPos.
                objectMoveTimer += Time.deltaTime;
                if (objectInHand == 1)
                {
                    objectToMove.transform.position = Vector3.Lerp(endPos.position, emptyPos.position, objectMoveTimer / objectTime);
                }
                else if (objectInHand == 2)
                {
                    objectToMove.transform.position = Vector3.Lerp(endPos.position, fullPos.position, objectMoveTimer / objectTime);
                }

                if (objectMoveTimer >= objectTime)
                {
                    objectMoveTimer = 0;
                    objectMoving = false;
                    objectDissappearing = true;
                }
            }
            // The fade reuses objectMoveTimer, reset to 0 when the move ended, so alpha drops from
            // 1 to 0 over one second before the counter goes up.
            if (objectDissappearing)
            {
                objectMoveTimer += Time.deltaTime;
                objectToMove.GetComponent<SpriteRenderer>().color = Color.Lerp(Color.white, new Color(1, 1, 1, 0), objectMoveTimer);
                if (objectMoveTimer >= 1f)
                {
                    objectMoveTimer = 0;
                    objectDissappearing = false;

                    //** counter

                    objectCounter++;
                    counterText.text = objectCounter.ToString();
                }
            }
        }
       
    }

    /// <summary>
    /// Adds this step's time and reports whether two seconds have built up; only SelectEmpty and
    /// SelectFull reset the timer.
    /// </summary>
    bool IsTimeUp()
    {
        spawnTimer += Time.deltaTime;
        if(spawnTimer >= spawnRate)
        {
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// If the rolled list is used up the other is taken, e.g. a roll of 0 with every empty item
    /// spawned switches to full.
    /// </summary>
    void SpawnObject()
    {
        int destiny = UnityEngine.Random.Range(0, 2);

        if(destiny == 0)
        {
            if (emptyIndex >= emptyObjects.Count)
            {
                destiny = 1;
                emptyDone = true;
            }
        }
        else
        {
            if (fullIndex >= fullObjects.Count)
            {
                destiny = 0;
                fullDone = true;
            }
        }

        // Both lists are rechecked so the level ends only once both indexes have passed their
        // counts, whatever the roll was.
        if (emptyIndex >= emptyObjects.Count)
            emptyDone = true;
        if (fullIndex >= fullObjects.Count)
            fullDone = true;

        // Plays sound 9, stops further spawning through ended, and starts the one-second delay
        // through shouldEnd.
        if (fullDone && emptyDone)
        {
            GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySound(9);
            ended = true;
            shouldEnd = true;

        }
        else
        {
            if (destiny == 0)
            {
                objectToSpawn = emptyObjects[emptyIndex];
                emptyIndex++;
                objectInHand = 1;
            }
            else
            {
                objectToSpawn = fullObjects[fullIndex];
                fullIndex++;
                objectInHand = 2;
            }

            objectComing = true;
            // Items are scene objects taken in list order; only position is set here, while color
            // and scale come from the slide on the next step.
            objectToSpawn.transform.position = startPos.position;
        }
    }


    /// <summary>
    /// A correct pick hands the item to objectToMove, clears objectToSpawn so spawning can restart
    /// with spawnTimer at 0, and starts the move; a wrong pick plays sound 25 and leaves the item
    /// waiting.
    /// </summary>
    public void SelectEmpty()
    {
        if(objectInHand == 1)
        {
            objectToMove = objectToSpawn;
            spawnTimer = 0;
            objectToSpawn = null;
            objectMoving = true;
            comingEnded = false;
        }
        else
        {
            GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySound(25);
        }
    }

    /// <summary>
    /// Same as SelectEmpty, for items with objectInHand 2.
    /// </summary>
    public void SelectFull()
    {
        if(objectInHand == 2)
        {
            objectToMove = objectToSpawn;
            spawnTimer = 0;
            objectToSpawn = null;
            objectMoving = true;
            comingEnded = false;
        }
        else
        {
            GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySound(25);
        }
    }

    /// <summary>
    /// Sets "main" without any unlock key before returning to scene 1.
    /// </summary>
    public void BackToMaps()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySound(24);
        PlayerPrefs.SetInt("main", 1);
        loadingScreen.GetComponent<LoadingScreen>().OpenScene(1);
    }
}
