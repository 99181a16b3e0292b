/*
 * Links drag events to the round manager. Picking up holds spawning and draws the held sprite on
 * top, and dropping releases the hold. OnFirstDropped triggers Open on DroppedObject and counts a
 * correct answer.
 */
using UnityEngine;

public class DragDropBigOrSmall : DragDropManager {

	public BigOrSmallManager manager;

	public override void OnTake(){
		manager.waitMove = true;
		objectInHand.GetComponent<SpriteRenderer>().sortingOrder = 99;
	}
	
	public override void OnDropFinished()
	{

	}
	
	public override void OnDropped()
	{
		objectInHand.transform.localScale = Vector3.Lerp(startSize, Vector3.zero, lerpCounter * 2);
		
		manager.waitMove = false;
		
	}
	
	public override void OnDrag()
	{

	}

	public override void OnFirstDropped()
	{
		DroppedObject.GetComponent<Animator>().SetTrigger("Open");
		manager.IncrementCorrect();
	}
}
