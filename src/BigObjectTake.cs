/*
 * Slides an object rightward by moveSpeed every physics tick once the manager activates it with a
 * kinematic body. On entering a trigger tagged end it becomes dynamic so physics takes over,
 * disables its collider and reports a miss to the manager while clearing the spawn hold.
 */
using UnityEngine;

public class BigObjectTake : MonoBehaviour {
	private bool isActivated;
	private Vector3 endPosition;
	private float moveSpeed;
	private BigOrSmallManager manager;

	void FixedUpdate () {
		// Disabling the collider at the end trigger is what stops this movement, even though
		// isActivated stays true.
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
