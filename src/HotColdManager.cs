/*
 * Runs an auto-running level. Each fixed step, the player's x velocity and the camera advance at
 * the same speed, and a heat bar drains steadily; hits cost heat and pickups restore it. Heat
 * reaching zero reloads the level, and running past the last background tile unlocks the next
 * level. PlayerHotCold and HotColdPooling report collisions and triggers to the public methods
 * here.
 */
using UnityEngine;
using UnityEngine.UI;

public class HotColdManager : MonoBehaviour {

    public Transform backgroundParent;
    Transform[] backgroundPool;
    int backgroundIndex;
    Vector3 endPointBG;

    public Rigidbody2D playerRigidbody;
    public float speed;
    public float jumpforce;
    public Transform mainCam;

    public Image hotBar;
    /// <summary>
    /// Starts at 1. With no hits or pickups, losing 0.0001 per fixed step empties it in 10000
    /// steps; each hit or pickup changes it by 0.1.
    /// </summary>
    float hotCounter;

    bool isGrounded;

    public GameObject loadingScreen;
    public GoogleAnalyticsV3 googleAnalytics;

    // Use this for initialization
    void Start () {
        googleAnalytics = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
        googleAnalytics.LogScreen(Application.loadedLevelName);
        backgroundPool = new Transform[backgroundParent.childCount];
        LoadBG();
        endPointBG = backgroundPool[backgroundIndex].GetChild(0).position;
        hotCounter = 1;

        isGrounded = true;

        GetComponent<TutorialManager>().ShowTutorial(0);
    }

    void LoadBG()
    {
        for (int i = 0; i < backgroundPool.Length; i++)
        {
            backgroundPool[i] = backgroundParent.GetChild(i);
        }
    }

    private void FixedUpdate()
    {
        hotCounter -= 0.0001f;
        hotBar.fillAmount = hotCounter;

        if (hotCounter <= 0)
        {
            // Runs on every step while heat is at or below zero; LoadingScreen's busy flag lets
            // only the first call through.
            loadingScreen.GetComponent<LoadingScreen>().OpenScene(Application.loadedLevel);
        }

        playerRigidbody.velocity = new Vector3(speed, playerRigidbody.velocity.y, 0);
        mainCam.Translate(Vector3.right * speed * Time.deltaTime);
    }

    public void PoolBG()
    {
        backgroundIndex++;

        // Running past the last tile wins the level; the index wraps to 0 only so tile placement
        // can continue while the next scene loads.
        if (backgroundIndex >= backgroundPool.Length )
        {
            GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySound(16);
            PlayerPrefs.SetInt("main", 1);
            PlayerPrefs.SetInt("Level" + 9 + "Unlocked", 1);
            loadingScreen.GetComponent<LoadingScreen>().OpenScene(1);
            backgroundIndex = 0;
        }

        backgroundPool[backgroundIndex].position = endPointBG;
        endPointBG = backgroundPool[backgroundIndex].GetChild(0).position;
    }

    public void Jump()
    {
        // Ground contact reported by PlayerHotCold re-enables jumping.
        if(isGrounded)
        {
            playerRigidbody.AddForce(Vector3.up * jumpforce);
            playerRigidbody.transform.GetComponent<Animator>().SetTrigger("jump");
            isGrounded = false;
        }
    }

    public void PlayerHitGround()
    {
        isGrounded = true;
    }

    public void PlayerHit()
    {
        hotCounter -= 0.1f;
        GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySound(14);
    }

    public void PlayerTook()
    {
        hotCounter += 0.1f;
        GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySound(15);
    }

    public void BackToMaps()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySound(24);
        PlayerPrefs.SetInt("main", 1);
        loadingScreen.GetComponent<LoadingScreen>().OpenScene(1);
    }
}
