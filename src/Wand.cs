using UnityEngine;

public class Wand : MonoBehaviour {
	//sprite for wand animation
	public GameObject star;
	private PlayerController pc;
	void Start() {}
	/// <summary>
	/// Runs every frame, so visibility and the collider always follow pc.hasWand, and the wand
	/// reappears if the player loses it.
	/// </summary>
	void Update () {
		// FindGameObjectWithTag returns null when no Player exists, and the resulting exception is
		// swallowed so pc keeps its last value.
		try{
			//grab player controller
			pc = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>(); 
		}
		catch{
			//if not currently in game skip getting player
		}
		//check for player controller and wand
		if((pc!=null)){
			if(pc.hasWand){
				//user has  wand hide object and sprite
				gameObject.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
				//wand animation sprite
				star.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
				// Disabling the collider stops a held wand from being touched again while hidden.
				gameObject.collider2D.enabled = false;
			}else{
				//user does not have wand make object and sprite visible
				gameObject.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
				//wand animation sprite
				star.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
				gameObject.collider2D.enabled = true;
			}
		}
	}
}
