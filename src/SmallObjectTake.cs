/*
 * Works the same way as BigObjectTake but for the small objects. Once activated, it slides right
 * by moveSpeed each physics tick. On touching a trigger tagged end, it switches to a dynamic body
 * and disables its collider, which also stops the movement. It then reports a miss to the manager
 * and releases the spawn hold.
 */
using UnityEngine;

public class SmallObjectTake : MonoBehaviour {
	private bool isActivated;
	private Vector3 endPosition;
	private float moveSpeed;
	private BigOrSmallManager manager;

	void FixedUpdate () {
		if(isActivated && gameObject.GetComponent<Collider2D>().enabled) {
			transform.position = new Vector3(transform.position.x + moveSpeed, transform.position.y, transform.position.z);
		}
		
	}
	
	public void Activate(Vector3 endPos, float speed, BigOrSmallManager mngr) {
        transform.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
		gameObject.GetComponent<Collider2D>().enabled = true;
		moveSpeed = speed;
        endPosition = endPos;
		isActivated = true;
		manager = mngr;
	}
	
	public void PauseMove() {
		isActivated = false;
	}
	
	public void ContinuteMove() {
		isActivated = true;
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "end") {
			transform.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
			gameObject.GetComponent<Collider2D>().enabled = false;
			manager.IncrementFalse();
			manager.waitMove = false;
		}
	}
}
