/*
 * On each enable, turns emission off on every particle system in this object and its children. One
 * frame later it turns emission back on and restarts each system together with its children.
 */
using UnityEngine;
using System.Collections;

public class CFX_ShurikenThreadFix : MonoBehaviour
{
    private ParticleSystem[] systems;

    void OnEnable()
    {
        systems = this.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem sys in systems)
        {
            sys.enableEmission = false;
        }
        StartCoroutine("WaitFrame");
    }

    IEnumerator WaitFrame ()
    {
        yield return null;
        foreach (ParticleSystem sys in systems)
        {
            sys.enableEmission = true;
            sys.Play(true);
        }
    }
}
