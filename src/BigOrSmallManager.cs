/*
 * Runs a round that periodically launches one big and one small object, taken from the children of
 * two parent transforms, toward the end point. Spawning pauses while waitMove is true. The drag
 * handler sets it on pick-up and clears it on drop, and objects that reach the end trigger also
 * clear it. Misses and correct drops are counted here. A third miss reloads the current level, and
 * once the big objects run out, the next spawn attempt ends the round as a win a second later.
 */
using UnityEngine;

public class BigOrSmallManager : MonoBehaviour {
	public Transform BigObjectParent;
	public Transform SmallObjectParent;

	public Transform[] bigObjects;
	public Transform[] smallObjects;

	private int bigObjectsIndex;
	private int smallObjectsIndex;

	public Transform startPos;
	public Transform startPosSmall;
	public Transform endPos;

	private float speed;
	private float spawnTimer;
	private float spawnRate;

	public bool waitMove;
	private int numberCorrect;
	private int numberFalse;
	private bool smallEnd;
	private bool bigEnd;
	public GameObject loadingScreen;

	private bool shouldEnd;
	private float endTimer;
	private bool ended;
	public GoogleAnalyticsV3 googleAnalytics;

    // Use this for initialization
	void Awake () {
		// The arrays are sized from the child counts and filled in child order, so the hierarchy
		// order is the spawn order.
		bigObjects = new Transform[BigObjectParent.childCount];
		smallObjects = new Transform[SmallObjectParent.childCount];
		LoadArrays(bigObjects, BigObjectParent);
		LoadArrays(smallObjects, SmallObjectParent);

		// The moving objects add speed to x every physics tick without time scaling, so 0.05 gives
		// 2.5 units per second at Unity's default 0.02 s fixed step. spawnRate is in seconds.
		speed = 0.05f;
		spawnRate = 4;
	}

	void Start () {
		googleAnalytics = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
		googleAnalytics.LogScreen(Application.loadedLevelName);
        GameObject.Find("OtherSoundManager").GetComponent<OtherSounds>().PlaySound(1);
	}
	
	// Update is called once per frame
	void Update () {
		if(!ended) {
			if(shouldEnd) {
				endTimer += Time.deltaTime;
				if(endTimer >= 1) {
					ended = true;
					EndGame(true);
				}
			}
			else if(isTimeUp() && waitMove == false) {
				SpawnObject();
			}
		}


	}

	bool isTimeUp() {
		spawnTimer += Time.deltaTime;
		if(spawnTimer >= spawnRate) {
			spawnTimer = 0;
			return true;
		}
		return false;
	}

	void SpawnObject() {
		if(bigObjectsIndex >= bigObjects.Length) {
			bigEnd = true;
			smallEnd = true;
		}
		if(smallEnd && bigEnd) {
			shouldEnd = true;
		}
		else {
			// The integer Range excludes its max, so this is 0 or 1. With 0 the small object
			// starts 3 units left of its spot so the big one leads, and with 1 the big one is held
			// back instead.
			int random = Random.Range(0,2);  //Min 0 max 2
			if(random == 0) {
				Transform newBigObject = bigObjects[bigObjectsIndex];
				newBigObject.position = startPos.position;
				newBigObject.gameObject.GetComponent<BigObjectTake>().Activate(endPos.position, speed, this);
				bigObjectsIndex ++;
				
				Transform newSmallObject = smallObjects[smallObjectsIndex];
				newSmallObject.position = startPosSmall.position - Vector3.right * 3;
				newSmallObject.gameObject.GetComponent<SmallObjectTake>().Activate(endPos.position, speed, this);
				smallObjectsIndex ++;
			}
			else {
				Transform newBigObject = bigObjects[bigObjectsIndex];
				newBigObject.position = startPos.position - Vector3.right * 3;
				newBigObject.gameObject.GetComponent<BigObjectTake>().Activate(endPos.position, speed, this);
				bigObjectsIndex ++;
				
				Transform newSmallObject = smallObjects[smallObjectsIndex];
				newSmallObject.position = startPosSmall.position;
				newSmallObject.gameObject.GetComponent<SmallObjectTake>().Activate(endPos.position, speed, this);
				smallObjectsIndex ++;
			}
		}
	}


	void LoadArrays(Transform[] array, Transform Parent) {
		for(int i = 0; i < array.Length; i++) {
			array[i] = Parent.GetChild(i);
		}
	}

	public void IncrementCorrect() {
		numberCorrect ++;
	}

	public void IncrementFalse() {
		numberFalse ++;
		if(numberFalse > 2) {
			EndGame(false);
		}
	}

	void EndGame(bool success) {
		if(success) {
            GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySound(9);
			PlayerPrefs.SetInt("main",1);
			PlayerPrefs.SetInt("Level" + 1  + "Unlocked", 1);
			loadingScreen.GetComponent<LoadingScreen>().OpenScene(1);
		}
		else {
			loadingScreen.GetComponent<LoadingScreen>().OpenScene(Application.loadedLevel);
		}
	}

	public void BackToMaps() {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySound(24);
		PlayerPrefs.SetInt("main",1);
		loadingScreen.GetComponent<LoadingScreen>().OpenScene(1);
	}
}
