/*
 * Picks a random local rotation at Start, with each angle scaled by the matching component of
 * rotation, then moves the object along its local axis at speed units per second.
 */
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{
    public bool gravity = false;
	public Vector3 rotation = Vector3.forward;
	public Vector3 axis = Vector3.forward;
    public float speed = 30f;
    private Vector3 dir;

	// Use this for initialization
	void Start ()
    {
        dir = (new Vector3(Random.Range(0f, 360), Random.Range(0f, 360), Random.Range(0f, 360)));
		dir.Scale(rotation);
		this.transform.localEulerAngles = dir;
    }
	
	// Update is called once per frame
	void Update ()
    {
        this.transform.Translate(axis * speed * Time.deltaTime, Space.Self);
    }
}
