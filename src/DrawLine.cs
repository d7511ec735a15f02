/*
 * Draws a line from position01 to position02; the start point is set once in Start, while the end
 * point is updated each frame.
 */
using UnityEngine;

public class DrawLine : MonoBehaviour
{
	public Transform position01;
	public Transform position02;
	
	
	private LineRenderer lr;
	private float distance;

	// Use this for initialization
	void Start ()
	{
		lr = gameObject.GetComponent<LineRenderer>();
		lr.SetPosition(0, position01.position);
		lr.SetWidth(0.1f,0.1f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		distance = Vector3.Distance(position01.position, position02.position);
		// p1 minus distance times the unit vector from p2 to p1 equals p2, so the end point lands
		// on position02.
		Vector3 direction = (-distance * Vector3.Normalize(position01.position-position02.position)) + position01.position;
		lr.SetPosition(1, direction);
	}
}
