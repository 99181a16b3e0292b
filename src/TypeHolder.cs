/*
 * Holds an integer kind that the puzzle compares between a carried piece and a socket.
 */
using UnityEngine;

public class TypeHolder : MonoBehaviour {

	public int type;
}
