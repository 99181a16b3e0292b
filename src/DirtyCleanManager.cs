/*
 * Runs a multi-stage mini-game. In phase 1 eight randomly placed items are sorted into a dirty
 * basket and a clean basket. Phase 2 loads the dirty ones, a softener and a detergent into a
 * machine. Phase 3 rubs the machine to start it, phase 4 is a timed wash, and phase 6 hangs the
 * washed items on a wire. CheckInputs, called from Update, picks up tagged objects and on release
 * either accepts a drop (dropped) or sends the item back (left). FixedUpdate plays the single
 * animation the flags select, with lerpCounter as the shared clock, and calls OnDropped each step
 * and OnDropFinished at the end of a drop. OnDropFinished and the FixedUpdate branches move phase
 * forward until the last hung item saves progress and opens scene 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Expects a TutorialManager on the same GameObject and scene objects named GAv3 and SoundManager,
/// all looked up at run time rather than assigned.
/// </summary>
public class DirtyCleanManager : MonoBehaviour {

    [Tooltip("Alınan obje biryere bırakalıcak mı yoksa gezdirilecek mi? Ör: trueysa bir deliğe obje bırak, false sa yemeği boya")]
    public bool dropOrDrag;

    [Tooltip("Geçerli bir sürüklemenin minimum uzunluğu")]
    public float moveThreshold;//parmak gezdirilirken bu uzunluktan fazla parmak bilgisi almaya başlar

    // Use this for initialization
    void Start () {
        // Both lookups are by name; if the object is absent, Find returns null and the
        // GetComponent call throws.
        googleAnalytics = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
        googleAnalytics.LogScreen(Application.loadedLevelName);
        
        // startPos and endPos begin at this object's own local position; every pickup and release
        // overwrites them before they are used for an item.
        startPos = transform.localPosition;
        endPos = startPos;
        startSize = transform.localScale;
        // Must exist before LoadItems, whose eight PlaceItem calls each take one slot, so all
        // eight are marked afterwards.
        positionsTaken = new bool[8];
        LoadItems();
        phase = 1;
        // Filled in phase 1 in the order dirty items are dropped; that order decides which item
        // comes out at each tap in phases 2 and 6.
        DirtyList = new List<GameObject>();
        // Overwritten in OnDropFinished before the softener return animation first reads it.
        softenerPosStart = softener1.transform.position;
        // Integer division replaces the inspector value: a 1080-pixel-wide screen gives 54 pixels,
        // one 1079 wide gives 53.
        moveThreshold = Screen.width / 20;
        GetComponent<TutorialManager>().ShowTutorial(0);

        SM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
    }

    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so each pair draws from a block of
    /// three sprites (0–2, 3–5, 6–8, 9–11), and sprites needs at least twelve entries. The two
    /// members of a pair draw independently and can get the same sprite. The counts of four and
    /// four set here are what OnDropFinished compares itemCounter against.
    /// </summary>
    void LoadItems()
    {
        numberOfCleanItems = 4;
        numberOfDirtyItems = 4;

        corapD.sprite = sprites[Random.Range(0, 3)];
        PlaceItem(corapD);
        corapT.sprite = sprites[Random.Range(0, 3)];
        PlaceItem(corapT);

        etekD.sprite = sprites[Random.Range(3, 6)];
        PlaceItem(etekD);
        etekT.sprite = sprites[Random.Range(3, 6)];
        PlaceItem(etekT);

        gomlekD.sprite = sprites[Random.Range(6, 9)];
        PlaceItem(gomlekD);
        gomlekT.sprite = sprites[Random.Range(6, 9)];
        PlaceItem(gomlekT);

        pantD.sprite = sprites[Random.Range(9, 12)];
        PlaceItem(pantD);
        pantT.sprite = sprites[Random.Range(9, 12)];
        PlaceItem(pantT);
    }
    /// <summary>
    /// Picks random slots until it finds a free one. The loop never ends if every slot in
    /// positionsTaken is already set, so calls must not outnumber its 8 slots or the children of
    /// positionsParent.
    /// </summary>
    void PlaceItem(SpriteRenderer rendererOfObject)
    {
        int index = -1;
        do
        {
            index = Random.Range(0, positionsTaken.Length);
        }
        while (positionsTaken[index]);
        positionsTaken[index] = true;
        // Each slot index maps to one child of positionsParent, and the item takes that child's
        // world position.
        rendererOfObject.transform.position = positionsParent.GetChild(index).position;
    }

    /// <summary>
    /// After the lid timer, the branches form one if/else chain, so at most one animation advances
    /// per step and they can all share lerpCounter; each resets it to 0 when it ends.
    /// Time.deltaTime read inside FixedUpdate returns the fixed step, so a counter reaching 1 means
    /// about one second.
    /// </summary>
    protected void FixedUpdate()
    {
        if (machineAnimationPlaying)
        {
            // Starts when OnDropFinished triggers the lid; one second later phase 3 (rubbing)
            // opens.
            machineAnimationTimer += Time.deltaTime;
            if (machineAnimationTimer >= 1)
            {
                machineAnimationPlaying = false;
                machineAnimationTimer = 0.0f;
                phase = 3;
                GetComponent<TutorialManager>().ShowTutorial(4);
            }
        }
        // While this runs it takes precedence over every later branch.
        if (softenerOff)
        {
            lerpCounter += Time.deltaTime;
            // Sends the bottle that was emptied from the softener slot back to where it was picked
            // up (softenerPosStart, set in OnDropFinished) over one second.
            returningSoftener.transform.position = Vector3.Lerp(softenerPos.transform.position, softenerPosStart, lerpCounter);
            if (lerpCounter >= 1)
            {
                lerpCounter = 0;
                softenerOff = false;
            }
        }
        else if (!isMachineEnded && phase == 4)
        {
            lerpCounter += Time.deltaTime;
            camasirGorsel.GetComponent<SpriteRenderer>().color = Color.Lerp(new Color(1, 1, 1, 0), Color.white, lerpCounter);
            camasirGorsel.transform.localEulerAngles = new Vector3(0, 0, lerpCounter * 55.384615f);

            if (lerpCounter >= 6.5)
            {
                // Switches off the machine, the slot and both bottles so nothing from loading can
                // be picked up or targeted again. It also parks every loaded item at (50, 50, 50)
                // until phase 6 takes them back one at a time.
                machineCollider.SetActive(false);
                softenerPos.SetActive(false);
                softener1.GetComponent<Collider2D>().enabled = false;
                softener2.GetComponent<Collider2D>().enabled = false;
                for (int i = 0; i < DirtyList.Count; i++)
                {
                    DirtyList[i].transform.position = Vector3.one * 50;
                }
                lerpCounter = 0;
                isMachineEnded = true;
                phase = 5;
                // The clean basket returns still transparent from the phase-1-to-2 crossfade and
                // fades in during phase 5.
                cleanBasket.SetActive(true);
            }
        }
        else if (phase == 5)
        {
            // Reverses the earlier crossfade. The first background, wire and clean basket fade in;
            // the second backgrounds, bottles, dirty basket and overlay fade out. The fades finish
            // after one second, but the phase waits three.
            lerpCounter += Time.deltaTime;

            firstBG.GetComponent<SpriteRenderer>().color = Color.Lerp(new Color(1, 1, 1, 0), Color.white, lerpCounter);
            secondBG.GetComponent<SpriteRenderer>().color = Color.Lerp(Color.white, new Color(1, 1, 1, 0), lerpCounter);
            secondBG2.GetComponent<SpriteRenderer>().color = Color.Lerp(Color.white, new Color(1, 1, 1, 0), lerpCounter);

            softener1.GetComponent<SpriteRenderer>().color = Color.Lerp(Color.white, new Color(1, 1, 1, 0), lerpCounter);
            softener2.GetComponent<SpriteRenderer>().color = Color.Lerp(Color.white, new Color(1, 1, 1, 0), lerpCounter);

            wire.GetComponent<SpriteRenderer>().color = Color.Lerp(new Color(1, 1, 1, 0), Color.white, lerpCounter);

            cleanBasket.GetComponent<SpriteRenderer>().color = Color.Lerp(new Color(1, 1, 1, 0), Color.white, lerpCounter);
            dirtyBasket.GetComponent<SpriteRenderer>().color = Color.Lerp(Color.white, new Color(1, 1, 1, 0), lerpCounter);
            dirtyBasket.transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.Lerp(Color.white, new Color(1, 1, 1, 0), lerpCounter);

            camasirGorsel.GetComponent<SpriteRenderer>().color = Color.Lerp(Color.white, new Color(1, 1, 1, 0), lerpCounter);

            if (lerpCounter >= 3)
            {
                // The wire collider is enabled only here, so drops onto it are first detected in
                // phase 6. dirtyListCounter restarts because phase 6 walks DirtyList again from
                // its first item.
                wire.GetComponent<Collider2D>().enabled = true;
                camasirGorsel.SetActive(false);
                dirtyBasket.SetActive(false);
                lerpCounter = 0;
                phase = 6;
                dirtyListCounter = 0;
                Debug.Log("hop");
                GetComponent<TutorialManager>().ShowTutorial(5);
            }
        }
        else if (passTo2)
        {
            lerpCounter += Time.deltaTime;

            firstBG.GetComponent<SpriteRenderer>().color = Color.Lerp(Color.white, new Color(1, 1, 1, 0), lerpCounter);
            secondBG.GetComponent<SpriteRenderer>().color = Color.Lerp(new Color(1, 1, 1, 0), Color.white, lerpCounter);
            secondBG2.GetComponent<SpriteRenderer>().color = Color.Lerp(new Color(1, 1, 1, 0), Color.white, lerpCounter);

            softener1.GetComponent<SpriteRenderer>().color = Color.Lerp(new Color(1, 1, 1, 0), Color.white, lerpCounter);
            softener2.GetComponent<SpriteRenderer>().color = Color.Lerp(new Color(1, 1, 1, 0), Color.white, lerpCounter);

            dirtyBasket.transform.position = Vector3.Lerp(dirtyBasket.transform.position, new Vector3(0, dirtyBasket.transform.position.y, dirtyBasket.transform.position.z), lerpCounter);
            cleanBasket.GetComponent<SpriteRenderer>().color = Color.Lerp(Color.white, new Color(1, 1, 1, 0), lerpCounter);

            if (lerpCounter >= 1)
            {
                lerpCounter = 0;
                // The loading targets become active only now, and the clean basket is centred and
                // hidden until the wash ends.
                machineCollider.SetActive(true);
                softenerPos.SetActive(true);
                softener1.GetComponent<Collider2D>().enabled = true;
                softener2.GetComponent<Collider2D>().enabled = true;
                cleanBasket.transform.position = new Vector3(0, cleanBasket.transform.position.y, cleanBasket.transform.position.z);
                cleanBasket.SetActive(false);
                passTo2 = false;
                phase = 2;
                GetComponent<TutorialManager>().ShowTutorial(3);
            }
        }
        else if (handItem != 0)
        {
            if(objectInHand != null)
            {
                objectInHand.transform.position = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
            }
        }
        else if(dropped)
        {
            lerpCounter += Time.deltaTime;
            OnDropped();
            if(lerpCounter >= 1)
            {
                lerpCounter = 0;
                dropped = false;
                OnDropFinished();
                objectInHand = null;
            }
        }
        else if (left)
        {
            lerpCounter += Time.deltaTime;
            objectInHand.transform.localPosition = Vector3.Lerp(endPos, startPos, lerpCounter);
            if (lerpCounter >= 1)
            {
                lerpCounter = 0;
                left = false;
                objectInHand.GetComponent<Collider2D>().enabled = true;
                objectInHand.transform.localPosition = startPos;
                objectInHand = null;
            }
        }
    }

    // Update is called once per frame
    void Update () {
        CheckInputs();
    }

    /// <summary>
    /// Handles the pointer states in order: a press picks up, a hold counts rubbing strokes (phase
    /// 3 only), and a release decides the item's fate. The raycast runs first every frame, so on
    /// release it reports what lies under the pointer.
    /// </summary>
    protected void CheckInputs()
    {
        //Takes the pixel co-ordinates where the touch happened and converts it to world co-ordinates using Camera.Pos and gets back the new position
        Vector2 mousePos = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
        //Shooting a Raycast on the new position to check if the touch happened on a gameobject or not. No distance for raycast so it only checks that position.
        RaycastHit2D hit = Physics2D.Raycast(mousePos, Vector2.zero, 0.00f);
        /* if touch is found */
        if (Input.GetMouseButtonDown(0))
        {
            if (handItem == 0 && left != true && !dropped)/*If are not holding and other objects is in his place or is not on his path*/
            {
                // fp and lp start together, so phase-3 stroke lengths are measured from this
                // press.
                fp = Input.mousePosition;
                lp = fp;
                if (hit.collider != null)
                {
                    
                    // Dirty and Clean tags are tested before the phase, so such items can be
                    // picked up in any phase while their collider is on.
                    if (hit.collider.tag == "Dirty")//Eğer dokunulan obje kirli ise
                    {
                        objectInHand = hit.collider.gameObject;//objeyi el'deki obje olarak al
                        // Turning the held collider off lets the raycast at release hit the target
                        // beneath the item instead of the item itself.
                        objectInHand.GetComponent<Collider2D>().enabled = false;
                        handItem = 1;
                        startPos = objectInHand.transform.localPosition;
                        startSize = objectInHand.transform.localScale;
                        
                    }
                    else if(hit.collider.tag == "Clean")//Eğer dokunulan obje temiz ise
                    {
                        objectInHand = hit.collider.gameObject;//objeyi el'deki obje olarak al
                        objectInHand.GetComponent<Collider2D>().enabled = false;
                        handItem = 2;
                        startPos = objectInHand.transform.localPosition;
                        startSize = objectInHand.transform.localScale;
                    }
                    else if(phase == 2)
                    {
                        if (hit.collider.tag == "Softener")//Eğer dokunulan obje softener ise
                        {
                            objectInHand = hit.collider.gameObject;//objeyi el'deki obje olarak al
                            objectInHand.GetComponent<Collider2D>().enabled = false;
                            handItem = 3;
                            startPos = objectInHand.transform.localPosition;
                            startSize = objectInHand.transform.localScale;
                        }
                        else if (hit.collider.tag == "Detergent")//Eğer dokunulan obje deterjan ise
                        {
                            objectInHand = hit.collider.gameObject;//objeyi el'deki obje olarak al
                            objectInHand.GetComponent<Collider2D>().enabled = false;
                            handItem = 4;
                            startPos = objectInHand.transform.localPosition;
                            startSize = objectInHand.transform.localScale;
                        }
                        else if (hit.collider.tag == "DirtyBasket" && dirtyListCounter < DirtyList.Count)//Eğer dokunulan obje kirli sepeti ise
                        {
                            {
                                objectInHand = DirtyList[dirtyListCounter];//Liste'deki bir sonraki kirlinin sırasına göre objeyi el'deki obje olarak al
                                // The tapped basket only gives out the next list item. With four
                                // items, taps yield DirtyList[0] to [3], and the counter moves on
                                // only when the machine accepts one. startPos records this world
                                // position as the return point.
                                objectInHand.transform.position = new Vector3(0, objectInHand.transform.position.y, 0);
                                startPos = objectInHand.transform.position;
                                objectInHand.transform.localScale = Vector3.one;
                                objectInHand.GetComponent<Collider2D>().enabled = false;
                                handItem = 5;
                                startSize = objectInHand.transform.localScale;
                            }
                        }
                    }
                    else if (phase == 6)//6. fazdaysa
                    {
                        if (hit.collider.tag == "CleanBasket" && dirtyListCounter < DirtyList.Count)//Eğer dokunulan temiz sepet ise
                        {
                            {
                                // The item was parked at (50, 50, 50) when the wash ended, so it
                                // is placed under the pointer at once, with its first child
                                // hidden.
                                objectInHand = DirtyList[dirtyListCounter];//Liste'deki bir sonraki kirlinin sırasına göre objeyi el'deki obje olarak al
                                objectInHand.transform.localScale = Vector3.one;
                                objectInHand.GetComponent<Collider2D>().enabled = false;
                                objectInHand.transform.GetChild(0).gameObject.SetActive(false);
                                handItem = 6;//Objenin ip olmadığını belirtmek için
                                objectInHand.transform.position = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
                                startPos = objectInHand.transform.position;
                                startSize = objectInHand.transform.localScale;
                            }
                        }
                    }
                }
                if (objectInHand != null)
                {
                    objectInHand.GetComponent<SpriteRenderer>().sortingOrder = 50;//Element offset fix
                }
            }
        }
        else if (Input.GetMouseButton(0))
        {
            // Each time the pointer, held over the machine, gets moveThreshold pixels from where
            // the last stroke began, one stroke counts, and the fifteenth starts the wash.
            // machineStartCounter is never reset.
            if(phase == 3)//Eğer 3. fazdaysa
            {
                if (hit.collider != null && hit.collider.tag == "Machine")//Eğer dokunulan yer makine ise
                {
                    lp = Input.mousePosition;
                    if (Mathf.Abs(Vector3.Distance(fp, lp)) >= moveThreshold)//Eğer parmak parmak mesafe hareket ettiyse
                    {
                        Debug.Log(machineStartCounter);
                        fp = Input.mousePosition;
                        lp = fp;
                        machineStartCounter++;
                        if (machineStartCounter >= 15)
                        {
                            SM.PlaySound(1);
                            phase = 4;
                        }
                    }
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // Releases with nothing held are ignored. After the branches below, endPos becomes the
            // release point that OnDropped and the return lerp start from, and handItem is
            // cleared.
            if (handItem != 0)
            {
                if (dropOrDrag)
                {
                    if (hit.collider != null)
                    {
                        // A dirty item is accepted only on the dirty basket and a clean one only
                        // on the clean basket; anything else returns. itemCounter rises at
                        // release, before the drop animation ends.
                        if (phase == 1)
                        {
                            if (handItem == 1)
                            {
                                if (hit.collider.tag == "DirtyBasket")
                                {
                                    endPoint = hit.collider.transform;
                                    dropped = true;
                                    // The first accepted drop turns the basket opaque and hides
                                    // its first child; later drops skip this.
                                    if (!dirtyBasketFilled)
                                    {
                                        dirtyBasket.GetComponent<SpriteRenderer>().color = Color.white;
                                        dirtyBasket.transform.GetChild(0).gameObject.SetActive(false);
                                        dirtyBasketFilled = true;
                                    }
                                    itemCounter++;
                                    // Adding here fixes the order used by phases 2 and 6.
                                    DirtyList.Add(objectInHand);
                                    CheckItems();
                                }
                                else
                                {
                                    left = true;
                                }
                            }
                            else if (handItem == 2)
                            {
                                if (hit.collider.tag == "CleanBasket")
                                {
                                    endPoint = hit.collider.transform;
                                    dropped = true;
                                    if (!cleanBasketFilled)
                                    {
                                        cleanBasket.GetComponent<SpriteRenderer>().color = Color.white;
                                        cleanBasket.transform.GetChild(0).gameObject.SetActive(false);
                                        cleanBasketFilled = true;
                                    }
                                    itemCounter++;
                                    CheckItems();
                                }
                                else
                                {
                                    left = true;
                                }
                            }
                        }
                        else if (phase == 2)
                        {
 
                            if (hit.collider.tag == "Machine")
                            {
                                // Softener released on the machine is sent back and not counted.
                                if (handItem != 3)
                                {
                                    endPoint = hit.collider.transform;
                                    dropped = true;
                                    // OnDropFinished closes the lid once every basket item is in and
                                    // this reaches DirtyList.Count + 1. Each drop the machine or the
                                    // softener slot takes adds one.
                                    objectCounterMachine++;
                                    // Basket items advance dirtyListCounter; when the last one
                                    // leaves, the basket goes transparent and its first child
                                    // shows again.
                                    if (handItem == 5)
                                    {
                                        dirtyListCounter++;
                                        if (dirtyListCounter >= DirtyList.Count)
                                        {
                                            dirtyBasket.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                                            dirtyBasket.transform.GetChild(0).gameObject.SetActive(true);
                                        }
                                    }
                                }
                                else
                                {
                                    left = true;
                                }

                            }
                            else if (hit.collider.tag == "SoftenerPos" && handItem == 3)
                            {
                                endPoint = hit.collider.transform;
                                objectCounterMachine++;
                                dropped = true;
                                softenerOn = true;
                            }
                            else
                            {
                                left = true;
                                if (handItem != 3 && handItem != 4)
                                {
                                    // A basket item dropped wrongly is hidden by zero scale while it
                                    // travels back. The bottles stay in view.
                                    objectInHand.transform.localScale = Vector3.zero;
                                }
                            }
                        }
                        else if (phase == 6)
                        {
                            // Each accepted hang takes the next cleanPositions slot, so that list
                            // needs at least as many entries as DirtyList.
                            if (hit.collider.tag == "Wire")
                            {
                                Debug.Log("Wire");
                                endPoint = cleanPositions[wirePosCounter];
                                // Lowers the slot's own transform by the item's second-child local
                                // y, so after the snap that child sits at the slot's former
                                // height. For example, slot y 2 and child y 0.5 put the item at
                                // 1.5, assuming unit scale and no rotation. The slot stays moved.
                                endPoint.position = new Vector3(endPoint.position.x, endPoint.position.y - objectInHand.transform.GetChild(1).localPosition.y, 0);
                                wirePosCounter++;
                                dropped = true;
                                SM.PlaySound(2);
                                dirtyListCounter++;
                                // The last hang plays sound 9, sets the PlayerPrefs keys "main"
                                // and "Level4Unlocked" to 1, and calls OpenScene(1) in the same
                                // frame as the release.
                                if (dirtyListCounter >= DirtyList.Count)
                                {
                                    SM.PlaySound(9);
                                    PlayerPrefs.SetInt("main", 1);
                                    PlayerPrefs.SetInt("Level" + 4 + "Unlocked", 1);
                                    loadingScreen.GetComponent<LoadingScreen>().OpenScene(1);
                                }
                            }
                        }
                        else
                        {
                            // Phases 3 to 5 accept no drop, so a held item returns.
                            left = true;
                        }
                    }
                    else
                    {
                        // Released over empty space: the zero-scale hiding used for a missed
                        // phase-2 drop also applies in phase 6, while bottles stay visible.
                        if (phase == 2 || phase == 6)
                        {
                            if (handItem != 3 && handItem != 4)
                            {
                                objectInHand.transform.localScale = Vector3.zero;
                            }
                        }
                        left = true;
                    }
                }
                else
                {
                    left = true;//Noktaya bırakmadı sadece dokundu ise
                }
                
                // Set after the branches above, which do not read it; OnDropped and the return
                // lerp read it from the next step on.
                endPos = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);

                handItem = 0;
            }
            
        }
    }

    void CheckItems() {
       
    }

    #region El'deki objenin yavaş yavaş yeni yerine girmesi
    public void OnDrag()
    {
    }


    /// <summary>
    /// Called on every FixedUpdate step of a drop, with lerpCounter running from 0 to 1.
    /// </summary>
    public void OnDropped()
    {
        if (!softenerOn)
        {
            // Heads one unit above a basket or the machine, where it shrinks away, and straight for
            // its slot on the line.
            objectInHand.transform.position = Vector3.Lerp(endPos, endPoint.transform.position + (phase != 6 ? Vector3.up : Vector3.zero), lerpCounter);
            if (phase != 6)
            {
                objectInHand.transform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, lerpCounter);
            }
        }
        else
        {
            // Tilts and returns: below t = 0.5 the angle runs from 0 toward 100 degrees (half of
            // 200). From t = 0.5, Lerp(200, 0, t) starts at 100 and falls to 0 at t = 1, so the
            // halves meet without a jump. Position stays at the release point until OnDropFinished
            // snaps it to the slot.
            if (lerpCounter < 0.5f)
            {
                objectInHand.transform.localEulerAngles = Vector3.Lerp(Vector3.zero, new Vector3(0, 0, 200f), lerpCounter);
            }
            else
            {
                objectInHand.transform.localEulerAngles = Vector3.Lerp(new Vector3(0, 0, 200f), Vector3.zero, lerpCounter);
            }
            
        }
    }

    /// <summary>
    /// Runs once when a drop animation ends and snaps the item onto its target. Phase 1 and phase 2
    /// move on only through the checks here.
    /// </summary>
    public void OnDropFinished()
    {
        objectInHand.transform.position = endPoint.transform.position;
        if (phase == 2)
        {
            GetComponent<TutorialManager>().ShowTutorial(2);
            // Hands the emptied softener to FixedUpdate's return branch, with startPos as the spot
            // it was picked up from.
            if(softenerOn)
            {
                softenerOn = false;
                returningSoftener = objectInHand;
                softenerPosStart = startPos;
                softenerOff = true;
            }
            // With four loaded items the lid needs objectCounterMachine of at least 5. That means
            // the four items plus one more accepted drop (the detergent on the machine or the
            // softener in its slot), with every basket item taken out.
            if (objectCounterMachine >= DirtyList.Count + 1 && dirtyListCounter >= DirtyList.Count)
            {
                kapak.SetTrigger("kapan");
                machineAnimationPlaying = true;
            }
        }
        if(phase == 1)
        {
            GetComponent<TutorialManager>().ShowTutorial(1);
            // Eight accepted drops (four of each kind) start the crossfade to phase 2.
            if (itemCounter >= numberOfCleanItems + numberOfDirtyItems)
            {
                passTo2 = true;
                lerpCounter = 0;
            }
        }
        // A hung item shows its third and fourth children and keeps its collider off, so it cannot
        // be picked up again.
        if (phase == 6)
        {
            objectInHand.transform.GetChild(2).gameObject.SetActive(true);
            objectInHand.transform.GetChild(3).gameObject.SetActive(true);
            objectInHand.GetComponent<Collider2D>().enabled = false;
        }
        objectInHand = null;
    }
    #endregion

    /// <summary>
    /// Looks SoundManager up again rather than using SM, and plays sound 24. It sets the same
    /// "main" flag as the phase-6 finish, but unlocks nothing, before opening scene 1.
    /// </summary>
    public void BackToMaps()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySound(24);

        PlayerPrefs.SetInt("main", 1);
        loadingScreen.GetComponent<LoadingScreen>().OpenScene(1);
    }

    #region Degişkenler
    [Header("Sahne objelerini tut")]

    [Tooltip("Arkaplanlar")]
    public GameObject firstBG;
    /// <summary>
    /// firstBG is visible during sorting and hanging, and secondBG and secondBG2 during loading and
    /// washing; the FixedUpdate crossfades swap them.
    /// </summary>
    public GameObject secondBG;
    public GameObject secondBG2;
    [Tooltip("Yumuşatıcı")]
    public GameObject softener1;
    public GameObject softener2;
    [Tooltip("Paketler için")]
    public GameObject machineCollider;
    public GameObject wire;
    [Tooltip("Sepetler için")]
    public GameObject cleanBasket;
    public GameObject dirtyBasket;

    /// <summary>
    /// Faded in and turned during phase 4, faded out in phase 5, then deactivated.
    /// </summary>
    public GameObject camasirGorsel;

    private int objectCounterMachine; //Hem paketlere hem de sipete yumuşatıcı bıraktığını algılar
    public Animator kapak;//kapak animator'ı
    /// <summary>
    /// Set when the wash ends and never cleared, so the phase-4 branch cannot run again.
    /// </summary>
    private bool isMachineEnded;//Makine döngüsü bitirildi mi

    /*Temizlik Fazı için değişkenler*/
    private Vector3 fp;   //İlk parmak pozisyonu
    private Vector3 lp;   //Son parmak pozisyonu
    /// <summary>
    /// The one item being carried, dropped or returned. The press guard blocks a second pickup
    /// until its animation clears it.
    /// </summary>
    protected GameObject objectInHand;

    public bool left;//Objenin lera(Yani yanlış bir yere giritilmesi gerektiği bizimfonksiyonumuz ile algılanmasi) halinin kontorlü için
    public bool dropped;//Obje bırakıldı mı kontrolü

    protected float lerpCounter;
    protected Vector3 startPos;
    protected Vector3 endPos;
    protected Vector3 startSize;
    /// <summary>
    /// Drop target: the basket or machine transform hit at release, the softener slot, or a
    /// cleanPositions slot in phase 6.
    /// </summary>
    private Transform endPoint;
    private bool passTo2;//2ci moda geçtin mi
    public List<GameObject> DirtyList;//Kirli olanların listesi = tüm kirliler
    /// <summary>
    /// Index of the next DirtyList item. It counts items loaded in phase 2, restarts when phase 6
    /// begins, then counts hung items.
    /// </summary>
    public int dirtyListCounter;//Diamik Sayı Counteri

    //Image Sayıları
    private int numberOfCleanItems;
    private int numberOfDirtyItems;
    private int itemCounter;
    public int handItem;//Şu an elde item olup olmadığını kontrolü item = 0 hiçbirşey item = 1 kirli item = 2 temiz item = 3 softener('paketleyici') item = 4 detergen(deterjan) item = 5 kirli item(sepetten alınan) item = 6 kirli item(basketten alınan) -> dirty item to clean basket
    /// <summary>
    /// Values used run from 1 to 6: sorting, loading, rubbing, washing, crossfade back, hanging.
    /// </summary>
    public int phase;//1 = itemCounter<numberOfCleanItems'a kadar change basedir. 2 = Paketleme ilgilidir, hem sepetten kirliyi alıp hem de deterjan hem de paketleyici'ye değirildir. 3 = minigame

    public List<Transform> cleanPositions;//Kablonun son hali için iplerin yeri
    /// <summary>
    /// Index into cleanPositions, advanced once per accepted hang.
    /// </summary>
    private int wirePosCounter;//Kaçıncı iple ilgileniliyor

    public GameObject loadingScreen;//Loading screen

    /*SoundManager*/
    private SoundManager SM;

    #region Sprites
    public Sprite[] sprites;
    public SpriteRenderer pantD;
    public SpriteRenderer etekD;
    public SpriteRenderer corapD;
    public SpriteRenderer gomlekD;
    public SpriteRenderer pantT;
    public SpriteRenderer etekT;
    public SpriteRenderer corapT;
    public SpriteRenderer gomlekT;
    #endregion

    private bool dirtyBasketFilled;//Kirli sepet bir kere dolma animasyonu için
    private bool cleanBasketFilled;//Temiz sepet bir kere dolma animasyonu için

    /// <summary>
    /// Drop target tagged SoftenerPos, and the start point of the softener's return lerp.
    /// </summary>
    public GameObject softenerPos;
    private bool softenerOn;
    /// <summary>
    /// True for the one second the emptied softener travels back.
    /// </summary>
    private bool softenerOff;
    private Vector3 softenerPosStart;
    private GameObject returningSoftener;

    /// <summary>
    /// Rubbing strokes counted in phase 3; fifteen start the wash.
    /// </summary>
    int machineStartCounter;

    bool machineAnimationPlaying;
    /// <summary>
    /// Seconds since the lid trigger; the rubbing stage opens at 1.
    /// </summary>
    float machineAnimationTimer;

    public Transform positionsParent;
    /// <summary>
    /// Eight slots created in Start, one per child of positionsParent that PlaceItem may choose.
    /// </summary>
    bool[] positionsTaken;

    /// <summary>
    /// Replaced in Start by the component found on the GAv3 object.
    /// </summary>
    public GoogleAnalyticsV3 googleAnalytics;
    #endregion
}
