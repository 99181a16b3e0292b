using UnityEngine;

public class wheelScript : MonoBehaviour {
    public bool rotate;
	// Update is called once per frame
	void Update () {

        // Turns 10 degrees per frame, so the spin depends on frame rate. A negative z angle turns
        // clockwise.
        if (rotate)
            transform.Rotate(Vector3.forward * -10);
	
	
	}
}
