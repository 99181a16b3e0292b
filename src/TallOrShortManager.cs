/*
 * Runs an endless-runner level built from recycled objects: platforms and backgrounds are cycled
 * ahead of the player when pooling triggers fire, and each control trigger places the next short
 * or long obstacle 25 units in front of the player. The level is won, unlocking level 2 and
 * opening scene 1, after 15 scored passes or once both obstacle lists are used up. A hit sets
 * shouldntCount, which Update clears after one second, so no point is scored in that window.
 */
using UnityEngine;

public class TallOrShortManager : MonoBehaviour {
	
	public Transform platformsParent;
	Transform[] platformsPool;
	public Transform backgroundParent;
	Transform[] backgroundPool;

	int platformIndex;
	int backgroundIndex;
	Vector3 endPointPlatform;
	Vector3 endPointBG;

	public Transform shortObstaclesParent;
	public Transform longObstaclesParent;
	Transform[] shortObstaclesPool;
	Transform[] longObstaclesPool;

	int shortObstacleIndex;
	int longObstacleIndex;

	bool longEnded;
	bool shortEnded;
	public GameObject loadingScreen;

	public Transform player;


	Vector3 firstShortObstacle;
	Vector3 firstLongObstacle;
	
	bool firstShortStored;
	bool firstLongStored;

	bool gameEnded;

	public GoogleAnalyticsV3 googleAnalytics;

	int count;
	public UnityEngine.UI.Text counterTxt;
	public bool shouldntCount;
	float hitCounter;
	// Use this for initialization
	void Start () {

		googleAnalytics=GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
		googleAnalytics.LogScreen(Application.loadedLevelName);

		platformsPool = new Transform[platformsParent.childCount];
		backgroundPool = new Transform[backgroundParent.childCount];
		shortObstaclesPool = new Transform[shortObstaclesParent.childCount];
		longObstaclesPool = new Transform[longObstaclesParent.childCount];

		LoadPlatforms();
		LoadBG();
		LoadObstacles();
		// Chaining starts from the current piece's first child, which marks where the next piece
		// must be placed.
		endPointPlatform =platformsPool[platformIndex].GetChild(0).position;
		endPointBG = backgroundPool[backgroundIndex].GetChild(0).position;
		
		GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySound(17);
	}

    void Update()
    {
		if(shouldntCount)
		{
			hitCounter+= Time.deltaTime;
			if(hitCounter >=1)
			{
				hitCounter = 0;
				shouldntCount = false;
			}
		}
    }


	void LoadPlatforms()
	{
		for(int i =0; i <platformsPool.Length ; i++)
		{
			platformsPool[i] = platformsParent.GetChild(i);
		}
	}

	void LoadBG()
	{
		for(int i =0; i <backgroundPool.Length ; i++)
		{
			backgroundPool[i] = backgroundParent.GetChild(i);
		}
	}

	/// <summary>
	/// Moves the next platform in the ring to the saved end point and reads its first child as the
	/// new end point; with 3 platforms, index 2 wraps to 0.
	/// </summary>
	public void PoolPlatform()
	{
		platformIndex++;
		if(platformIndex >= platformsPool.Length)
		{
			platformIndex=0;
		}
		platformsPool[platformIndex].position = endPointPlatform;
		endPointPlatform = platformsPool[platformIndex].GetChild(0).position;
	}

	public void PoolBG()
	{
		backgroundIndex++;
		if(backgroundIndex >= backgroundPool.Length)
		{
			backgroundIndex=0;
		}
		backgroundPool[backgroundIndex].position = endPointBG;
		endPointBG = backgroundPool[backgroundIndex].GetChild(0).position;
	}

	public void LoadObstacles()
	{
		for(int i =0; i <shortObstaclesPool.Length ; i++)
		{
			shortObstaclesPool[i] = shortObstaclesParent.GetChild(i);
		}
		for(int i =0; i <longObstaclesPool.Length ; i++)
		{
			longObstaclesPool[i] = longObstaclesParent.GetChild(i);
		}
	}

	
	public void PoolObstacle()
	{
		// Range(0,2) gives 0 (short) or 1 (long); an exhausted choice switches to the other list
		// and marks its own list ended. For example, 1 with no long left becomes 0 and sets
		// longEnded, and if short is spent too the third check sets shortEnded.
		int randomObstacle = Random.Range(0,2);
		if(randomObstacle == 0 && shortObstacleIndex >= shortObstaclesPool.Length)
		{
			randomObstacle = 1;
			shortEnded =true;
		}
		if(randomObstacle ==1 && longObstacleIndex >= longObstaclesPool.Length)
		{
			randomObstacle = 0;
			longEnded = true;
		}
		if(randomObstacle == 0 && shortObstacleIndex >= shortObstaclesPool.Length)
		{
			shortEnded =true;
		}
		if(!gameEnded)
		{

			// Once both flags are set the level ends; gameEnded keeps later triggers from ending
			// it again.
			if(longEnded == true && shortEnded == true)
			{
				GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySound(20);	
				PlayerPrefs.SetInt("main",1);
				PlayerPrefs.SetInt("Level"+2+"Unlocked",1);
				gameEnded = true;
				loadingScreen.GetComponent<LoadingScreen>().OpenScene(1);
			}
			else
			if(randomObstacle == 0)
			{

				// Placed 25 units ahead of the player and one unit above the current platform end
				// point; each obstacle is used once and not recycled.
				shortObstaclesPool[shortObstacleIndex].position = new Vector3(player.position.x + 25, endPointPlatform.y+1,0);

				if(!firstShortStored)
				{
					firstShortObstacle= shortObstaclesPool[shortObstacleIndex].position;
					firstShortStored=true;
				}

				// The hint shows only while the first obstacle of this kind is less than 8 units
				// ahead when a trigger fires.
				if(firstShortObstacle.x -player.position.x <8)
				{
					GetComponent<TutorialManager>().ShowTutorial(0);
				}
				shortObstacleIndex++;
				
			}else
			{
				longObstaclesPool[longObstacleIndex].position = new Vector3(player.position.x + 25, endPointPlatform.y+1,0);

				if(!firstLongStored)
				{
					firstLongObstacle= longObstaclesPool[longObstacleIndex].position;
					firstLongStored=true;
				}
				if(firstLongObstacle.x -player.position.x <8)
				{
					GetComponent<TutorialManager>().ShowTutorial(1);
				}
				longObstacleIndex++;
			}
		}
	}

	//BackToMaps
	public void BackToMaps()
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySound(24);
		PlayerPrefs.SetInt("main",1);
		loadingScreen.GetComponent<LoadingScreen>().OpenScene(1);
	}
	
	/// <summary>
	/// Points count only outside the post-hit window; reaching 15 wins the level.
	/// </summary>
	public void IncrementCounter()
	{
		if(!shouldntCount){
			count ++;
			counterTxt.text = count+"";

			if(count >= 15)
			{
				GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySound(20);	
				PlayerPrefs.SetInt("main",1);
				PlayerPrefs.SetInt("Level"+2+"Unlocked",1);
				loadingScreen.GetComponent<LoadingScreen>().OpenScene(1);
			}
		}
	}
}
