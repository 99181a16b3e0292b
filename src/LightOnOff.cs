/*
 * Blinks the sprite renderer, toggling it once per second of accumulated physics time.
 */
using UnityEngine;

public class LightOnOff : MonoBehaviour {
    private float timer = 0;
    public bool onOff;
    
    private SpriteRenderer renderer;
	// Use this for initialization
    void Start()
    {
       renderer = transform.GetComponent<SpriteRenderer>();
    }

	void FixedUpdate () {
        // Time.deltaTime inside FixedUpdate returns the fixed step, so timer counts physics time.
        // When onOff is true the sprite is hidden.
        timer += Time.deltaTime;
        if (timer >= 1f)
        {
            timer = 0;
            onOff = !onOff ;
            if (onOff)
            {
                renderer.enabled = false;
            }
            if (!onOff)
            {
                renderer.enabled = true;
            }
        }
	}
}
