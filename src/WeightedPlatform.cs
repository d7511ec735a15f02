/*
 * Shuttles between two marker objects at speed units per second once a Player-tagged collider
 * enters its trigger; nothing resets move afterwards.
 */
using UnityEngine;

public class WeightedPlatform : MonoBehaviour {

	public GameObject position01;
	public GameObject position02;
	public float weightThreshold;
	public float speed;
	private bool move=false;
	private bool movingPositive=true;

	// Update is called once per frame
	void Update () {
		if(move){
			if(movingPositive){
				transform.position = Vector2.MoveTowards (transform.position, position02.transform.position, Time.deltaTime * speed);
				// MoveTowards lands exactly on target when the step covers the gap, so distance
				// reaches zero.
				if(Vector2.Distance(transform.position,position02.transform.position) <=0){
					movingPositive=false;
				}
			}
			// A plain if, not else, so the turnaround frame also starts the return leg.
			if(!movingPositive){
				transform.position = Vector2.MoveTowards (transform.position, position01.transform.position, Time.deltaTime * speed);
				if(Vector2.Distance(transform.position,position01.transform.position) <=0){
					movingPositive=true;
				}
			}
		}
	}
	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.tag == "Player"){
			move=true;
		}
	}
}
