/*
 * Sets the particle system renderer's sorting layer and order once at start; any exception, such
 * as a missing particle system, is logged with the object's name.
 */
using UnityEngine;

public class ParticleSortingLayer : MonoBehaviour
{
	public string sortingLayer;
	public int orderInLayer;
		
	// Use this for initialization
	void Start ()
	{
		try
		{
			particleSystem.renderer.sortingLayerName = sortingLayer;
			particleSystem.renderer.sortingOrder = orderInLayer;
		}
		catch
		{
			Debug.Log("No such sorting layer or invalid level on "+this.name);
		}
		
	}
}
