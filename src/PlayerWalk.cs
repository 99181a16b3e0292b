/*
 * Drives the running, jumping player: FixedUpdate pushes a steady horizontal velocity, a click
 * jumps once from the ground and once more in the air, and obstacle triggers drain an energy bar
 * until the level reloads.
 */
using UnityEngine;

public class PlayerWalk : MonoBehaviour {


	public float maxSpeed;
	public float jumpForce;
	public float speedIncrease;
	public float resetSpeed;
	float speed;

	Rigidbody2D playerBody;
	bool grounded;
	bool jumpedOnce;
	public UnityEngine.UI.Image energyBar;
	public float energy;
	public float energyLose;
	public GameObject loadingScreen;
	public TallOrShortManager manager;
	// Use this for initialization
	void Start () {
	
		playerBody = gameObject.GetComponent<Rigidbody2D>();
		speed = maxSpeed;
		energy = 100;
		energyLose = 20;
	}

	/// <summary>
	/// Climbs back toward maxSpeed by speedIncrease per physics step and clamps at it; vertical
	/// velocity is kept so gravity and jumps still act.
	/// </summary>
	void FixedUpdate()
	{
		if(speed < maxSpeed)
		{
			speed+=speedIncrease;
		}
		if(speed > maxSpeed)
		{
			speed =maxSpeed;
		}
		playerBody.velocity =new Vector3(speed,playerBody.velocity.y,0);

	}
	// Update is called once per frame
	void Update () {

		CheckInput();
	}


	void CheckInput()
	{
		// Clicks are ignored while two or more fingers touch the screen.
		if(Input.touchCount <2)
		{
			if(Input.GetMouseButtonDown(0))
			{
				Jump();	
			
			}
		}

	}

	/// <summary>
	/// A ground jump arms one air jump through jumpedOnce; landing on Ground resets both flags.
	/// </summary>
	public void Jump()
	{
		if(grounded)
		{
			playerBody.AddForce(Vector3.up * jumpForce);
			grounded = false;
			jumpedOnce = true;
			gameObject.GetComponent<Animator>().SetTrigger("jump");
			
			GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySound(18);

		}
		else
		if( jumpedOnce)
		{
			// Vertical speed is zeroed so the air jump gives the same lift whether the player is
			// rising or falling.
			playerBody.velocity = new Vector3(playerBody.velocity.x,0,0);
			playerBody.AddForce(Vector3.up * jumpForce);
			jumpedOnce = false;
			GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySound(18);

		}
	}


	void OnCollisionEnter2D(Collision2D col)
	{
		if(col.gameObject.tag == "Ground")
		{
			grounded = true;
			jumpedOnce = false;
		}
	}


	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.tag == "Obstacle")
		{
			// Pauses scoring on the manager for about a second, so a counter trigger passed right
			// after a hit gives no point.
			manager.shouldntCount = true;
			energy -= energyLose;
			Debug.Log(energy);
			// fillAmount runs from 0 to 1, so energy 60 shows a 60% bar.
			energyBar.fillAmount = energy / 100.0f;
			GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySound(19);
			// With the loss of 20 set in Start, energy 100 reaches 0 on the fifth hit and the
			// current level is reopened.
			if(energy <= 0){
				loadingScreen.GetComponent<LoadingScreen>().OpenScene(Application.loadedLevel);
			}
		}
	}

}
