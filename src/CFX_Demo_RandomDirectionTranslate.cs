/*
 * Moves the object each frame along a direction picked once at Start, optionally adding gravity as
 * an extra displacement each frame.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour
{
    public bool gravity = false;
    public float speed = 30f;

    public Vector3 baseDir = Vector3.zero;
    public Vector3 axis = Vector3.forward;

    private Vector3 dir;

	// Use this for initialization
	void Start ()
    {
        // The random vector is normalized, masked per component by axis, then offset by baseDir
        // without renormalizing.
        dir = (new Vector3(Random.Range(0f, 360), Random.Range(0f, 360), Random.Range(0f, 360))).normalized;
        dir.Scale(axis);
        dir += baseDir;
    }
	
	// Update is called once per frame
	void Update ()
    {
        this.transform.Translate(dir * speed * Time.deltaTime);

        if (gravity)
            this.transform.Translate(Physics.gravity * Time.deltaTime);
    }
}
