using System;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Serializable so each scene's tutorial list is edited in the inspector.
/// </summary>
[Serializable]
public class TutorialFragment
{
    [Tooltip("Target To Highlight")]
    public Transform Target;
    [Tooltip("Where To Lerp")]
    public Transform DragTarget;
    [Tooltip("Message To Print On Screen")]
    public string Message;
    [Tooltip("Path of tutorial on PlayerPrefs")]
    public string LocalPath;
    [Tooltip("Radius of Circular Tutorial")]
    public float Radius;
    public TutorialTypes.TutorialType tutorialType;

    /// <summary>
    /// Get If Tutorial is Active from PlayerPrefs.
    /// </summary>
    /// <returns></returns>
    public bool IsActive()
    {
        // A key never written reads as 1, so the tutorial counts as active. PassTutorial writes 0,
        // and any value other than 1 counts as passed.
        return PlayerPrefs.GetInt(this.LocalPath, 1) == 1 ? true : false;
    }
    /// <summary>
    /// Get Message to display on screen.
    /// </summary>
    /// <returns></returns>
    public string GetMessage()
    {
        return this.Message;
    }
    /// <summary>
    /// Return Target position can be realtime so don't cache the value.
    /// </summary>
    /// <returns></returns>
    public Vector3 GetTargetPos()
    {
        // Read on every call because the target can move, or be replaced through SetTarget.
        return this.Target.position;
    }
    /// <summary>
    /// If Returns true Drag target should be assigned.
    /// </summary>
    /// <returns></returns>
    public bool ShouldDrag()
    {
        // Only a Drag tutorial needs a DragTarget. Null means there is no end point.
        return this.DragTarget == null ? false : true;
    }
    /// <summary>
    /// Get target looked to drag to.
    /// </summary>
    /// <returns></returns>
    public Vector3 GetDragTargetPos()
    {
        return this.DragTarget.position;
    }
    /// <summary>
    /// If returns true the tutorial indicator is animated.
    /// </summary>
    /// <returns></returns>
    public bool ShouldLerp()
    {
        // Click and Text tutorials show a static indicator, or none at all.
        if(this.tutorialType == TutorialTypes.TutorialType.Drag || this.tutorialType == TutorialTypes.TutorialType.Mix)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Passess tutorial and mark it as passed on PlayerPrefs.
    /// </summary>
    public void PassTutorial()
    {
        PlayerPrefs.SetInt(this.LocalPath, 0);
    }
    /// <summary>
    /// To change target at runtime.
    /// </summary>
    /// <param name="target"></param>
    public void SetTarget(Transform target)
    {
        this.Target = target;
    }
    //The path to mark the tutorial..
    public string GetPath()
    {
        return this.LocalPath;
    }

    public TutorialTypes.TutorialType GetTutorialType()
    {
        return this.tutorialType;
    }

    public float GetRadius()
    {
        return Radius;
    }
}
