/*
 * Shows a loading bar and cursor that fill over two real-time seconds, then loads the requested
 * scene. OpenScene acts only on its first call per instance: it stops other sounds and starts a
 * coroutine that updates the bar every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour {

    private float timer;
    public Image filledImage;
    public GameObject loadingCursor;
    private bool shouldLoad;

    private float StartTime;
    public float lerpingTime;
    private bool busy;

    [Tooltip("En sol ve en sağ nokta arasındaki uzaklık")]
    public float Width;

    // Use this for initialization
    void Start () {
        // The cursor travels from -Width/2 to +Width/2 around the bar's centre.
        Width = filledImage.rectTransform.rect.width - loadingCursor.GetComponent<RectTransform>().rect.width / 2f;
    }

    public void OpenScene(int sceneNo)
    {
        if (!busy)
        {
            busy = true;
            GameObject.Find("OtherSoundManager").GetComponent<OtherSounds>().Stop();
            gameObject.SetActive(true);
            shouldLoad = true;
            StartTime = Time.realtimeSinceStartup;
            lerpingTime = 2;
            StartCoroutine(TimeIndependentLerp(sceneNo));
        }
    }

    IEnumerator TimeIndependentLerp(int sceneNo)
    {
        while (shouldLoad)
        {
            // Uses real time so the bar still fills while timeScale is 0. Example: with Width 400,
            // at one second timer is 0.5 and the cursor sits at 0.
            float timer = (Time.realtimeSinceStartup - StartTime) / lerpingTime;
            if (Time.realtimeSinceStartup - StartTime >= lerpingTime)
            {
                // timeScale is reset to 1 before loading so the new scene runs at normal speed.
                Time.timeScale = 1f;
                StartTime = Time.realtimeSinceStartup;
                Application.LoadLevel(sceneNo);
            }
            filledImage.fillAmount = timer;
            loadingCursor.GetComponent<RectTransform>().anchoredPosition = new Vector2(timer * Width - Width / 2f, 0);
            yield return 0;
        }
    }
}
