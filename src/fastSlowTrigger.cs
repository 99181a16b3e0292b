/*
 * When an object tagged Player enters this 2D trigger, starts a faster or slower mission on the
 * manager as isFaster says.
 */
using UnityEngine;

public class fastSlowTrigger : MonoBehaviour {

    public FastSlowManager manager;

    public bool isFaster;

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player")
        {
            manager.SetMission(isFaster);
        }
    }
}
