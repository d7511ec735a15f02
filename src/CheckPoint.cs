/*
 * Once the player sets fireFX, each frame shows the flag and slides it toward flagGoto. It also
 * plays the sound once and may advance the save's checkpoint count.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour
{
	public int checkPointNumber;
	public bool fireFX;
	public bool triggered;
	public bool triggeredPreviously;
	public GameObject flag;
	public Transform flagGoto;
	public AudioClip cpSound;

	private bool soundlock;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(fireFX)
		{
			flag.GetComponent<SpriteRenderer>().color = Color.white;
			flag.transform.position = Vector2.MoveTowards(flag.transform.position, flagGoto.position, Time.deltaTime*3);

			if(!soundlock && !triggeredPreviously)
			{
				soundlock = true;
				audio.PlayOneShot(cpSound);
				// The count advances by one only while it is below this checkpoint's number; a
				// save at 1 reached by checkpoint 3 becomes 2.
				if(GameObject.FindGameObjectWithTag("SAVE").GetComponent<Save>().currentCheckPoint < checkPointNumber)
				{
					GameObject.FindGameObjectWithTag("SAVE").GetComponent<Save>().currentCheckPoint++;
				}
			}
		}
	}
}
