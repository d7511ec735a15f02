/*
 * Eases the camera each frame toward the object tagged CamTrack, keeping its x and y and sitting
 * 17 units back on z.
 */
using UnityEngine;

public class CameraTracker : MonoBehaviour {

	public Transform target;
	public float trackingSpeed;
	



	// Update is called once per frame
	void Update () {
		
		// If nothing is tagged CamTrack, reading .transform throws, the empty catch swallows it,
		// and target keeps its last value.
		try{
			target = GameObject.FindGameObjectWithTag("CamTrack").transform;
		}
		catch{}

		if(target != null){

			float x = target.position.x;
			float z = target.position.z-17;
			float y =  target.position.y;

			Vector3 pos = new Vector3(x,y,z);
			transform.position = Vector3.Lerp(transform.position, pos, trackingSpeed * Time.deltaTime);

		}

	}


}
