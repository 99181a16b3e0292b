/*
 * Calls the manager's PoolBG whenever a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class HotColdPooling : MonoBehaviour {

    public HotColdManager manager;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            manager.PoolBG();
        }
    }
}
