/*
 * Forwards the player's contacts to HotColdManager. Touching Ground re-enables jumping, entering
 * an Obstacle trigger costs heat, and entering a Micro trigger restores heat and hides that
 * trigger.
 */
using UnityEngine;

public class PlayerHotCold : MonoBehaviour {

    public HotColdManager manager;

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if(coll.gameObject.tag =="Ground")
        {
            manager.PlayerHitGround();
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Obstacle")
        {
            manager.PlayerHit();
        }

        if(other.tag == "Micro")
        {
            manager.PlayerTook();
            other.gameObject.SetActive(false);
        }
    }
}
