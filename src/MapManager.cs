/*
 * Runs a level-select scene with a start screen and a map. On the start screen a play button
 * slides in; tapping it triggers a camera move into a map that can be scrolled and pinch-zoomed.
 * Tapping an unlocked level marker on the map drives a car along waypoints to that level, then
 * loads the level's scene. The `state` field tracks the phases: 0 while the button slides in, 1
 * while waiting for a tap, 2 while it slides out, 3 on the map. The LoadDone and LoadLevel flags
 * run the two transitions, and Update reads input only while neither is set. Unlocks, the car's
 * level and the audio settings are kept in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapManager : MonoBehaviour
{
	//Panels
	public GameObject mainPanel;
    public GameObject mapsPanel;
    public GameObject mask2;
    public GameObject loadingPanel;

    /// <summary>
    /// True once the map is shown; it picks which camera CheckInputs raycasts through and enables
    /// drag scrolling and pinch zoom.
    /// </summary>
    private bool isMap=false;

    //For first/main state
    private int state;
    public GameObject playButton;
    public GameObject settingButton;
    public GameObject araba;
    /// <summary>
    /// The play button's start position; the end position below mirrors it across x = 0, so a start
    /// x of 8 ends at x = -8.
    /// </summary>
    private Vector3 playPosInit;
    private Vector3 playPosEnd;
    
    //Setting Panel==================================================
    public GameObject settingsPanel;
    
    public GameObject[] maps;
    public GameObject mainCam,secondCam;
    public GameObject Car;
    private int lastLevel;
    public bool LoadDone;
    public bool LoadLevel;
    /// <summary>
    /// currentLevel is the level whose waypoints the car is on, stepped one level at a time during
    /// a drive; nextLevel is the tapped target, and the drive ends when the two match.
    /// </summary>
    private int currentLevel,nextLevel;
	/// <summary>
	/// Each entry needs at least three children used as waypoints 0 to 2; a drive runs 0 to 2
	/// inside a level, then to waypoint 0 of the next.
	/// </summary>
	public Transform[] levels;
	private GameObject currentLevelObj,nextLevelObj;
	/// <summary>
	/// Which waypoint child (0 to 2) of levels[currentLevel] the car is currently leaving.
	/// </summary>
	private int levelIndex;
	/// <summary>
	/// Shared timer for the play-button slide, the camera move and the car drive; each resets it to
	/// 0 when it finishes so the next animation starts from zero.
	/// </summary>
	private float lerpCounter;

	public MusicManager MM;
	public SoundManager SM;
	public OtherSounds OS;
	public Sprite barSelected, barNotSelected;
	public Image musicBar,soundBar;	
	private bool musicOn,soundOn;
	private Vector3 fp;
    private Vector3 lp;
    /// <summary>
    /// Drag distance in pixels beyond which a release no longer counts as a tap; integer division,
    /// so a 1080 px wide screen gives 54.
    /// </summary>
    private float moveThreshold;
    private bool moveFlag=false;
    public Canvas mainCanvas;

    public float orthoZoomSpeed = 0.00001f; 

    public GameObject backButton;

    /// <summary>
    /// Camera position when the press began; drag offsets are applied to these, not to the current
    /// position.
    /// </summary>
    private float lastX,lastY;

    public bool isTesting,resetTest;
    private Vector3 vectorToLerpMap;

    public GoogleAnalyticsV3 googleAnalytics;

	
    void Awake () {
        // Clearing all prefs comes first, so the level 0 unlock written next survives a reset.
        if(resetTest)
        {
            ResetTest();
        }
        PlayerPrefs.SetInt("Level" + 0 + "Unlocked", 1);
        if(isTesting)
        {
           UnlockAllLevels();
        }
       
    }
    void UnlockAllLevels()
    {
         // Covers level numbers 1 to 14; level 0 is unlocked in Awake regardless.
         for (int i = 1; i < 15; i++)
        {
            PlayerPrefs.SetInt("Level" + i + "Unlocked", 1);
        }
    }

    void ResetTest()
    {
        PlayerPrefs.DeleteAll();
    }

    void Start()
    {
        // Start needs scene objects named "GAv3", "SoundManager", "MusicManager" and
        // "OtherSoundManager"; Find fails if any is absent.
        googleAnalytics = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
        googleAnalytics.LogScreen(Application.loadedLevelName);

        SM=GameObject.Find("SoundManager").GetComponent<SoundManager>();
        MM=GameObject.Find("MusicManager").GetComponent<MusicManager>();
        OS=GameObject.Find("OtherSoundManager").GetComponent<OtherSounds>();
        	Application.targetFrameRate = 60;
        	moveThreshold=Screen.width/20;
        //===========Setting Panel=====================
        
        musicBar.sprite=barNotSelected;
		// A missing key defaults to 1, so music and sound start on until the player turns them
		// off.
		if(PlayerPrefs.GetInt("Music",1)==1){musicBar.sprite=barSelected;musicOn=true;}
        soundBar.sprite=barNotSelected;
        if(PlayerPrefs.GetInt("Sound",1)==1){soundBar.sprite=barSelected;soundOn=true;}
        

        playPosInit=playButton.transform.position;
        playPosEnd=new Vector3(playPosInit.x*-1,playPosInit.y,0);
        //================================================

        currentLevel=PlayerPrefs.GetInt ("currentLevel",0);
        // The car is placed from the saved level: 0 puts it on the first waypoint of levels[0],
        // and other values put it on the last waypoint of the level before, so a saved 3 uses
        // levels[2].GetChild(2).
        if(currentLevel==0)
        {
        	Car.transform.position=levels[0].GetChild(0).position;
        }
        else if(currentLevel==10)
        {
        	// A stored value of 10 places the car at the end of levels[8] and treats it as level
        	// 9; the FixedUpdate branch for nextLevel 9 stores nextLevel+1.
        	Car.transform.position=levels[currentLevel-2].GetChild(2).position;
        	currentLevel--;
        }
        else
        {
        	Car.transform.position=levels[currentLevel-1].GetChild(2).position;
        }

        // Marker visuals are refreshed before any input, so unlocked levels show correctly on the
        // first map view.
        LoadLevels();

        //For only comming after main scene
        if(PlayerPrefs.GetInt("main",0)==1)
        {
            // Coming back from a level skips the start screen; LoadDone still runs the camera move
            // into the map, and "main" is cleared so a later reload shows the start screen.
            mainCanvas.worldCamera=mainCam.GetComponent<Camera>();
            mapsPanel.SetActive(true);
            mainPanel.SetActive(false);
            settingButton.SetActive(false);
            backButton.SetActive(true);

            LoadDone=true;
            state=3; 
            isMap=true;
            
            PlayerPrefs.SetInt("main",0);
             
            
        }
    }
    void LoadLevels()
    {
        // maps[0] is not touched. For each unlocked marker, two children under the marker's child
        // 1 swap visibility, and lastLevel ends at the highest unlocked index.
        for (int i = 1; i < maps.Length; i++)
        {
            if(PlayerPrefs.GetInt ("Level" + i + "Unlocked", 0) != 0){
            	maps[i].transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
            	maps[i].transform.GetChild(1).GetChild(1).gameObject.SetActive(true);
            	lastLevel=i;
            }
        }
    }
    void FixedUpdate()
    {
        if(state<3)//Car Rotation
        {
            // Spins two children of araba's child 4 on every step until the map is shown.
            araba.transform.GetChild(4).GetChild(0).transform.Rotate (Vector3.forward * -5);
            araba.transform.GetChild(4).GetChild(1).transform.Rotate (Vector3.forward * -5);
        }

    	if(state==0)//Start Anim State
    	{
    		
    		lerpCounter+=Time.deltaTime;
    		// t is lerpCounter / 5, so the button reaches x = 0 after five seconds.
    		playButton.transform.position=Vector3.Lerp(playPosInit,new Vector3(0,playButton.transform.position.y,0),lerpCounter/5);
    		if(lerpCounter>=5)
    		{
    			playButton.transform.position=new Vector3(0,playButton.transform.position.y,0);
    			// The collider is enabled only after the slide, so the button cannot be tapped
    			// while it moves.
    			playButton.GetComponent<BoxCollider2D>().enabled=true;
    			lerpCounter=0;
    			state=1;
                playButton.GetComponent<Animator>().SetBool("run",false);
    		}
    		
    	}
    	else if(state==2)//Animation with user input before map state
    	{
    		lerpCounter+=Time.deltaTime;
    		// t is lerpCounter / 2, so the button reaches playPosEnd after two seconds; the switch
    		// below waits until four, which leaves a two-second pause.
    		playButton.transform.position=Vector3.Lerp(new Vector3(0,playButton.transform.position.y,0),playPosEnd,lerpCounter/2);
    		if(lerpCounter>=4)
    		{
    			// The timer is reset before LoadDone is set, so the camera move starts from zero.
    			lerpCounter=0;
    			mapsPanel.SetActive(true);
    			mainPanel.SetActive(false);
                backButton.SetActive(true);

    			mainCanvas.worldCamera=mainCam.GetComponent<Camera>();
    			LoadDone=true;
    			state=3;
    			isMap=true;
    		}
    	}

    	if (LoadDone) //For transition between scenes
    	{
    	    // The camera target follows the car's x, with y capped at 2, the same upper bound the
    	    // drag code checks.
    	    if(Car.transform.position.y>2)
            {
                vectorToLerpMap=new Vector3(Car.transform.position.x,2,-10);
            }
            else
            {
                 vectorToLerpMap=new Vector3(Car.transform.position.x,Car.transform.position.y,-10);;  
            }  
     	    
     	   
    		lerpCounter+=Time.deltaTime;
    		
    		// Lerp clamps t to 0..1, so with t = lerpCounter - 1 the camera holds at the origin
    		// for the first second and moves during the second, while the mask fades during the
    		// first.
    		mainCam.transform.position=Vector3.Lerp(new Vector3(0,0,-10),vectorToLerpMap,lerpCounter-1);
            
    		mask2.GetComponent<SpriteRenderer>().color=Color.Lerp(Color.white,new Color(1,1,1,0),lerpCounter);
    		mainCam.GetComponent<Camera>().orthographicSize=Mathf.Lerp(12,7.68f,lerpCounter-1);

    		// After two seconds the exact end values are written, and the start-screen car and
    		// mask are hidden.
    		if(lerpCounter>=2)
    		{
    			lerpCounter=0;
    			LoadDone=false;
    			mainCam.transform.position=vectorToLerpMap;
    			mainCam.GetComponent<Camera>().orthographicSize=7.68f;
                araba.SetActive(false);
                mask2.SetActive(false);
    		}
    	}

		if(LoadLevel)//animation for level opening
		{
			
			// Reached once the step-by-step drive has brought currentLevel up to the target.
			if(currentLevel==nextLevel)
			{
				//animasyon bitmiş levele gidiyo
				LoadLevel=false;
                backButton.SetActive(false);
				// The scene index depends on the level: below 8 it is level+2, and from 8 on it is
				// level+3, which leaves one build index unused between them. Level 9 takes the
				// last branch and stores 10.
				if(nextLevel<8)
				{
		        	PlayerPrefs.SetInt ("currentLevel", nextLevel);
					loadingPanel.GetComponent<LoadingScreen>().OpenScene(nextLevel+2);
				}
				else if(nextLevel==8)
				{
					PlayerPrefs.SetInt ("currentLevel", nextLevel);
					loadingPanel.GetComponent<LoadingScreen>().OpenScene(nextLevel+3);
				}
				else
				{
					PlayerPrefs.SetInt ("currentLevel", nextLevel+1);
					loadingPanel.GetComponent<LoadingScreen>().OpenScene(nextLevel+3);
				}
				
			}
			else
			{
//animasyon if alanı
				
				for (int i = 0; i < Mathf.Abs(nextLevel-currentLevel);i++)
				{
					lerpCounter+=Time.deltaTime;
					Car.transform.GetChild(0).Rotate (Vector3.forward * -5);
					Car.transform.GetChild(1).Rotate (Vector3.forward * -5);
					// Backward drive: moves from the current waypoint to the one before it; from
					// waypoint 0 it goes to waypoint 2 of the previous level.
					if((nextLevel-currentLevel)<0)
					{
						int levelIndexPlus=levelIndex;
						int currentLevelPlus=currentLevel;
						currentLevelPlus--;
						int nextLevelPlus=currentLevelPlus;
						
						levelIndexPlus--;
					
						if(levelIndex==0)
						{
							nextLevelPlus--;
							levelIndexPlus=2;
						}
						// Past level 0 the target is clamped to 0, and currentLevel is set to
						// nextLevel, which ends the drive.
						if(nextLevelPlus<0)
						{
							nextLevelPlus=0;
							currentLevel=nextLevel;
						}
						
						Car.transform.position=Vector3.Lerp(levels[currentLevelPlus].transform.GetChild(levelIndex).position,levels[nextLevelPlus].transform.GetChild(levelIndexPlus).position,lerpCounter);

						if(lerpCounter>=1)
						{
							// When a segment completes, the car steps back one waypoint; going
							// below 0 moves it to waypoint 2 of the previous level.
							levelIndex--;
							if(levelIndex<0)
							{
								currentLevel--;
								levelIndex=2;
							}
							lerpCounter=0;
						}
					}
					else
					{
						//üstte nextler currenta çevrilmiş
						int levelIndexPlus=levelIndex;
						int currentLevelPlus=currentLevel;
						
						// Forward drive: from level 2 waypoint 0 to level 3, the segments are 2:0
						// to 2:1, 2:1 to 2:2 and 2:2 to 3:0; then currentLevel equals 3 and the
						// scene loads.
						levelIndexPlus++;
						if(levelIndex==2)
						{
							currentLevelPlus++;
							levelIndexPlus=0;
						}
						// Clamps the target level to index 8 and pulls currentLevel there.
						if(currentLevelPlus>8)
						{
							currentLevelPlus=8;
							currentLevel=currentLevelPlus;
						}
						Car.transform.position=Vector3.Lerp(levels[currentLevel].transform.GetChild(levelIndex).position,levels[currentLevelPlus].transform.GetChild(levelIndexPlus).position,lerpCounter);

						if(lerpCounter>=1)
						{
						// When a segment completes, the car steps forward one waypoint; going past
						// 2 moves it to waypoint 0 of the next level.
						levelIndex++;
						
							if(levelIndex>2)
							{
								currentLevel++;
								levelIndex=0;
							}
							lerpCounter=0;
						}
						
					}
					
				}

				
			}
		}
    }

	// Update is called once per frame
    void Update () {
    	// No input is read during the camera move or the car drive, so taps during those
    	// animations are ignored.
    	if(!LoadDone && !LoadLevel)
    	{
    		CheckInputs();
            if(isMap)
            {
                ZoomCheck();
            }
    	}
    }

    void CheckInputs()
    {
        RaycastHit2D hit=new RaycastHit2D();

        //Camera Raycast
        if(isMap)//For map transition Raycast
        {
            // A zero-direction raycast only tests what lies under the pointer; the map uses
            // Camera.main and the start screen uses secondCam.
            Vector2 touchPos=new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
            hit = Physics2D.Raycast(touchPos, Vector2.zero);
        }
        else//For Main Raycast
        {
            Camera sc=secondCam.GetComponent<Camera> ();
            Vector2 touchPos=new Vector2(sc.ScreenToWorldPoint(Input.mousePosition).x, sc.ScreenToWorldPoint(Input.mousePosition).y);
            hit = Physics2D.Raycast(touchPos, Vector2.zero);
        }

        

       
   
        // On press, the touch point and camera position are recorded so the drag can be measured
        // from them.
        if(Input.GetMouseButtonDown(0))
        {
            fp = Input.mousePosition;
            lp = fp;
            lastX=mainCam.transform.position.x;
            lastY=mainCam.transform.position.y;
        }	    	 
        if(Input.GetMouseButton(0)) 
        {
            // Only single-finger drags scroll; two touches are handled by ZoomCheck.
            if(isMap && Input.touchCount<2)//For infinity scroll map
            {
                lp = Input.mousePosition;
                
                
                if((Mathf.Abs(Vector3.Distance(fp, lp)) > moveThreshold))
                {
                    moveFlag=true;
                }

                // The camera moves opposite to the drag at 250 pixels per world unit, so dragging
                // up 500 px moves it 2 units below lastY. Each axis moves only while inside y
                // -2..2 and x -10..10.
                if(lp.y>fp.y)
                {
                    if(mainCam.transform.position.y>-2)
                    {
                        mainCam.transform.position = new Vector3(mainCam.transform.position.x, lastY-(Mathf.Abs(fp.y-lp.y)/250), mainCam.transform.position.z);
                    }
                }
                else
                {
                    if(mainCam.transform.position.y<2)
                    {
                        mainCam.transform.position = new Vector3(mainCam.transform.position.x, lastY+(Mathf.Abs(fp.y-lp.y)/250), mainCam.transform.position.z);
                    }
                }
                if(lp.x>fp.x)
                {
                    if(mainCam.transform.position.x>-10)
                    {
                        mainCam.transform.position = new Vector3(lastX-(Mathf.Abs(fp.x-lp.x)/250), mainCam.transform.position.y, mainCam.transform.position.z);      
                    }
                }
                else
                {
                    if(mainCam.transform.position.x<10)
                    {
                        mainCam.transform.position = new Vector3(lastX+(Mathf.Abs(lp.x-fp.x)/250), mainCam.transform.position.y, mainCam.transform.position.z);
                    }
                }
            
            }
         
	    }

        if(Input.GetMouseButtonUp(0))
        {      
               
            // The hit is tested at the release point.
            if(hit != new RaycastHit2D() && hit.collider!=null)//Click actions for Raycast
            {
                // A marker counts only if the drag stayed under the threshold and its level (from
                // TypeHolder.type) is unlocked.
                if(hit.collider.tag=="Button" && moveFlag==false)//For buttons
                {
                    int level=hit.collider.gameObject.GetComponent<TypeHolder>().type;
                    if(PlayerPrefs.GetInt ("Level" + level + "Unlocked", 0) != 0){
                         SM.PlaySound(24);
                        PlayLevel(level);
                    }
                                       
                }
                // Tapping the start button starts state 2: the button slides out and the araba
                // animation plays.
                if(hit.collider.tag=="MainButton")//For start button
                {
                    SM.PlaySound(24);
                    playButton.GetComponent<Animator>().SetBool("run",true);
                    araba.GetComponent<Animation>().Play();
                    settingButton.SetActive(false);
                    
                    state=2;
                    SM.PlaySound(4);
                }
            }
            // Cleared on every release, so the next press starts as a tap.
            moveFlag=false;
	    }
      
    }

    public void ZoomCheck()
    {
        // If there are two touches on the device...
        if (Input.touchCount == 2)
        {
            // Store both touches.
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);
 
            // Find the position in the previous frame of each touch.
            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
 
            // Find the magnitude of the vector (the distance) between the touches in each frame.
            float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
            float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
 
            // Find the difference in the distances between each frame.
            float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

            // Pinching in makes the difference positive and enlarges the size (zooming out); the
            // change is divided by 100 before orthoZoomSpeed scales it.
            deltaMagnitudeDiff/=100;
 
            // Change the orthographic size based on the change in distance between the touches.
            mainCam.GetComponent<Camera>().orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;
 
            // Clamp the orthographic size to make sure it's between 6 and 10.
            mainCam.GetComponent<Camera>().orthographicSize = Mathf.Max(mainCam.GetComponent<Camera>().orthographicSize, 6);
            mainCam.GetComponent<Camera>().orthographicSize = Mathf.Min(mainCam.GetComponent<Camera>().orthographicSize, 10);
            
        }
    }

    public void PlayLevel(int level)
    {
    	// A backward drive starts at waypoint 2 and a forward one at waypoint 0; tapping the
    	// current level makes the two equal, so the scene loads on the next step.
    	if((level-currentLevel)<0)
    	{
    		levelIndex=2;
    	}
    	else
    	{
    		levelIndex=0;
    	}
    	
    	nextLevel=level;
    	LoadLevel=true;
    }



    //================Setting Panel==============================
    public void OpenSettings()//Open settings panel
    {
        // Settings open only before the play button is tapped (state 0 or 1).
        if(state<2)
        {
            SM.PlaySound(24);
        settingsPanel.SetActive(true);
        playButton.SetActive(false);
        settingButton.SetActive(false);
        }
        
    }
    public void CloseSettings()//Close settings panel
    {
        SM.PlaySound(24);
        settingsPanel.SetActive(false);
        playButton.SetActive(true);
        settingButton.SetActive(true);
    }

    public void ChangeMusic()//mute music button onclick
    {
    	// Each toggle flips the flag, the bar sprite and the saved pref together; MusicManager is
    	// then told to switch.
    	if(musicOn)
    	{
    		musicOn=false;
    		musicBar.sprite=barNotSelected;
    		PlayerPrefs.SetInt("Music",0);

    	}
    	else
    	{
    		musicOn=true;
    		musicBar.sprite=barSelected;
    		PlayerPrefs.SetInt("Music",1);

    	}
    	SM.PlaySound(24);
    	MM.ChangeMusicActive();
    }

    public void ChangeSound()//mute sound button onclick
    {
    	// The sound setting is applied to both SoundManager and OtherSounds.
    	if(soundOn)
    	{
    		soundOn=false;
    		soundBar.sprite=barNotSelected;
    		PlayerPrefs.SetInt("Sound",0);
    	}
    	else
    	{
    		soundOn=true;
    		soundBar.sprite=barSelected;
    		PlayerPrefs.SetInt("Sound",1);
    	}

    	
    	SM.PlaySound(24);
    	SM.ChangeSoundActive();
        OS.ChangeSoundActive();

    }
    //================Setting Panel==============================

    public void Back()//For back button
    {
        SM.PlaySound(24);
        
        
        // Reloads this scene; "main" was cleared in Start, so the reload opens on the start
        // screen.
        loadingPanel.GetComponent<LoadingScreen>().OpenScene(Application.loadedLevel);
    }


}
