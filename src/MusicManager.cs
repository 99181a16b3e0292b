/*
 * Plays background music from a clip list on this object's AudioSource, gated by an on/off flag.
 * Start reads the saved "Music" preference (1 or unset means on) and starts clip 0.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {

	public AudioClip[] musics;
	public bool isMusicActive;
	void Start()
	{

		if(PlayerPrefs.GetInt("Music",1) == 1)
		{
			
			isMusicActive = true;
			PlaySound(0);
		}
		else 
		{
			isMusicActive = false;
			if(GetComponent<AudioSource>().isPlaying)
			{
				GetComponent<AudioSource>().Stop();
				
			}
		}
	}

	/// <summary>
	/// Does nothing while music is off; otherwise it stops the source and restarts it with the
	/// chosen clip.
	/// </summary>
	public void PlaySound(int soundId)
	{
		if(isMusicActive)
		{
			GetComponent<AudioSource>().Stop();
			GetComponent<AudioSource>().clip = musics[soundId];
			GetComponent<AudioSource>().Play();
		}
	}

	/// <summary>
	/// Toggles at runtime; turning music back on restarts clip 0 from the beginning.
	/// </summary>
	public void ChangeMusicActive()
	{
		Debug.Log("wTF1");
		isMusicActive = !isMusicActive;
		if(!isMusicActive)
		{
			Debug.Log("wTF2");
			
			
			
			if(GetComponent<AudioSource>().isPlaying)
			{
				GetComponent<AudioSource>().Stop();
				
				Debug.Log("wTF3");
				
				
			}
		}else
		{
			PlaySound(0);
		}
	}
	
}
