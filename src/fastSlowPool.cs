/*
 * Calls manager.PoolBG when an object tagged Player enters this 2D trigger.
 */
using UnityEngine;

public class fastSlowPool : MonoBehaviour {

    public FastSlowManager manager;

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            manager.PoolBG();
        }
    }
}
