using UnityEngine;

/// <summary>
/// Gives this component a single shared instance through Singleton.
/// </summary>
public class SoundAndMusic : Singleton<SoundAndMusic> {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
