/*
 * Recycles the next background piece ahead whenever the player enters this trigger.
 */
using UnityEngine;

public class TriggerBGPooling : MonoBehaviour {
	
	public TallOrShortManager manager;

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.gameObject.tag == "Player"){
			manager.PoolBG();
		}
	}
}
