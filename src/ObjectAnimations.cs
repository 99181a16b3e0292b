/*
 * Plays one of several sprite effects each frame, chosen by public flags tested in a fixed order
 * so only the first set one runs: swing, fade, spin and shrink, spin, shrink, grow, shrink and
 * fade, grow and fade in, or spin, shrink and fade. Start and RestartAnim capture the alpha and
 * rotation the swing and fade branches work from. Several branches destroy the object at a limit,
 * while the last hides and disables it so RestartAnim can reuse it. Only swing and plain fade
 * scale by Time.deltaTime; the other branches change a fixed amount per frame.
 */
using UnityEngine;

public class ObjectAnimations : MonoBehaviour {

    public bool objectSwing;
    public bool forward;
    public float angle;
    /// <summary>
    /// Sign of the swing direction: -1 when the starting z angle is above 180 degrees, otherwise 1.
    /// </summary>
    public int constant;


    public bool changeAlpha;
    float alphaColor;
    public bool turn_smaller;
    public bool turn;
    public bool smaller;
    public bool bigger;
    public bool smaller_changeAlpha;
    public bool bigger_changeAlpha;
    public bool turn_smaller_changeAlpha;
    
    public float turnSmallerScalar = 0.02f;
    public float turnSpeedScalar = 5f;
    public float smallerSpeedScalar = 0.02f;
    public float smallerSize = 0.5f;
    public float biggerSpeedScalar = 0.02f;
    public float smallerChangeAlphaScalar = 0.02f;
    public float biggerChangeAlphaScalar = 0.02f;
    public float turnSmallerChangeAlphaScalar = 0.02f;

    public float delta = 1.5f;
    public float speed = 2.0f;

    Vector3 startPos;

    void Start () {
        forward = true;

        if(GetComponent<SpriteRenderer>() != null)
            alphaColor = GetComponent<SpriteRenderer>().color.a;

        // rotation.z is the quaternion's z component, not degrees; for a small angle it is about
        // sin(angle/2), so the swing's 0.025 margin is roughly 2.9 degrees.
        angle = transform.rotation.z;

        if (transform.localEulerAngles.z > 180)
            constant = -1;
        else
            constant = 1;
        startPos = transform.position;
	}

    /// <summary>
    /// Forces full alpha first so the recaptured alphaColor is 1, then clears
    /// turn_smaller_changeAlpha and recaptures the same values as Start.
    /// </summary>
    public void RestartAnim()
    {
        GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, 1);
        turn_smaller_changeAlpha = false;
        forward = true;

        if (GetComponent<SpriteRenderer>() != null)
            alphaColor = GetComponent<SpriteRenderer>().color.a;

        angle = transform.rotation.z;

        if (transform.localEulerAngles.z > 180)
            constant = -1;
        else
            constant = 1;

        startPos = transform.position;
    }
	
	// Update is called once per frame
	void Update () {

        if (objectSwing)
        {
            if (forward)
            {
                // Turns at 7.5 degrees per second times constant until the quaternion z passes
                // angle plus or minus 0.025, then reverses.
                if (transform.rotation.z <= angle + 0.025f)
                {
                    transform.Rotate(new Vector3(0, 0, constant * 7.5f * Time.deltaTime));
                }
                else
                    forward = false;
            }
            else
            {
                if (transform.rotation.z >= angle - 0.025f)
                    transform.Rotate(new Vector3(0, 0, constant * -7.5f * Time.deltaTime));
                else
                    forward = true;
            }
        }
        else if(changeAlpha)
        {
            // Alpha falls by 1 per second from the captured value and stops once it drops below 0.
            if (alphaColor >= 0)
            {
                alphaColor -= Time.deltaTime;
                GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, alphaColor);
            }
        }
        else if(turn_smaller)
        {
            // Spins 5 degrees per frame and shrinks by turnSmallerScalar; from scale 1 with 0.02
            // steps the x scale turns negative after about 51 frames and the object is destroyed.
            transform.Rotate(new Vector3(0, 0, 5));
            if (transform.localScale.x >= 0)
            {
                transform.localScale -= new Vector3(turnSmallerScalar, turnSmallerScalar, turnSmallerScalar);
            }
            else
            {
                Destroy(gameObject);
            }
        }
        else if(turn)
        {
            transform.Rotate(new Vector3(0, 0, turnSpeedScalar));
        }
        else if (smaller)
        {
            // Shrinks until x scale drops under smallerSize, 0.5 by default, then destroys; the
            // inner test matters only when smallerSize is negative.
            if (transform.localScale.x >= smallerSize)
            {
                if (transform.localScale.x >= 0)
                {
                    transform.localScale -= new Vector3(smallerSpeedScalar, smallerSpeedScalar, smallerSpeedScalar);
                }
                else
                    Destroy(gameObject);
            }
            else
                Destroy(gameObject);
        }
        else if(bigger)
        {
            // Snaps to exactly 1 when the next step would reach or pass it, so scale never
            // overshoots.
            if (transform.localScale.x + new Vector3(biggerSpeedScalar, biggerSpeedScalar, biggerSpeedScalar).x < 1)
            {
                transform.localScale += new Vector3(biggerSpeedScalar, biggerSpeedScalar, biggerSpeedScalar);
            }
            else
                transform.localScale = new Vector3(1, 1, 1);
            
        }
        else if(smaller_changeAlpha)
        {
            // One scalar lowers alpha and scale together; from 1 and 1 with 0.02 steps, scale
            // falls under 0.2 after about 40 frames and the object is destroyed.
            if (alphaColor >= 0)
            {
                if (transform.localScale.x >= 0.2f)
                {
                    alphaColor -= smallerChangeAlphaScalar;
                    GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, alphaColor);

                    transform.localScale -= new Vector3(smallerChangeAlphaScalar, smallerChangeAlphaScalar, smallerChangeAlphaScalar);
                }
                else
                    Destroy(gameObject);
            }
            else
                Destroy(gameObject);
            
        }
        else if(bigger_changeAlpha)
        {
            // Scale is snapped to 1, which still passes the <= 1 test, so alpha keeps rising until
            // it exceeds 1; nothing is destroyed here.
            if (alphaColor <= 1)
            {
                if (transform.localScale.x <= 1)
                {
                    alphaColor += biggerChangeAlphaScalar;
                    GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, alphaColor);

                    if (transform.localScale.x + new Vector3(biggerChangeAlphaScalar, biggerChangeAlphaScalar, biggerChangeAlphaScalar).x < 1)
                    {
                        transform.localScale += new Vector3(biggerChangeAlphaScalar, biggerChangeAlphaScalar, biggerChangeAlphaScalar);
                    }
                    else
                        transform.localScale = new Vector3(1, 1, 1);
                }
            }
           
        }
        else if(turn_smaller_changeAlpha)
        {
            transform.Rotate(new Vector3(0, 0, 5));
            if (transform.localScale.x >= 0 && alphaColor >= 0)
            {
                alphaColor -= turnSmallerChangeAlphaScalar;
                GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, alphaColor);

                transform.localScale -= new Vector3(turnSmallerChangeAlphaScalar, turnSmallerChangeAlphaScalar, turnSmallerChangeAlphaScalar);
            }
            else
            {
                // Instead of destroying, restores scale and alpha to 1, then hides the renderer
                // and disables this component, leaving the object ready for RestartAnim.
                gameObject.transform.localScale = new Vector3(1, 1, 1);
                turn_smaller_changeAlpha = false;
                GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, 1);
                gameObject.GetComponent<SpriteRenderer>().enabled = false;
                gameObject.GetComponent<ObjectAnimations>().enabled = false;
            }
        }
	}
}
