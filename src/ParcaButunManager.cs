/*
 * Runs a swipe-driven puzzle level. Each swipe moves the player three units in its stronger
 * direction over one second. Pieces in the path are collected, and touching the exit with four or
 * more pieces loads the next scene. Start puts each piece on its own random position. CheckInputs
 * picks and checks each move with a linecast, and FixedUpdate animates it and finishes any pending
 * pickup. moveFlag ties the two together: new swipes are ignored while it is set.
 */
using UnityEngine;

public class ParcaButunManager : MonoBehaviour {

    private Vector3 fp;
    private Vector3 lp;
    private bool moveFlag=false;
    private float moveThreshold;
    public GameObject Player;
    private Vector3 startPos,endPos;
    private float posCounter;
    private bool isTherePuzzle=false;
    private GameObject puzzleObject;
    public GameObject[] puzzleParts;
    public Transform[] puzzlePositions;
    /// <summary>
    /// Marks which puzzlePositions already hold a piece, so no two pieces share a spot.
    /// </summary>
    private bool[] posRandomCheck;
    /// <summary>
    /// Pieces picked up so far; reaching four opens the exit.
    /// </summary>
    private int puzzleCollected;
    public GameObject loadingScreen;

    public GoogleAnalyticsV3 googleAnalytics;

    void Start()
    {
        googleAnalytics = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
        googleAnalytics.LogScreen(Application.loadedLevelName);
      
        moveThreshold=Screen.width/20;
        posRandomCheck=new bool[puzzlePositions.Length];
        PlacePuzzles();
        
    }

    void PlacePuzzles()
    {
        // Rerolls until a free position comes up; this needs at least as many positions as pieces,
        // or the loop never ends.
        for (int i = 0; i < puzzleParts.Length; i++)
        {
            int positionRandom=-5;
            do
            {
                positionRandom=Random.Range(0,puzzlePositions.Length);
            } while (posRandomCheck[positionRandom]==true);
            puzzleParts[i].transform.position=puzzlePositions[positionRandom].position;
            posRandomCheck[positionRandom]=true;

        }
        //Show Tutorial Once
        transform.GetComponent<TutorialManager>().ShowTutorial(0);
        
    }

    void Update()
    {
        CheckInputs();
    }

    void FixedUpdate()
    {
        if(moveFlag)
        {
            
                
                // t is posCounter, so each move takes one second.
                posCounter+=Time.deltaTime;
                Player.transform.position=Vector3.Lerp(startPos,endPos,posCounter);
            if(posCounter>=1)
            {//after movement, if player hit puzzle part...
                Player.transform.position=endPos;
                moveFlag=false;
                Player.GetComponent<Animator>().SetTrigger("Stop");
                posCounter=0;
                // The piece is hidden and counted only after the move finishes.
                if(isTherePuzzle==true)
                {
                    puzzleObject.SetActive(false);
                    isTherePuzzle=false;
                    puzzleCollected++;
                    GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySound(3);
                }
            }  
        }
    }

    void CheckInputs()
    {
        if(Input.GetMouseButtonDown(0) || Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))//Swipe actions
        {
            
             
            if(Input.GetMouseButtonDown(0))
            {
                fp = Input.mousePosition;
                lp = fp;
            }   
            else if(Input.GetMouseButton(0) && moveFlag==false)//after swipe started, continous swipe detect
            {
                lp = Input.mousePosition;
                
                
                // Either axis passing the threshold starts a move; on a 1080 px wide screen that
                // is 54 px.
                if((Mathf.Abs(lp.y-fp.y) > moveThreshold || Mathf.Abs(lp.x-fp.x) > moveThreshold))
                {
                    startPos=Player.transform.position;

                    // Ties go to the horizontal branch.
                    if(Mathf.Abs(lp.y-fp.y) > Mathf.Abs(lp.x-fp.x))
                    {
                        if(lp.y>fp.y){ endPos=startPos+Vector3.up*3;}//move up
                        else{ endPos=startPos+Vector3.down*3;}//move down
                    }
                    else if(Mathf.Abs(lp.y-fp.y) <= Mathf.Abs(lp.x-fp.x))
                    {
                        if(lp.x>fp.x)
                        {
                            endPos=startPos+Vector3.right*3;//move right
                            // The x scale's sign faces the sprite in the direction of movement.
                            Player.transform.localScale=new Vector3(0.4f,0.4f,1);
                        }
                        else
                        {
                         endPos=startPos+Vector3.left*3;//move left
                         Player.transform.localScale=new Vector3(-0.4f,0.4f,1);
                        }

                    }
                            
                   moveFlag=true;
                   Player.GetComponent<Animator>().SetTrigger("Walk");

                   //Raycast for collissions==========================================================================
                   RaycastHit2D hit =Physics2D.Linecast(new Vector2(startPos.x,startPos.y),new Vector2(endPos.x,endPos.y)); 
                    // Any hit not tagged "Puzzle" cancels the move before it starts; a "Puzzle"
                    // hit lets it proceed and remembers the piece for FixedUpdate.
                    if(hit != new RaycastHit2D() && hit.collider!=null)//Click actions for Raycast
                    {
                        if(hit.collider.tag!="Puzzle"){moveFlag=false;//if stop area or nonmovable area, cancel movement.
                        Player.GetComponent<Animator>().SetTrigger("Stop");

                        //if you collect 4 puzzle  and touch exit, load next level
                        if(hit.collider.tag =="Exit" && puzzleCollected >= 4)
                        {
                            // Opens the next build index.
                            loadingScreen.GetComponent<LoadingScreen>().OpenScene(Application.loadedLevel+1); 
                        }
                        }
                        else{puzzleObject=hit.collider.gameObject;isTherePuzzle=true;}//if puzzle, delete it
                    }
                }
                
            }
        }
    }

    public void BackToMaps()//For back to map button
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySound(24);
        // Setting "main" makes MapManager.Start open scene 1 straight onto the map.
        PlayerPrefs.SetInt("main",1);
        loadingScreen.GetComponent<LoadingScreen>().OpenScene(1);
    }
}
