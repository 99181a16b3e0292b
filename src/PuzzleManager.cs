/*
 * Runs a drag-and-drop matching puzzle: four pieces are scattered over random start slots, a click
 * picks one up, and releasing it over a Socket of the same type snaps it in while any other
 * release sends it back. Input is read in Update, while carrying, snapping and returning move in
 * FixedUpdate, sharing handItem, startPos, endPos and lerpCounter. After four matches a two-second
 * timer saves progress and opens scene 1.
 */
using UnityEngine;

public class PuzzleManager : MonoBehaviour {


    bool isHandFull;
    Vector3 startPos, endPos, startSize, startRot;
    GameObject handItem;
    public LayerMask layer;
    int itemNo;


	bool isLeft;
	bool isDropped;
	float lerpCounter;
	
	public GameObject loadingScreen;

	int objectCounter;
	bool shouldEnd;
	float endTimer;

	bool[] positionsTaken;
	public Transform[] positions;
	public Transform obj1, obj2, obj3, obj4;


	public GoogleAnalyticsV3 googleAnalytics;
	// Use this for initialization
	void Start () {
		googleAnalytics=GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
		googleAnalytics.LogScreen(Application.loadedLevelName);
		positionsTaken=new bool[4];

		LoadShapes(obj1);
		LoadShapes(obj2);
		LoadShapes(obj3);
		LoadShapes(obj4);

        GetComponent<TutorialManager>().ShowTutorial(0);
	}

	/// <summary>
	/// Draws random slots until it finds one not yet taken, then places the piece there with that
	/// slot's rotation; each call claims one slot for good.
	/// </summary>
	void LoadShapes(Transform goTrans)
	{
		int positionIndex = -1;
		do{
			positionIndex= Random.Range(0,positionsTaken.Length);

		}while(positionsTaken[positionIndex]);
		positionsTaken[positionIndex]= true;
		goTrans.position = positions[positionIndex].position;
		goTrans.localEulerAngles = positions[positionIndex].localEulerAngles;
	}

	// Update is called once per frame
	void Update () {
		CheckInputs();
	}


	void FixedUpdate()
	{
		if(isHandFull){
			handItem.transform.position=new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
		}

		// Two seconds after the fourth match, marks level 8 unlocked and opens scene 1.
		if(shouldEnd)
		{
			endTimer+=Time.deltaTime;
			if(endTimer >= 2){
				shouldEnd = false;
				endTimer =0;
				PlayerPrefs.SetInt("main",1);
				PlayerPrefs.SetInt("Level"+8+"Unlocked",1);
                loadingScreen.GetComponent<LoadingScreen>().OpenScene(1);
			}

		}

		if(isDropped)
		{
			// lerpCounter grows by elapsed time, so the snap lasts about one second: position,
			// scale and rotation blend from the release state to the socket at full scale and zero
			// rotation.
			lerpCounter+=Time.deltaTime;
			handItem.transform.position=Vector3.Lerp(startPos,endPos,lerpCounter );
			handItem.transform.localScale=Vector3.Lerp(startSize,Vector3.one,lerpCounter );
			handItem.transform.localEulerAngles = Vector3.Lerp(startRot,Vector3.zero,lerpCounter );

			if(lerpCounter >=1)
			{
				isDropped =false;
				lerpCounter=0;
				handItem.transform.position=endPos;
				handItem.transform.localScale=Vector3.one;
				handItem=null;
				isHandFull=false;
					
			}
		}

		// Moves the piece from the release point back to where it was picked up and re-enables its
		// collider so it can be grabbed again; with no piece held the state just resets.
		if(isLeft)
		{
			if(handItem != null)
			{
			lerpCounter+=Time.deltaTime;
			handItem.transform.position=Vector3.Lerp(startPos,endPos,lerpCounter );
			if(lerpCounter >=1)
			{
				isLeft =false;
				lerpCounter=0;
				handItem.transform.position=endPos;
				handItem.GetComponent<Collider2D>().enabled=true;
				handItem=null;
				isHandFull=false;
				
			}
			}
			else
			{
				isLeft =false;
				lerpCounter=0;
				handItem=null;
				isHandFull=false;

			}
		}
	}

	void CheckInputs()
	{
		Vector2 posToCheck = new Vector2( Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
		// Before a pickup only the layer mask is hit-tested; while carrying, every layer is tested
		// so a Socket under the pointer can be found.
		RaycastHit2D hit = Physics2D.Raycast(posToCheck, Vector2.zero, 0,layer);
		if(isHandFull){
			hit = Physics2D.Raycast(posToCheck, Vector2.zero, 0);
		} 
		if(Input.GetMouseButtonDown(0))
		{
			if(isHandFull == false)
			{

				if(hit.collider != null && hit.collider.tag == "Puzzle")
				{
					endPos = hit.collider.gameObject.transform.position;
					handItem = hit.collider.gameObject;
					isHandFull=true;
					// The collider is disabled so the carried piece does not answer the unmasked
					// raycast that looks for a socket beneath it.
					handItem.GetComponent<Collider2D>().enabled=false;
					itemNo= handItem.GetComponent<TypeHolder>().type;

				}
			}
		}
		else
		if (Input.GetMouseButton(0))
		{
			
		}
		else
		if(Input.GetMouseButtonUp(0))
		{
			if(!isLeft)
			{
				// The release point is where both the snap and the return animations start.
				startPos = new Vector2( Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
				if(hit.collider != null)
				{
					if(hit.collider.tag == "Socket" )
					{
						if(hit.collider.gameObject.GetComponent<TypeHolder>().type == itemNo)						
						{
							startSize=handItem.transform.localScale;
							startRot= handItem.transform.localEulerAngles;
							isDropped =true;
							handItem.GetComponent<SpriteRenderer>().sortingOrder=5;
							endPos=hit.collider.transform.position;
							objectCounter++;
							GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySound(3);
						}
						else
						{
							isLeft=true;
						}
					}
					else
					{
						isLeft=true;
					}
				}else
				{
					isLeft=true;
				}				
				// Reset after every release; it is set again on the next pickup.
				itemNo = -3;

				if(objectCounter >= 4)
				{
					GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySound(16);
					shouldEnd = true;

				}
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
}
