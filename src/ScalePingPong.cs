/*
 * Pulses an object's scale back and forth between its starting scale and LastPos while Active, and
 * eases it back to the starting scale at double speed when not Active.
 */
using UnityEngine;

public class ScalePingPong : MonoBehaviour {

    public Vector3 FirstPos;
    public Vector3 LastPos;
    public float Speed;
    public bool Active;
    private int LoopPoint = 1;

    // Use this for initialization
    void Start () {
        Speed = 1;
        FirstPos = transform.localScale;
        Active = true;
    }

    /// <summary>
    /// Snaps back to the scale captured in Start without changing LoopPoint.
    /// </summary>
    public void Reset()
    {
        transform.localScale = FirstPos;
    }

    // Update is called once per frame
    void Update () {
        if (Active)
        {
            if (LoopPoint == 1)
            {
                // Each frame covers a deltaTime*Speed share of the remaining distance, which slows
                // down near the target, so the direction switch uses a 0.3 margin on x and y only.
                transform.localScale = Vector3.Lerp(transform.localScale, LastPos, Time.deltaTime * Speed);
                if (Vector3.Distance(new Vector3(transform.localScale.x, transform.localScale.y, 0), new Vector3(LastPos.x, LastPos.y, 0)) < .3f)
                {
                    LoopPoint = 2;
                }
            }
            else
            {
                transform.localScale = Vector3.Lerp(transform.localScale, FirstPos, Time.deltaTime * Speed);
                if (Vector3.Distance(new Vector3(transform.localScale.x, transform.localScale.y, 0), new Vector3(FirstPos.x, FirstPos.y, 0)) < .3f)
                {
                    LoopPoint = 1;
                }
            }
        }
        else
        {
            transform.localScale = Vector3.Lerp(transform.localScale, FirstPos, Time.deltaTime * Speed * 2f); 
        }
    }
}
