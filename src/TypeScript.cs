/*
 * Tags tappable objects with a kind that HeavyOrLightGameController reads on tap.
 */
using UnityEngine;

public class TypeScript : MonoBehaviour {

    public int type; //0 => light, 1 => heavy

}
