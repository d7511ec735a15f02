/*
 * While fire is set, spawns a projectile every delay seconds, hands it the direction used by
 * MoveDirection, rotates it to match and schedules its destruction.
 */
using UnityEngine;

public class Launcher : MonoBehaviour
{
	public GameObject projectile;
	public float delay;
	public float destroyAfter;
	public ForceDirections direction;

	/// <summary>
	/// Starts at zero, so the first shot comes on the first frame; it holds its value while fire is
	/// false.
	/// </summary>
	private float countDown;
	public bool fire = true;

	// Update is called once per frame
	void Update ()
	{
		if(fire)
		{
			if(countDown <= 0)
			{
				countDown = delay;
				// A missing projectile, or a clone without MoveDirection, lands in the catch and
				// is logged.
				try
				{
					GameObject projectileClone = Instantiate(projectile, gameObject.transform.position, Quaternion.identity) as GameObject;
					projectileClone.GetComponent<MoveDirection>().direction = direction;
					switch(direction)
					{
						case ForceDirections.UP:
							projectileClone.transform.Rotate(new Vector3(0,0,90));
							break;
						case ForceDirections.DOWN:
							projectileClone.transform.Rotate(new Vector3(0,0,-90));
							break;
						case ForceDirections.LEFT:
							projectileClone.transform.Rotate(new Vector3(0,0,180));
							break;
						case ForceDirections.RIGHT:
							projectileClone.transform.Rotate(new Vector3(0,0,0));
							break;
					}
					Destroy(projectileClone, destroyAfter);
				}
				catch
				{
					Debug.LogError("No projectile added!");
				}
			}
			else
			{
				countDown = countDown - Time.deltaTime;
			}
		}
	}
}
