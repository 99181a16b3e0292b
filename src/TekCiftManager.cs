/*
 * Runs a drag-and-drop matching level in which shoes and gloves are placed into slots, picked up
 * with the mouse and dropped onto characters. SetItems fills one slot per call, tagging each
 * item's name with its kind and index. CheckInputs picks up a "Dress" item on press and, on
 * release over a "Player" whose expected shoe or glove number matches, shows that item on the
 * character; any other drop starts a return move. FixedUpdate moves the held item, runs that
 * return move, and after eight placements waits about a second before unlocking progress and
 * loading scene 1. isHandFull, isLeft and lerpCounter are shared by these three methods.
 */
using UnityEngine;

public class TekCiftManager : MonoBehaviour {

    //For Setting Items sorted
    int itemCounter;
    /// <summary>
    /// Slot roots filled in order by SetItems; each slot's child 0 holds shoe variants and child 1
    /// glove variants.
    /// </summary>
    public Transform[] positions;

    //for Keeping Hand
    bool isHandFull;
    GameObject handItem;
    /// <summary>
    /// Set from the held item's name prefix and reset to false after a drop on a character.
    /// </summary>
    bool isItemShoe;
    int itemNo;

    //To Make Lerp to the its position
    Vector3 startPos, endPos;

    //For Used In Lerping
    bool isLeft;
    /// <summary>
    /// Counts time for both the return move and the end delay, and is reset to 0 when each one
    /// finishes.
    /// </summary>
    float lerpCounter;

    //To Finish
    int objectCounter;
    public GameObject loadingScreen;
    bool shouldEnd;


    //for Analytics
    public GoogleAnalyticsV3 googleAnalytics;

    //For Just Start
    private void Start()
    {
        //Analytics
        googleAnalytics = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
        googleAnalytics.LogScreen(Application.loadedLevelName);

        transform.GetComponent<TutorialManager>().ShowTutorial(0);
    }


    /// <summary>
    /// Each call uses the next slot, so at most positions.Length calls fit. For example, a shoe
    /// call with itemIndex 3 shows child 3 of the slot's shoe group and names it "a3", which
    /// CheckInputs later splits into the kind and the number 3.
    /// </summary>
    public void SetItems(bool notGloveButShoe, int itemIndex)
    {
        if (notGloveButShoe)
        {
            GameObject item = positions[itemCounter].GetChild(0).GetChild(itemIndex).gameObject;
            item.SetActive(true);
            item.name = "a" + itemIndex;
        }
        else
        {
            GameObject item = positions[itemCounter].GetChild(1).GetChild(itemIndex).gameObject;
            item.SetActive(true);
            item.name = "e" + itemIndex;
        }
        itemCounter++;
    }

    private void Update() {
        CheckInputs();
    }

    //For Taking the Object
    private void FixedUpdate() {

        // While an item is held it follows the mouse every physics step; during a return move the
        // lerp below runs after this and overrides it.
        if (isHandFull) {
            handItem.transform.position = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x,
                                            Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
        }

        if (isLeft) {
            // deltaTime inside FixedUpdate is the fixed step, so with timeScale 1 the move lasts
            // about one second, and it pauses while a tutorial sets timeScale to 0.
            lerpCounter += Time.deltaTime;

            if (handItem != null) {
                handItem.transform.position = Vector3.Lerp(startPos, endPos, lerpCounter);
            }

            if (lerpCounter >= 1) {
                if (handItem != null) {
                    // Turns the collider back on, which was disabled at pickup so the item can be
                    // grabbed again.
                    handItem.GetComponent<Collider2D>().enabled = true;
                }
                isLeft = false;
                handItem = null;
                isHandFull = false;
                lerpCounter = 0;
            }
        }

        if (shouldEnd) {
            lerpCounter += Time.deltaTime;
            if (lerpCounter >= 1) {
                shouldEnd = false;
                lerpCounter = 0;


                //Unlock the next level....
                PlayerPrefs.SetInt("main", 1);
                // Concatenation gives the key "Level10Unlocked".
                PlayerPrefs.SetInt("Level" + 10 + "Unlocked", 1);

                loadingScreen.GetComponent<LoadingScreen>().OpenScene(1);
            }
        }
    }

    /// <summary>
    /// checkInput is taking the input from mouse click and trying to find the object using the position.
    /// </summary>
    private void CheckInputs() {
        Vector2 worldPos = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x,
                                            Camera.main.ScreenToWorldPoint(Input.mousePosition).y);

        // A zero direction and zero distance return only a collider under the cursor point.
        RaycastHit2D hit = Physics2D.Raycast(worldPos, Vector2.zero, 0);

        if (Input.GetMouseButtonDown(0)) {
            if (!isHandFull) {

                if (hit != null) {
                    if (hit.collider != null) {
                        if (hit.collider.tag == "Dress") {
                            endPos = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x,
                                Camera.main.ScreenToWorldPoint(Input.mousePosition).y);

                            handItem = hit.collider.gameObject;
                            isHandFull = true;
                            // With its own collider off, the raycast on release reaches whatever
                            // lies under the held item instead of the item itself.
                            handItem.GetComponent<Collider2D>().enabled = false;

                            if (handItem.name.Substring(0, 1) == "a") {
                                isItemShoe = true;
                            }
                            else {
                                isItemShoe = false;
                            }
                            // Everything after the first character must parse as an integer; for
                            // "e12" itemNo becomes 12.
                            itemNo = int.Parse(handItem.name.Substring(1));
                        }
                    }
                }
            }
        }
        else if (Input.GetMouseButtonUp(0)) {
            // Releases are ignored while a return move is still running.
            if (!isLeft) {

                if (isHandFull) {
                    startPos = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x,
                        Camera.main.ScreenToWorldPoint(Input.mousePosition).y);

                    if (hit != null) {
                        if (hit.collider != null) {
                            if (hit.collider.tag == "Player") {
                                if (isItemShoe) {
                                    if (hit.collider.gameObject.GetComponent<TekCiftCharacter>().GetShoe() == itemNo) {
                                        // Character child 2 holds shoe variants and child 3 glove
                                        // variants, picked by itemNo.
                                        hit.collider.gameObject.transform.GetChild(2).GetChild(itemNo).gameObject.SetActive(true);
                                        hit.collider.gameObject.GetComponent<TekCiftCharacter>().SetShoe();

                                        handItem.SetActive(false);
                                        handItem = null;
                                        isHandFull = false;
                                        objectCounter++;
                                        PlaceItemSound();
                                    }
                                    else {
                                        isLeft = true;
                                    }
                                }
                                else if(!isItemShoe) {
                                    if (hit.collider.gameObject.GetComponent<TekCiftCharacter>().GetGlove() == itemNo) {
                                        hit.collider.gameObject.transform.GetChild(3).GetChild(itemNo).gameObject.SetActive(true);
                                        hit.collider.gameObject.GetComponent<TekCiftCharacter>().SetGlove();

                                        handItem.SetActive(false);
                                        handItem = null;
                                        isHandFull = false;
                                        objectCounter++;
                                        PlaceItemSound();
                                    }
                                    else {
                                        isLeft = true;
                                    }
                                }
                                else {
                                    isLeft = true;
                                }
                                isItemShoe = false;
                            }
                            else
                                isLeft = true;
                        }
                        else {
                            isLeft = true;
                        }
                    }
                    else {
                        isLeft = true;
                    }
                    itemNo = -3;
                    // Checked after each release while the hand was full; eight successful
                    // placements start the end delay.
                    if (objectCounter >= 8) {
                        GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySound(10);
                        shouldEnd = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Change sound depending on how many items have been placed so far.
    /// </summary>
    private void PlaceItemSound() {
        // Runs after objectCounter is incremented, so the first placement plays sound 21, the
        // second 22, the third 23 and the fourth 13, then the cycle repeats.
        if (objectCounter % 4 == 0) {
            GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySound(13);
        }
        else if (objectCounter % 4 == 1) {
            GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySound(21);
        }
        else if (objectCounter % 4 == 2) {
            GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySound(22);
        }
        else if (objectCounter % 4 == 3) {
            GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySound(23);
        }
    }

    /// <summary>
    /// Play a sound and go back to map scene.
    /// </summary>
    public void BackToMaps() {
        // Sets the same "main" key as the level end but opens scene 1 without writing the unlock
        // key.
        GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySound(24);
        PlayerPrefs.SetInt("main", 1);
        loadingScreen.GetComponent<LoadingScreen>().OpenScene(1);
    }
}
