/*
 * Plays effect clips by index through this object's AudioSource, reached by other scripts through
 * the "SoundManager" object name; the saved "Sound" preference, on by default, decides whether
 * anything plays.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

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
	
	/// <summary>
	/// Stops any playing clip first, so a new effect cuts off the previous one.
	/// </summary>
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

}
