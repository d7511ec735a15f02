/*
 * Keeps one delayed spawn in flight at a time, cycling through spawnLocations.
 */
using UnityEngine;
using System.Collections;

public class Spawner : MonoBehaviour
{
	public GameObject objectToSpawn;
	public float delay;
	public Transform[] spawnLocations;
	public float destroyAfter;

	private bool spawned;
	private int index;

	// Update is called once per frame
	void Update ()
	{
		if(!spawned)
		{
			StartCoroutine(Spawn(delay));
			spawned = true;
			// index advances before the coroutine's delay ends, so with three locations the spawns
			// go to 1, 2, 0, 1 and so on.
			if(index < spawnLocations.Length-1)
			{
				index++;
			}
			else
			{
				index = 0;
			}

		}
	}

	private IEnumerator Spawn(float d)
	{
		yield return new WaitForSeconds(d);
		GameObject go = Instantiate(objectToSpawn, spawnLocations[index].position, Quaternion.identity) as GameObject;
		Destroy(go, destroyAfter);
		spawned = false;


	}
}
