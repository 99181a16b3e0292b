/*
 * Lets the player press on an object with one tag, carry it under the pointer, and then either
 * drop it onto an object with a second tag or rub it across such objects. Virtual hooks let
 * subclasses act at each stage. Update reads the mouse in CheckInputs and sets the flags
 * isHoldingAnything, dropped and left. FixedUpdate then acts on whichever flag is set: it makes
 * the object follow the pointer, runs the drop phase for one second of accumulated time, or glides
 * the object back to where it was picked up. Only one phase runs at a time, and objectInHand stays
 * set until the drop or the glide finishes.
 */
using UnityEngine;

public class DragDropManager : MonoBehaviour {

    [Tooltip("Ele alınacak ve sürüklenecek objenin tagi")]
    public string ObjectToTakeTag;
    [Tooltip("Eldeki objenin üzerine bırakılacağı veya üzerinde gezdirileceği objenin tagi")]
    public string TargetObjectTag;
    [Tooltip("Alınan obje biryere bırakalıcak mı yoksa gezdirilecek mi? Ör: trueysa bir deliğe obje bırak, false sa yemeği boya")]
    public bool dropOrDrag;
    [Tooltip("Geçerli bir sürüklemenin minimum uzunluğu")]
    public float moveThreshold;
     
    public bool isHoldingAnything;
    /// <summary>
    /// fp is the pointer position at pickup or at the last OnDrag, and lp is the current pointer
    /// position.
    /// </summary>
    Vector3 fp, lp;
    protected GameObject objectInHand;
    public bool left;
    public bool dropped;

    /// <summary>
    /// Accumulates deltaTime during the drop and return phases. Both phases end when it reaches 1,
    /// so each lasts about one second.
    /// </summary>
    protected float lerpCounter;
    protected Vector3 startPos;
    protected Vector3 endPos;
    protected Vector3 startSize;

    protected GameObject DroppedObject;

    // Use this for initialization
    void Start () {
        startPos = transform.localPosition;
        endPos = startPos;
        startSize = transform.localScale;
    }

    protected void FixedUpdate()
    {
        if (isHoldingAnything)
        {
            objectInHand.transform.position = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
        }
        else if (dropped)
        {
            lerpCounter += Time.deltaTime;
            // The base class does not move the object here; a subclass's OnDropped can use
            // lerpCounter to animate it.
            OnDropped();

            if (lerpCounter >= 1)
            {
                lerpCounter = 0;
                dropped = false;
                // The collider that was disabled at pickup is restored before OnDropFinished runs,
                // so the hook sees a clickable object while objectInHand is still set.
                objectInHand.GetComponent<Collider2D>().enabled = true;
                OnDropFinished();
                 objectInHand = null;
            }
        }
        else if (left)
        {
            lerpCounter += Time.deltaTime;
            // Moves the object from the release position endPos back to the pickup position
            // startPos. With steps of 0.02 it is halfway after 25 steps and home after 50.
            objectInHand.transform.localPosition = Vector3.Lerp(endPos, startPos, lerpCounter);

            if (lerpCounter >= 1)
            {
                lerpCounter = 0;
                left = false;
                objectInHand.GetComponent<Collider2D>().enabled = true;
                // Snaps exactly to startPos, because lerpCounter can overshoot 1 on the final
                // step.
                objectInHand.transform.localPosition = startPos;
                objectInHand = null;
            }
        }
    }

    private void Update()
    {
        CheckInputs();
    }

    protected void CheckInputs()
    {
        Vector2 worldPos = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
        // A ray with zero direction and infinite length returns the collider lying under the point
        // itself.
        RaycastHit2D hit = Physics2D.Raycast(worldPos, Vector2.zero, Mathf.Infinity);

        if (Input.GetMouseButtonDown(0))
        {
            // A new pickup waits while an object is held, dropping or gliding home, because they
            // share objectInHand, startPos and lerpCounter.
            if (!isHoldingAnything && !dropped && !left)
            {
                fp = Input.mousePosition;
                lp = fp;
                if (hit != null && hit.collider != null)
                {
                    if (hit.collider.tag == ObjectToTakeTag)
                    {
                        objectInHand = hit.collider.gameObject;
                        // Disabling the held object's collider lets the raycast above find the
                        // target beneath the carried object.
                        objectInHand.GetComponent<Collider2D>().enabled = false;
                        isHoldingAnything = true;
                        startPos = objectInHand.transform.localPosition;
                        startSize = objectInHand.transform.localScale;
                        OnTake(); //Alındığında yapılacaklar...
                    }
                }
            }
        }
        else if (Input.GetMouseButton(0))
        {
            if (!dropOrDrag)
            {
                if (isHoldingAnything)
                {
                    if (hit != null && hit.collider != null)
                    {
                        if (hit.collider.tag == TargetObjectTag)
                        {
                            lp = Input.mousePosition;
                            // Example: with a threshold of 20, moving 25 pixels from fp fires
                            // OnDrag and resets fp, so the next call needs another 20 pixels.
                            if (Mathf.Abs(Vector3.Distance(fp, lp)) >= moveThreshold)
                            {
                                fp = Input.mousePosition;
                                lp = fp;
                                OnDrag();
                            }
                        }
                    }
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (isHoldingAnything)
            {
                if (dropOrDrag)
                {
                    if (hit != null && hit.collider != null)
                    {
                        if (hit.collider.tag == TargetObjectTag)
                        {
                            dropped = true;
                            DroppedObject = hit.collider.gameObject;
                            OnFirstDropped();

                        }
                        else
                        {
                            left = true;
                        }
                    }
                    else
                    {
                        left = true;
                    }
                }
                else
                {
                    left = true;
                }
                // Recorded here so the return glide starts from where the object was let go.
                endPos = objectInHand.transform.localPosition;
                isHoldingAnything = false;

            }
        }
    }

    public virtual void OnFirstDropped()
    {
    }

    public virtual void OnTake()
    {
        //Alındığında yapılacaklar
    }

    public virtual void OnDrag()
    {
        //Sürüklenirken yapılacaklar
    }

    public virtual void OnDropped()
    {
        //Bırakıldığında yapılacaklar
    }

    public virtual void OnDropFinished()
    {
        //Bırakıldıktan sonra yapılacaklar
    }

}
