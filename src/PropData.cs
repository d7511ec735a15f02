/*
 * Ensures a Rigidbody2D exists at start and copies mass into it; other scripts also read mass from
 * here.
 */
using UnityEngine;

public class PropData : MonoBehaviour
{
	public float mass = 1;


	// Use this for initialization
	void Start ()
	{
		if(rigidbody2D == null)
		{
			gameObject.AddComponent<Rigidbody2D>();
		}

		rigidbody2D.mass = mass;
	}
}
