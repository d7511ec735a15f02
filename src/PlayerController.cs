/*
 * Drives the player: Update reads jump and wand input and eases gravity, FixedUpdate applies
 * horizontal velocity and the queued jump, and trigger contacts handle pickups, checkpoints,
 * deaths, level end and fan zones. Holding the left mouse button with the wand locks movement and
 * pulls nearby PropMove props toward the cursor, while a right click tosses them. The Save object
 * found in Start sets the spawn checkpoint and, once playerDead is set, triggers the level reload.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{

	public float maxSpeed = 10f;
	AudioClip jumpSound;
	public float jumpPower = 5f;
	public bool hasWand;
	private Animator anim;
	public GameObject wand;
	public GameObject glow;
	public GameObject deadCharacter;
	public GameObject burntCharacter;
	private Save save;
	private AudioClip windSound;
	private AudioClip windToss;
	private AudioClip gotWandSound;
	/// <summary>
	/// Serves both as the radius around the cursor within which props are caught and as the rate
	/// factor for pulling them.
	/// </summary>
	public float attractionPower = 0.3f;
	public float tossingPower = 10f;
	
	private bool facingRight = true;
	private bool jump;
	/// <summary>
	/// True while the wand button is held: it blocks walking and jumping, and Update bleeds off
	/// horizontal speed.
	/// </summary>
	private bool lockPosition;
	private bool playWind;
	/// <summary>
	/// Lets the toss sound play once per hold; it is cleared when the button is released.
	/// </summary>
	private bool windTossPlay;

	private bool fireDeathFX;

	/// <summary>
	/// Set while inside a Fan trigger; it makes Update ease gravity below zero.
	/// </summary>
	private bool toggleGrav;
	
	// Raycast Stuff
	private Transform groundedEnd;
	private bool grounded;
	private bool onProp;


	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator>();
		windSound = Resources.Load("Sounds/WindBrownian") as AudioClip;
		jumpSound = Resources.Load("Sounds/Jump") as AudioClip;
		windToss = Resources.Load("Sounds/WindToss") as AudioClip;
		gotWandSound = Resources.Load("Sounds/gotWandSound") as AudioClip;

		groundedEnd = GameObject.Find("GROUND_DETECTOR").transform;
		// PlacePlayer, called next, reads save, so this lookup must come first.
		try{save = GameObject.FindGameObjectWithTag("SAVE").GetComponent<Save>();}catch{Debug.LogError("Save object not found!");}


		PlacePlayer();
	}

	/// <summary>
	/// Same death steps as the trap triggers: spawn the corpse, set playerDead so Save reloads the
	/// level two seconds later, hide the RigidbodyWand sprite if the wand was never picked up, and
	/// remove the player.
	/// </summary>
	public void KillPlayer()
	{
		fireDeathFX = true;
		
		GameObject.Find("ResetButton").GetComponent<UIButton>().isEnabled = false;
		Instantiate(deadCharacter, gameObject.transform.position, Quaternion.identity);
		save.playerDead = true;
		if(!hasWand)
			GameObject.Find("RigidbodyWand").GetComponent<SpriteRenderer>().enabled = false;
		Destroy(gameObject);
	}

	private void PlacePlayer()
	{
		// Checkpoint 0 is the level start; otherwise the player moves to the object named CP_ plus
		// the number, e.g. 2 gives CP_2.
		if(save.currentCheckPoint >= 1)
		{
			try
			{
				gameObject.transform.position = GameObject.Find("CP_"+save.currentCheckPoint.ToString()).transform.position;
			}
			catch{Debug.LogError("Checkpoint load failed!");}
		}
	}

	// Update is called once per frame
	void Update ()
	{
		Wand ();
		GroundDetection();

		// The key press is read here in Update, so the jump is queued and applied in FixedUpdate.
		if (Input.GetKeyDown (KeyCode.Space)) 
		{
			if(grounded || onProp)
			{
				if(!lockPosition)
				{
					jump = true;
				}
			}
		}

		if(toggleGrav)
		{
			// Eases gravity each frame by a fraction of 2 times deltaTime: toward -0.5 inside a
			// fan, so the player drifts up, and back toward 1 once outside.
			rigidbody2D.gravityScale = Mathf.Lerp(rigidbody2D.gravityScale, -0.5f, Time.deltaTime*2);		
		}

		if(!toggleGrav)
		{
			rigidbody2D.gravityScale = Mathf.Lerp(rigidbody2D.gravityScale, 1, Time.deltaTime*2);		
		}

		if (lockPosition) 
		{
			rigidbody2D.velocity = new Vector2(Mathf.Lerp(rigidbody2D.velocity.x, 0, Time.deltaTime*2), rigidbody2D.velocity.y);		
		}
	}

	private void Wand()
	{
		GameObject windObj = GameObject.Find ("WindSound");
		if (hasWand) {
			
			wand.SetActive(true);
			if(Input.GetKey(KeyCode.Mouse0))
			{

				// While the button is held, the glow's alpha swings back and forth between 0 and 1
				// over time.
				glow.renderer.material.color = new Color(1,1,1,Mathf.PingPong(Time.time,1));
				anim.SetBool("useWand",true);
				lockPosition = true;

				ManipulateObjects(false);
				if(!playWind)
				{
					windObj.audio.Stop();
					windObj.audio.volume = 1;
					windObj.audio.PlayOneShot(windSound);
					playWind = true;
				}

			}
			else
			{
				// MoveTowards(0, 1, deltaTime) returns deltaTime, so the glow drops to near-zero
				// alpha, about 0.017 at 60 fps.
				glow.renderer.material.color = new Color(1,1,1,Mathf.MoveTowards(0,1,Time.deltaTime));
				anim.SetBool("useWand",false);
				lockPosition = false;
				ManipulateObjects(true);

				if(playWind)
				{
					playWind = false;
				}
					
				// Fades the wind sound by 0.01 per frame after release; from full volume it takes
				// 100 frames to reach zero.
				windObj.audio.volume-=0.01f;
				windTossPlay = false;
			}
		}
		
		if(!hasWand)
		{
			wand.SetActive(false);
		}
	}

	private void ManipulateObjects(bool drop)
	{
		Vector3 v_target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		v_target.z = 0;
		
		
		// Any PropMove-tagged object lacking a Rigidbody2D gets one here, on every call.
		GameObject[] propsMove = GameObject.FindGameObjectsWithTag("PropMove");
		foreach(GameObject prop in propsMove)
		{
			if(prop.rigidbody2D == null)
			{
				prop.AddComponent<Rigidbody2D>();
			}
		}
		
		// On release, every prop gets its PropData mass back and normal gravity.
		if(drop == true)
		{
			foreach(GameObject prop in propsMove)
			{
				if(prop.GetComponent<PropData>() != null)
				{
					prop.rigidbody2D.mass = prop.GetComponent<PropData>().mass;		
				}
				prop.rigidbody2D.gravityScale = 1;
			}
		}
		else
		{
			foreach(GameObject prop in propsMove)
			{
				
				// A right-click press near the cursor tosses the prop horizontally toward the
				// cursor's side of the player, with a force of tossingPower times mass/2; e.g.
				// tossingPower 10 and mass 4 give 20.
				if(Input.GetKeyDown(KeyCode.Mouse1) && Vector2.Distance(prop.transform.position, v_target) < attractionPower)
				{
					// A prop without PropData is tossed by its body's own mass, as the drops keep it.
					float mass = prop.GetComponent<PropData>() != null ? prop.GetComponent<PropData>().mass : prop.rigidbody2D.mass;
					if(v_target.x >= gameObject.transform.position.x)
					{
						prop.rigidbody2D.AddForce(Vector2.right * tossingPower * (mass/2));
					}
					if(v_target.x < gameObject.transform.position.x)
					{
						prop.rigidbody2D.AddForce(Vector2.right * -tossingPower * (mass/2));
					}
					if(!windTossPlay)
					{
						audio.PlayOneShot(windToss);
						windTossPlay = true;
					}
				}
				else if(Vector2.Distance(prop.transform.position, v_target) < attractionPower && !Input.GetKeyDown(KeyCode.Mouse1))
				{
					// A prop held near the cursor has gravity turned off and is eased toward the
					// cursor by attractionPower/2 times deltaTime; e.g. 0.3 at 60 fps moves it
					// 0.25% of the gap per frame.
					prop.rigidbody2D.gravityScale = 0;
					prop.rigidbody2D.position = Vector2.Lerp(prop.transform.position, v_target, Time.deltaTime * (attractionPower/2));	
				}

				if(Vector2.Distance(prop.transform.position, v_target) >= attractionPower)
				{
					if(prop.GetComponent<PropData>() != null)
					{
						prop.rigidbody2D.mass = prop.GetComponent<PropData>().mass;		
					}
					prop.rigidbody2D.gravityScale = 1;
				}
				
			}
		}
	}

	// Fixed Update is called at a fixed rate
	void FixedUpdate ()
	{
		float move = Input.GetAxis ("Horizontal");
		if(lockPosition)
		{
			move = 0;
		}
		
		anim.SetFloat ("Speed", Mathf.Abs (move));
		
		if(!lockPosition)
		{
			// Sets x velocity directly, e.g. an axis value of 0.5 with maxSpeed 10 gives 5; y is
			// left to physics.
			rigidbody2D.velocity = new Vector2 (move * maxSpeed, rigidbody2D.velocity.y); 
		}
		if(move > 0 && !facingRight)
		{
			// ... flip the player.
			FlipFacing ();
		}
		else if(move < 0 && facingRight)
		{
			// ... otherwise if the player is facing right but the player is moving left...
			// ... flip the player.
			FlipFacing ();
		}
		
		if(jump == true)
		{
			// Inside FixedUpdate, deltaTime is the fixed step, so the push is jumpPower times that
			// step; with the 0.02 default this gives jumpPower/50.
			rigidbody2D.AddForce(Vector2.up * jumpPower * Time.deltaTime);
			audio.PlayOneShot(jumpSound);
			jump = false;
		}
	}
	
	void FlipFacing ()
	{
		facingRight = !facingRight;
		
		// Multiply the player's x local scale by -1.
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
	}

	void GroundDetection()
	{
		//cast a toggle line from the player to the below his feet and check if he's touching a collider
		Debug.DrawLine (gameObject.transform.position, groundedEnd.position, Color.green);
		//use grounded fot jumping, and onProp for when they jump on objects
		grounded = Physics2D.Linecast(gameObject.transform.position, groundedEnd.position, 1 << LayerMask.NameToLayer("Ground"));
		// Two linecasts to the detector, one masked to the Ground layer and one to PropMove, let
		// the player jump off both floors and props.
		onProp = Physics2D.Linecast(gameObject.transform.position, groundedEnd.position, 1 << LayerMask.NameToLayer("PropMove"));

	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.tag == "Wand")
		{
			Destroy(other.gameObject);
			audio.PlayOneShot(gotWandSound);
			hasWand = true;
		}

		if(other.gameObject.tag == "CheckPoint")
		{
			CheckPoint currentCP = other.GetComponent<CheckPoint>();
			// Only a checkpoint's first entry arms it; CheckPoint.Update then plays its effects.
			if(currentCP.triggered == false)
			{
				currentCP.triggered = true;
				currentCP.fireFX = true;
			}

		}

		if(other.gameObject.tag == "Enemy")
		{
			fireDeathFX = true;

			GameObject.Find("ResetButton").GetComponent<UIButton>().isEnabled = false;
			Instantiate(deadCharacter, gameObject.transform.position, Quaternion.identity);
			save.playerDead = true;
			if(!hasWand)
				GameObject.Find("RigidbodyWand").GetComponent<SpriteRenderer>().enabled = false;
			Destroy(gameObject);
		}
		if(other.gameObject.tag == "SpikeTrap")
		{
			fireDeathFX = true;
			
			GameObject.Find("ResetButton").GetComponent<UIButton>().isEnabled = false;
			Instantiate(deadCharacter, gameObject.transform.position, Quaternion.identity);
			save.playerDead = true;
			if(!hasWand)
				GameObject.Find("RigidbodyWand").GetComponent<SpriteRenderer>().enabled = false;
			Destroy(gameObject);
		}
		if(other.gameObject.tag == "FireTrap")
		{
			fireDeathFX =true;

			GameObject.Find("ResetButton").GetComponent<UIButton>().isEnabled = false;
			Instantiate(burntCharacter, gameObject.transform.position, Quaternion.identity);
			save.playerDead = true;
			if(!hasWand)
				GameObject.Find("RigidbodyWand").GetComponent<SpriteRenderer>().enabled = false;
			Destroy(gameObject);
		}
		if(other.gameObject.tag == "LEVEL_END")
		{
			try{GameObject.FindGameObjectWithTag("Transition").GetComponent<Transition>().fadeOut();}catch{Debug.LogError("Transition object not found!");}
		}

		if(other.gameObject.tag == "Fan")
		{
			// Fan zones only toggle the flag; Update does the gradual gravity change, and
			// OnTriggerExit2D clears the flag.
			toggleGrav = true;
		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if(other.gameObject.tag == "Fan")
		{
			toggleGrav = false;
		}
	}

	void updatetest()
	{
		float move = Input.GetAxis ("Horizontal");
		if (move > 0) {
			facingRight = true;		
		}
		if (move < 0) {
			facingRight = false;		
		}
	}

}
