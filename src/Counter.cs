/*
 * Adds one to the manager's counter each time a Player-tagged collider leaves this trigger.
 */
using UnityEngine;

public class Counter : MonoBehaviour {

	public TallOrShortManager manager;

	void OnTriggerExit2D(Collider2D other)
	{
		if(other.tag == "Player")
		{
			manager.IncrementCounter();
			
		}
	}
}
