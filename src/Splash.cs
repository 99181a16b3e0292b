/*
 * Shows the splash animation, starts an analytics session and logs the screen, then plays the
 * attached sound three times while a separate coroutine loads scene 1 after 2.3 seconds.
 */
using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviour {

	// Use this for initialization
	public AudioClip Bubble;
	
	private bool SplashFlag;
	
	public GoogleAnalyticsV3 googleAnalytics;

	
	void Start()
	{
		googleAnalytics=GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
		googleAnalytics.StartSession();
		googleAnalytics.LogScreen(Application.loadedLevelName);

		

		GetComponent<Animator>().SetTrigger("Splash");
		
		StartCoroutine(SoundDelays());

		StartCoroutine(Delay());

	}

	/// <summary>
	/// Waits add up, so the three plays fall at about 0.1, 0.6 and 0.9 seconds.
	/// </summary>
	IEnumerator SoundDelays()
	{

		yield return new WaitForSeconds(0.1f);
		
		GetComponent<AudioSource>().Play();
		
		yield return new WaitForSeconds(0.5f);
		
		GetComponent<AudioSource>().Play();
		
		yield return new WaitForSeconds(0.3f); 
		
		GetComponent<AudioSource>().Play();
		
		
	}
	
	IEnumerator Delay()
	{
		yield return new WaitForSeconds (2.3f);
		Application.LoadLevel(1);
	}
}
