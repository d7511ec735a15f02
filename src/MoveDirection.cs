/*
 * Moves the object each frame along one axis at speed units per second, directly through its
 * transform, with no physics.
 */
using UnityEngine;

public class MoveDirection : MonoBehaviour
{
	public float speed;
	public ForceDirections direction;

	// Update is called once per frame
	void Update ()
	{
		switch(direction)
		{
			case ForceDirections.UP:
				// Scaling by Time.deltaTime makes the rate independent of frame rate; e.g. speed 4
				// covers 4 units a second.
				gameObject.transform.position += Vector3.up * speed * Time.deltaTime;
				break;
			case ForceDirections.DOWN:
				gameObject.transform.position += Vector3.down * speed * Time.deltaTime;
				break;
			case ForceDirections.LEFT:
				gameObject.transform.position += Vector3.left * speed * Time.deltaTime;
				break;
			case ForceDirections.RIGHT:
				gameObject.transform.position += Vector3.right * speed * Time.deltaTime;
				break;
		}
	}
}
