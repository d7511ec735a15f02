/*
 * Breaks the object into maxAmount pieces with random sizes and scattered physics, then destroys
 * the original.
 */
using UnityEngine;

public class SpawnSmallerOnDestroy : MonoBehaviour
{
	public GameObject objectToSpawn;
	public int maxAmount;
	public float maxSize;
	public float minSize;

	public void BreakApart()
	{
		for (int i = 0; i < maxAmount; i++) 
		{
			GameObject gameObjectClone = Instantiate(objectToSpawn, gameObject.transform.position, Quaternion.identity) as GameObject;
			float randSize = Random.Range(minSize, maxSize);
			gameObjectClone.transform.localScale = new Vector3(randSize, randSize, 1);
			if (gameObjectClone.rigidbody2D == null)
			{
				gameObjectClone.AddComponent("Rigidbody2D");
			}
			gameObjectClone.rigidbody2D.AddTorque(Random.Range(0f, 100f));
			// Each axis gets a random factor between -1 and 1 times an integer from 0 to 4999,
			// since the int form of Random.Range excludes its upper bound.
			gameObjectClone.rigidbody2D.AddForce(new Vector2(Random.Range(-1f,1f) * Random.Range(0,5000), Random.Range(-1f,1f) * Random.Range(0,5000)));
		}
		Destroy(gameObject);
	}
}
