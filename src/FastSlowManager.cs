/*
 * Runs a driving level where the player vehicle moves right each physics step by speedCurrent,
 * while Gas and Brake, called from outside, raise or lower that speed inside a clamp of 0 to 0.2
 * shown on a rotating needle. Trigger scripts call SetMission to record the current speed and open
 * a three-second window, after which FixedUpdate checks whether speed rose or fell enough and
 * raises correctCounter. Other triggers call PoolBG, which moves the next background piece to the
 * end of the chain. Start must run before these callbacks, since it fills the pool and finds the
 * sound managers.
 */
using UnityEngine;
using UnityEngine.UI;

public class FastSlowManager : MonoBehaviour {

	[Header("GameObject Reference")]
	public GameObject playerGO ;
    public Text kmText;
    public GameObject kmIndicator;
    float speedCurrent;
    float changeRate;
    float slowRate;
    bool speedIncrease;
    bool speedDecrease;
    float increaseRatio;
    float decreaseRatio;
    public Text missionInfo;
    float lastSpeed;
    bool shouldGetFaster, shouldGetSlower;
    float timer;
    public Transform backgroundParent;
    Transform[] backgroundPool;
    int backgroundIndex;
    Vector3 endPointBG;
    public GameObject loadingScreen;
    OtherSounds OS;
    SoundManager SM;
    int correctCounter;

    bool car;

    public GoogleAnalyticsV3 googleAnalytics;
    public Text counterTxt;

	// Use this for initialization
	void Start () {

        googleAnalytics = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
        googleAnalytics.LogScreen(Application.loadedLevelName);

        // A coin flip picks car or moped; the choice also decides which child later gets wheel or
        // animator control and whether OS.PlaySound(0) runs.
        car = Random.Range(0,2) == 0 ? true : false;

        //** Pick the car/moped for player
        if(car)
            playerGO.transform.GetChild(0).gameObject.SetActive(true);
        else
            playerGO.transform.GetChild(1).gameObject.SetActive(true);

        // endPointBG starts at the first child of piece 0, and that child marks where the next
        // pooled piece is placed.
        backgroundPool = new Transform[backgroundParent.childCount];
        speedCurrent = 0;
        // Holding gas adds 0.002 per physics step, braking subtracts 0.004, and coasting subtracts
        // a quarter of the gas rate, 0.0005.
        increaseRatio = 0.002f;
        decreaseRatio = 0.004f;
        LoadBG();
        endPointBG = backgroundPool[backgroundIndex].GetChild(0).position;

        SM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        OS = GameObject.Find("OtherSoundManager").GetComponent<OtherSounds>();

        if(car)
            OS.PlaySound(0);
	}

    void LoadBG()
    {
        for(int i =0; i < backgroundPool.Length; i++)
        {
            backgroundPool[i] = backgroundParent.GetChild(i);
        }
    }
	
	void FixedUpdate () {
        //child0 = car , child1 = moped
        playerGO.transform.position = new Vector2(playerGO.transform.position.x + speedCurrent, playerGO.transform.position.y);
        // Needle angle is 30 degrees at rest, minus 1200 per unit of speed, so the 0.2 cap gives
        // 30 - 240 = -210 degrees.
        kmIndicator.transform.localEulerAngles = new Vector3(0,0, 30 - speedCurrent * 1200);

        // Brake only counts while gas is released, because gas is tested first.
        if (speedIncrease)
        {
            speedCurrent += increaseRatio;
        }
        else if (speedDecrease)
        {
            speedCurrent -= decreaseRatio;
        }
        else
        {
            speedCurrent -= increaseRatio / 4;
        }

        // The move above uses the speed clamped in the previous step, so the vehicle never travels
        // faster than 0.2 or backwards.
        if (speedCurrent <= 0)
        {
            // At zero the car's two wheel children stop spinning or the moped animator gets
            // "stop"; while moving below the cap the else branch re-sends rotate = true or "cycle"
            // every step.
            if (car)
            {
                playerGO.transform.GetChild(0).GetChild(0).GetComponent<wheelScript>().rotate = false;
                playerGO.transform.GetChild(0).GetChild(1).GetComponent<wheelScript>().rotate = false;
            }
            else
                playerGO.transform.GetChild(1).GetComponent<Animator>().SetTrigger("stop");

            speedCurrent = 0;
        }
        else if (speedCurrent > 0.2f)
            speedCurrent = 0.2f;
        else
        {
            if (car)
            {
                playerGO.transform.GetChild(0).GetChild(0).GetComponent<wheelScript>().rotate = true;
                playerGO.transform.GetChild(0).GetChild(1).GetComponent<wheelScript>().rotate = true;
            }
            else
                playerGO.transform.GetChild(1).GetComponent<Animator>().SetTrigger("cycle");
        }


        // Only one mission is judged at a time; a slower mission is checked only when no faster
        // one is pending.
        if(shouldGetFaster)
        {
            timer += Time.deltaTime;
            if(timer >= 3f)
            {
                timer = 0;
                shouldGetFaster = false;
                // Speeds are compared scaled by 1000, so success needs a rise of at least 0.01:
                // lastSpeed 0.05 requires speedCurrent of 0.06 or more when the three seconds end.
                if(lastSpeed * 1000 <= speedCurrent * 1000 - 10)
                {
                    correctCounter++;
                    counterTxt.text = correctCounter.ToString();
                    SM.PlaySound(27);
                    
                    // Winning needs 11 successes, since the test is strictly greater than 10.
                    if(correctCounter > 10)
                    {
                        WinLevel();
                    }
                    
                }
                else
                {
                    SM.PlaySound(26);
                }
            }
        }
        else if(shouldGetSlower)
        {
            timer += Time.deltaTime;
            if(timer >= 3f)
            {
                timer = 0;
                shouldGetSlower = false;
                // Mirror rule: speed must fall by at least 0.01, for example from 0.10 to 0.09 or
                // lower.
                if(lastSpeed * 1000 >= speedCurrent * 1000 + 10)
                {
                    correctCounter++;
                    counterTxt.text = correctCounter.ToString();
                    SM.PlaySound(27);
                    if(correctCounter > 10)
                    {
                        WinLevel();
                    }
                }
                else
                {
                    SM.PlaySound(26);
                }
            }
        }
	}

    public void Gas(bool upOrDown)
    {
        if(upOrDown)
        {
            speedIncrease = true;
        }
        else
        {
            speedIncrease = false;
        }
    }

    public void Brake(bool upOrDown)
    {
        if(upOrDown)
        {
            speedDecrease = true;
        }
        else
        {
            speedDecrease = false;
        }
    }

    /// <summary>
    /// lastSpeed is overwritten on each call, while timer keeps running, so a trigger inside an
    /// open window changes the comparison base but not the deadline.
    /// </summary>
    public void SetMission(bool isFaster)
    {
        if(isFaster)
        {
            SM.PlaySound(6);
            GetComponent<TutorialManager>().ShowTutorial(1);
            shouldGetFaster = true;
        }
        else
        {
            SM.PlaySound(7);
            GetComponent<TutorialManager>().ShowTutorial(0);
            shouldGetSlower = true;
        }
        lastSpeed = speedCurrent;
    }

    /// <summary>
    /// The index advances cyclically, e.g. with three pieces 0, 1, 2, 0; the chosen piece jumps to
    /// endPointBG, and the new endpoint is read only after the move because the child travels with
    /// its parent.
    /// </summary>
    public void PoolBG()
    {
        backgroundIndex ++;
        if(backgroundIndex >= backgroundPool.Length)
        {
            backgroundIndex = 0;
        }
        backgroundPool[backgroundIndex].position = endPointBG;
        endPointBG = backgroundPool[backgroundIndex].GetChild(0).position;
    }

    /// <summary>
    /// Stores "main" = 1 and "Level6Unlocked" = 1 in PlayerPrefs, then loads scene 1 through the
    /// loading screen.
    /// </summary>
    public void WinLevel()
    {
        PlayerPrefs.SetInt("main", 1);
        PlayerPrefs.SetInt("Level" + 6 + "Unlocked", 1);
        SM.PlaySound(8);
        loadingScreen.GetComponent<LoadingScreen>().OpenScene(1);
    }

    /// <summary>
    /// Looks the sound manager up again instead of using SM, and sets "main" without any unlock
    /// key.
    /// </summary>
    public void BackToMaps()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySound(24);
        PlayerPrefs.SetInt("main", 1);
        loadingScreen.GetComponent<LoadingScreen>().OpenScene(1);
    }
}
