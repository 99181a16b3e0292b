/*
 * Shows tutorial 1 when a collider tagged SmallObject enters this trigger and tutorial 0 when one
 * tagged BigObject does.
 */
using UnityEngine;

public class TutorialTriggerCheckBS : MonoBehaviour {
	public TutorialManager manager;

	void OnTriggerEnter2D (Collider2D other) {
		if(other.tag == "SmallObject") {
			manager.ShowTutorial(1);
		}
		else if(other.tag == "BigObject") {
			manager.ShowTutorial(0);
		}
	}

}
