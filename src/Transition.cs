using UnityEngine;

/// <summary>
/// Fades in on level load until startTransitionFired is set, then fades to opaque on fadeOut and
/// calls save.NextLevel.
/// </summary>
public class Transition : MonoBehaviour {
	//Used for scene transitions and level intros
	//The GObject which has this script should have a GUITexture component attached.
	//You don't need to modify any scripts to use a level title. Just have it display a full screen level card with the name of the level.

	public Color fadeInColor;	//the color this gui texture will be when we first load it. Usually this will just be black.
	public Color fadeOutColor;	//the color this gui texture will take when this script is told to fade out.
	public float fadeSpeed;		//How fast do we switch between different alpha levels of the color?
	private bool startFadeOut;	//are we supposed to fade out right now?
	private Save save;			//just a reference to the save component. The save component holds the next level to be loaded
	private GUITexture gt;		//a reference to the component that this script is attached to.
	public GameObject levelTitle;	//The title card for this level. It will display until we've fully faded in.
	private float fade;			//how much have we faded so far? Form [0-1]. where 1 means we have no more alpha (transparent)
	private bool lockFade;		//have we already started the fade out transition? (the transparent -> opaque transition that takes us to the next level).


	// Use this for initialization
	void Start () {
		// If no SAVE object exists the error is only logged, and the use of save just below will
		// still fail.
		try{
			//find the save object, making sure its there in the first place.
			save=GameObject.FindGameObjectWithTag("SAVE").GetComponent<Save>();
		}catch{
			Debug.LogError("Transition script wants save componenet! Save not found!");
		}
		//get our GUI texture
		gt=gameObject.GetComponent<GUITexture>();
		//Once the scene loads and this script runs again, we want to do a transition to uncover the previous level
		if(!save.startTransitionFired){
			// Only on the first load of a level, so a later Start does not darken an already
			// revealed screen.
			gt.color=fadeInColor;
		}
	}
	
	// Update is called once per frame
	void Update () {
		//If we haven't fully faded into this level yet, then we need to keep our title card
		if(!save.startTransitionFired){
			if(levelTitle!=null){
				levelTitle.SetActive(true);
			}
			//this does the fade from black to transparent
			gt.color = Color.Lerp(gt.color,new Color(gt.color.r,gt.color.g,gt.color.b,0),Time.deltaTime*fadeSpeed);
			//have we finished the fade? (the true amount of alpha is like 0.000609 or something, and they look the same to our eyes)
			if(gt.color.a <= 0.01f){
				//artificially make the alpha 0
				gt.color = new Color(gt.color.r,gt.color.g,gt.color.b,0);
				//we won't do the starting transition anymore for the rest of this level load.
				save.startTransitionFired=true;
				if(levelTitle!=null){
					//make it not draw our level title card since we want to be able to see the level now
					levelTitle.SetActive(false);
				}
			}
		}
		
		//Are we supposed to go to the next level? if so, fade out
		if(startFadeOut){
			//get the UI element. We usually want to disable it.
			GameObject temp=GameObject.FindGameObjectWithTag("UI");
			//are we in a level? is there an actual UI?
			if(temp!=null){
				// Runs every frame while fading out, hiding the UI again in case it reappears.
				temp.SetActive(false);
			}
			//this does a fade from our current alpha (hopefully 0 but not required) to opaque black
			gt.color = Color.Lerp(gt.color,new Color(gt.color.r,gt.color.g,gt.color.b,1),Time.deltaTime*fadeSpeed);
			//The lerp only approaches the goal color, so we need to check when we are close to 1
			if(gt.color.a >= 0.99f){
				//go to the next level
				save.NextLevel();
			}
		}
	}
	
	/// <summary>
	/// lockFade makes repeat calls do nothing, so the fade restarts from alpha 0 only once per
	/// level.
	/// </summary>
	public void fadeOut(){
		if(!lockFade){
			// Alpha starts at 0 so the fade-out color rises from transparent rather than jumping
			// to opaque.
			gt.color = new Color(fadeOutColor.r,fadeOutColor.g,fadeOutColor.b, 0);
			startFadeOut=true;
			lockFade=true;
		}
	}
}
