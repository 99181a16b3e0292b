/*
 * Plays sound clips through this object's single AudioSource when the flag from the saved "Sound"
 * preference (1 or unset means on) allows it. Each PlaySound stops the current clip first, so only
 * one sound plays at a time.
 */
using UnityEngine;


public class OtherSounds : MonoBehaviour {

	public AudioClip[] sounds;
	public bool isSoundActive;

	void Start()
	{
		if(PlayerPrefs.GetInt("Sound",1) == 1)
		{
			isSoundActive = true;
		}
		else 
		{
			isSoundActive = false;
		}
	}
	
	public void PlaySound(int soundId)
	{
		if(isSoundActive)
		{
			GetComponent<AudioSource>().Stop();
			GetComponent<AudioSource>().clip = sounds[soundId];
			GetComponent<AudioSource>().Play();
		}
	}

	
	public void ChangeSoundActive()
	{
		isSoundActive = !isSoundActive;
		if(!isSoundActive)
		{
			if(GetComponent<AudioSource>().isPlaying)
			{
				GetComponent<AudioSource>().Stop();
			}
		}
	}
	
	public void Stop()
	{
		GetComponent<AudioSource>().Stop();
	}
}
