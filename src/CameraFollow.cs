using UnityEngine;

public class CameraFollow : MonoBehaviour {

	public PlayerWalk playerScript;
	float speed;
	Rigidbody2D cameraBody;
	Transform mostLeft;
	// Use this for initialization
	void Start () {

		// Camera moves at the player's top speed, so it keeps pace only while the player runs at
		// maxSpeed.
		speed =playerScript.maxSpeed;
		cameraBody= transform.GetComponent<Rigidbody2D>();
		mostLeft = transform.GetChild(0);

	}
	
	// Update is called once per frame
	void LateUpdate () {
		// Moves by transform, not by its Rigidbody2D.
		transform.Translate(Vector3.right * speed * Time.deltaTime);
	}
}
