using UnityEngine;

/// <summary>
/// Removes itself on any trigger contact except with objects tagged Player, so it passes through
/// the shooter.
/// </summary>
public class Fireball : MonoBehaviour {
	//we need to destroy the fireball when it collides with anything
	//it must have a boxCollider2D and a rigidbody2d attached so that it can be destroyed

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.tag!="Player")	//ignore the player
		{
			Destroy(gameObject);
		}
	}
}
