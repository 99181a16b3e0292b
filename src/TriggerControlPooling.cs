/*
 * On player entry places the next obstacle, first recycling a platform if this trigger is flagged
 * to.
 */
using UnityEngine;

public class TriggerControlPooling : MonoBehaviour {

	public TallOrShortManager manager;
	public bool shouldPoolPlatform;
	
	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.gameObject.tag == "Player"){

			if(shouldPoolPlatform){
				manager.PoolPlatform();
			}
			manager.PoolObstacle();
			Debug.Log("Called once");
		}
	}

}
