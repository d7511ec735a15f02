/*
 * Keeps one persistent game state across scene loads: checkpoint, death flag and death count. Each
 * frame it updates the death labels and, two seconds after a death, reloads the current scene;
 * NextLevel moves on by build index.
 */
using UnityEngine;

public class Save : MonoBehaviour
{
	public static Save saveState;


	public bool playerDead;
	public GameObject character;
	public GameObject wand;
	public int playerDeaths;
	private float respawnTimer;

	public int currentCheckPoint;

	public bool startTransitionFired;
	
	// Use this for initialization
	void Awake ()
	{
		// A copy created by a later scene load finds saveState already set and destroys itself, so
		// the first instance survives.
		DontDestroyOnLoad (gameObject); //saves last loaded state of the game
		
		if (saveState == null) 
		{
			saveState = this;
		}
		if(saveState != this)
		{
			DestroyImmediate(gameObject);
		}

	}
	
	public void NextLevel()
	{
		startTransitionFired = false;
		currentCheckPoint = 0;
		// Scene 6 is the last; from there, play returns to scene 1-1 with the death count reset.
		if(Application.loadedLevel != 6)
		{	
			Application.LoadLevel(Application.loadedLevel+1);
		}
		else
		{
			playerDeaths = 0;
			Application.LoadLevel("1-1");
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}

		if(Application.loadedLevel <= 4 && Application.loadedLevel != 0)
		{
			try{GameObject.FindGameObjectWithTag("deathCount").GetComponent<UILabel>().text = ":"+playerDeaths.ToString();}catch{}
		}


		if(Application.loadedLevel == 6)
		{
			// The singular wording is used only for exactly one death.
			if(playerDeaths != 1)
			{
				try{GameObject.Find("usedPaperTxt").GetComponent<UILabel>().text = "You used "+playerDeaths.ToString()+" sheets of paper!";}catch{};
			}
			else
			{
				try{GameObject.Find("usedPaperTxt").GetComponent<UILabel>().text = "You used "+playerDeaths.ToString()+" sheet of paper!";}catch{};
			}
		}
		
		if(playerDead)
		{
			respawnTimer += Time.deltaTime;
			if(respawnTimer >= 2)
			{
				respawnTimer = 0;
				playerDead = false;
				playerDeaths ++;
				Application.LoadLevel(Application.loadedLevel);
				Destroy(GameObject.FindGameObjectWithTag("CamTrack"));
				
			}
		}
	}
}
