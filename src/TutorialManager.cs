/*
 * Shows one tutorial at a time from a list of TutorialFragment entries, each remembered as passed
 * through its PlayerPrefs key. ShowTutorial sets timeScale to 0, shows the message panel and, for
 * every type except Text, places an indicator on the target. Drag and Mix types start a coroutine
 * that animates the indicator with realtimeSinceStartup, so it keeps moving while game time is
 * frozen. PassTutorial hides everything, marks the entry passed and restores timeScale to 1.
 * currentTutorial is -1 whenever no tutorial is showing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour
{

    [Header("Number of tutorial needed in scene..")]
    [HideInInspector]
    public List<TutorialFragment> tutorials;

    [Space(10)]
    [Tooltip("The indicator to highlight the tutorial object")]
    public GameObject tutorialIndicator;

    [Space(10)]
    public GameObject TutorialPanel;

    public Text TutorialText;

    [Tooltip("The time it takes to lerp as seconds")]
    public float lerpingTime;

    private bool shouldShowTutorial;
    private float lerpCounter;

    private Vector3 lerpPosStart;
    private Vector3 lerpPosEnd;

    /// <summary>
    /// -1 means no tutorial is showing, and ShowTutorial refuses to start another one until this is
    /// back at -1.
    /// </summary>
    private int currentTutorial;

    #region Time Independend lerp

    private float StartTime;
    private IEnumerator lerpRoutine;

    #endregion

    [Tooltip("To reset player preferences!")]
    [HideInInspector]
    public bool isTesting;



    private void Awake()
    {
        // With isTesting set, every key is cleared on each load, so all tutorials count as active
        // again in every visit to the scene.
        if (isTesting)
        {
            for (int i = 0; i < tutorials.Count; i++)
            {
                PlayerPrefs.DeleteKey(tutorials[i].GetPath());
            }
        }
        currentTutorial = -1;
    }

    void Start()
    {
        if (tutorials == null)
        {
            tutorials = new List<TutorialFragment>();
        }

        StartTime = Time.realtimeSinceStartup;
    }

    IEnumerator TimeIndependentLerp()
    {

        // Yielding 0 resumes the coroutine every frame, which still happens while timeScale is 0.
        while (shouldShowTutorial)
        {

            if (tutorials[currentTutorial].GetTutorialType() == TutorialTypes.TutorialType.Drag)
            {
                // Lerp clamps its factor at 1, so with lerpingTime 2 the indicator moves for 2
                // seconds, rests on the drag target for 1 second, then starts again.
                tutorialIndicator.transform.position =
                   Vector3.Lerp(lerpPosStart, lerpPosEnd, (Time.realtimeSinceStartup - StartTime) / lerpingTime);
            }else if(tutorials[currentTutorial].GetTutorialType() == TutorialTypes.TutorialType.Mix)
            {
                // The angle in degrees grows with elapsed time, so the circling speeds up until
                // the restart below resets it.
                tutorialIndicator.transform.RotateAround(tutorials[currentTutorial].GetTargetPos(),
                    Vector3.forward, (Time.realtimeSinceStartup - StartTime) / lerpingTime);
                // Resets the rotation that RotateAround also applies, so the indicator keeps its
                // upright orientation while orbiting.
                tutorialIndicator.transform.eulerAngles = Vector3.zero;
            }   
           
            // Restarts the cycle one second after the move ends.
            if (Time.realtimeSinceStartup - StartTime >= lerpingTime + 1)
            {
                StartTime = Time.realtimeSinceStartup;
            }
            yield return 0;
        }
    }

    public void ShowTutorial(int index)
    {
        // An entry whose PlayerPrefs key holds 0 is skipped, as is any call made while another
        // tutorial is showing.
        if (tutorials[index].IsActive() && currentTutorial == -1)
        {
            //Freeze time..
            Time.timeScale = 0;

            currentTutorial = index;
            TutorialPanel.SetActive(true);
            TutorialText.text = tutorials[index].GetMessage();

            if (tutorials[index].GetTutorialType() != TutorialTypes.TutorialType.Text)
            {
                lerpPosStart = tutorials[index].GetTargetPos();
                tutorialIndicator.SetActive(true);
                tutorialIndicator.transform.position = lerpPosStart;
                // Click types place the indicator on the target but leave it still, since only
                // Drag and Mix return true.
                shouldShowTutorial = tutorials[index].ShouldLerp();
            }

            if (shouldShowTutorial)
            {
                
                if (tutorials[index].GetTutorialType() == TutorialTypes.TutorialType.Drag)
                {
                    if (tutorials[index].ShouldDrag())
                    {
                        lerpPosEnd = tutorials[index].GetDragTargetPos();
                    }
                    else
                    {
                        Debug.LogError("You should add drag target to your Drag type tutorial in tutorial manager in scene!");
                    }
                }else if(tutorials[index].GetTutorialType() == TutorialTypes.TutorialType.Mix)
                {
                    //Position tutorial indicator to radius from target
                    tutorialIndicator.transform.position = tutorials[index].GetTargetPos()+ Vector3.up * tutorials[index].GetRadius();
                }
                // The animation starts from zero whenever the tutorial is shown.
                StartTime = Time.realtimeSinceStartup;
                lerpRoutine = TimeIndependentLerp();
                StartCoroutine(lerpRoutine);
            }
        }
    }

    /// <summary>
    /// The new target stays stored in the entry after this call.
    /// </summary>
    public void ShowTutorial(int index, Transform trans)
    {
        tutorials[index].SetTarget(trans);
        ShowTutorial(index);
    }

    public void PassTutorial()
    {
        if (currentTutorial != -1)
        {
            // Clearing the flag and stopping the routine end the animation loop.
            shouldShowTutorial = false;
            
            StartTime = Time.realtimeSinceStartup;
            StopCoroutine(lerpRoutine);

            lerpCounter = 0;
            TutorialPanel.SetActive(false);
            tutorials[currentTutorial].PassTutorial();
            currentTutorial = -1; 
            tutorialIndicator.SetActive(false);

            //Unfreeze time..
            Time.timeScale = 1;
        }
    }

    public void AddNewTutorial()
    {
        // Adds an entry with empty fields; its LocalPath needs to be set before IsActive or
        // PassTutorial can use a distinct PlayerPrefs key.
        tutorials.Add(new TutorialFragment());
    }

    public bool IsTutorialActive()
    {
        return currentTutorial == -1 ? false : true;
    }
}
