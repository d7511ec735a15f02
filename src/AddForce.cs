/*
 * Gives the object's Rigidbody2D one push in Start along the chosen ForceDirections axis, scaled
 * by forceToAdd, and optionally a spin. If there is no body, it logs an error instead.
 */
using UnityEngine;

public class AddForce : MonoBehaviour
{
	public float forceToAdd;
	public bool addTorque;
	public ForceDirections forceDirection;
	
	
	// Use this for initialization
	void Start ()
	{
		if (rigidbody2D == null)
		{
			Debug.LogError("No Rigidbody to add force to!");
		}
		else
		{
			switch (forceDirection)
			{
				case ForceDirections.UP:
					// Up and right spin with negative torque (clockwise), while down and left spin
					// with positive torque, each at half the force; e.g. forceToAdd 10 gives a
					// torque of -5 or +5.
					rigidbody2D.AddForce(Vector2.up * forceToAdd);
					if(addTorque)
					{
						rigidbody2D.AddTorque(-forceToAdd/2);
					}
					break;
				case ForceDirections.DOWN:
					rigidbody2D.AddForce(new Vector2(0,-1) * forceToAdd);
					if(addTorque)
					{
						rigidbody2D.AddTorque(forceToAdd/2);
					}
					break;
				case ForceDirections.LEFT:
					rigidbody2D.AddForce(new Vector2(-1,0) * forceToAdd);
					if(addTorque)
					{
						rigidbody2D.AddTorque(forceToAdd/2);
					}
					break;
				case ForceDirections.RIGHT:
					rigidbody2D.AddForce(Vector2.right * forceToAdd);
					if(addTorque)
					{
						rigidbody2D.AddTorque(-forceToAdd/2);
					}
					break;
			}
		}
	}
}
