using UnityEngine;

public class FinaleSequence : MonoBehaviour
{
	public float delay;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () {


		delay -= Time.deltaTime;
		// Once delay runs out, fadeOut is called again every later frame.
		if(delay <= 0)
		{
			try{GameObject.FindGameObjectWithTag("Transition").GetComponent<Transition>().fadeOut();}catch{Debug.LogError("Transition object not found!");}
		}
	}
}
