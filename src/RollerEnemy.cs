/*
 * Rolls back and forth between pos01 and pos02 until a prop hits it hard enough, then dies: it
 * gains a Rigidbody2D and an upward push, plays its sound once and is removed five seconds later.
 * bothToDie decides whether mass and speed must both pass their thresholds or either one suffices.
 */
using UnityEngine;

public class RollerEnemy : MonoBehaviour
{
	public float massThresh;
		
	public float velocityThresh;
	public float speed;
	public GameObject pos01;
	public GameObject pos02;
	/// <summary>
	/// False means heading to pos01; true means heading to pos02.
	/// </summary>
	private bool isRight;
	public bool dead;
	private bool deathSoundFired;
	public AudioClip deathSound;
	public bool bothToDie;

	// Update is called once per frame
	void Update ()
	{
		if(!dead)
		{
			Movement();
		}
		
		if(dead)
		{
			Destroy(gameObject, 5);
			if(!deathSoundFired)
			{
				audio.PlayOneShot(deathSound);
				deathSoundFired = true;
			}
		}
	}
	
	void Movement()
	{
		
		if(!isRight)
		{
			// Spins at speed times 20 degrees per second, e.g. 40 for speed 2, while MoveTowards
			// advances at speed units per second.
			gameObject.transform.Rotate(Vector3.forward * speed * Time.deltaTime * 20);
			gameObject.transform.position = Vector2.MoveTowards(gameObject.transform.position, pos01.transform.position, Time.deltaTime * speed);
			// MoveTowards stops exactly on the target, so the distance reaches zero on arrival and
			// the flip triggers.
			if(Vector2.Distance(gameObject.transform.position, pos01.transform.position) <= 0)
			{
				
				FlipFacing();
			}
		}
		
		if(isRight)
		{
			gameObject.transform.Rotate(Vector3.back * speed * Time.deltaTime * 20);
			gameObject.transform.position = Vector2.MoveTowards(gameObject.transform.position, pos02.transform.position, Time.deltaTime * speed);
			if(Vector2.Distance(gameObject.transform.position, pos02.transform.position) <= 0)
			{
				FlipFacing();
			}
		}
	}
	
	void FlipFacing ()
	{
		isRight = !isRight;
		
		
		// Multiply the x local scale by -1.
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.GetComponent<PropData>() != null)
		{
			PropData prop = other.gameObject.GetComponent<PropData>();
			if(!bothToDie)
			{
				// Either test kills: with massThresh 5 and velocityThresh 3, a mass-2 prop moving
				// at x speed 4 still does.
				if(prop.mass >= massThresh || Mathf.Abs(other.gameObject.rigidbody2D.velocity.x) >= velocityThresh)
				{
					dead = true;
					gameObject.AddComponent<Rigidbody2D>();
					rigidbody2D.AddForce(Vector2.up * 400);
					gameObject.layer = 10;
					SpawnSmallerOnDestroy breaker = other.gameObject.GetComponent<SpawnSmallerOnDestroy>();
					if(breaker != null)
					{
						breaker.BreakApart();
					}
				}
			}
			// Here both the mass and the horizontal speed must reach their thresholds.
			if(bothToDie && prop.mass >= massThresh)
			{
				if(Mathf.Abs(other.gameObject.rigidbody2D.velocity.x) >= velocityThresh)
				{
					dead = true;
					gameObject.AddComponent<Rigidbody2D>();
					rigidbody2D.AddForce(Vector2.up * 400);
					gameObject.layer = 10;
					SpawnSmallerOnDestroy breaker = other.gameObject.GetComponent<SpawnSmallerOnDestroy>();
					if(breaker != null)
					{
						breaker.BreakApart();
					}
				}
			}
		}
	}
}
