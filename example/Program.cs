// Does the host's part: it lays out the levels in code, as their scenes would, and plays frames
// from standard input. Each line: a number of frames, then the keys held during them
// (KeyCode names) and, optionally, the mouse position in pixels.
using System;
using System.Collections.Generic;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Seconds per simulated frame, so 50 frames make one second of play.
	/// </summary>
	const float FrameTime = 0.02f;

	/// <summary>
	/// Registers the six levels and loads the first. Then each input line replaces the held keys,
	/// runs its frames and prints one status line, until input ends or a script quits.
	/// </summary>
	static void Main()
	{
		for (int index = 1; index <= 4; index++)
		{
			Host.Level(index, "1-" + index, PlayLevel);
		}
		Host.Level(5, "Finale", Finale);
		Host.Level(6, "End", End);
		Application.LoadLevel("1-1");
		// LoadLevel only marks the level as pending. This step lays it out at its end, so the
		// first input line already finds it in place.
		Host.Step(FrameTime);

		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			// For "25 RightArrow Space 400 300", right and space are held, with the mouse at (400,
			// 300), for 25 frames, which is half a second.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				continue;
			}
			// A key stays held only while each line names it. A key named on two lines in a row
			// gives no second key-down.
			Input.held.Clear();
			List<float> mouse = new List<float>();
			for (int i = 1; i < words.Length; i++)
			{
				float pixel;
				// Each word that parses as a number goes to the mouse. Any other word must be a
				// KeyCode name, or Enum.Parse throws.
				if (float.TryParse(words[i], out pixel))
				{
					mouse.Add(pixel);
				}
				else
				{
					Input.held.Add(Enum.Parse<KeyCode>(words[i]));
				}
			}
			// The mouse moves only when exactly two numbers are given; otherwise it keeps its last
			// position.
			if (mouse.Count == 2)
			{
				Input.mousePosition = new Vector3(mouse[0], mouse[1], 0);
			}
			for (int frame = int.Parse(words[0]); frame > 0 && !Host.quit; frame--)
			{
				Host.Step(FrameTime);
			}
			// Looked up after the frames because a level load replaces the player. Levels without
			// one, such as the finale, print gone.
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			Console.WriteLine("level {0} \"{1}\", player {2}, wand {3}, checkpoint {4}, deaths {5}", Application.loadedLevel, Application.loadedLevelName,
				player == null ? "gone" : string.Format("({0:0.00}, {1:0.00})", player.transform.position.x, player.transform.position.y),
				player != null && player.GetComponent<PlayerController>().hasWand, Save.saveState.currentCheckPoint, Save.saveState.playerDeaths);
		}
	}

	/// <summary>
	/// The position is set before parenting, so x and y are world coordinates. The parent then
	/// carries the child along when it moves.
	/// </summary>
	static GameObject Make(string name, string tag, float x, float y, GameObject parent = null)
	{
		GameObject made = new GameObject(name) { tag = tag };
		made.transform.position = new Vector3(x, y, 0);
		if (parent != null)
		{
			made.transform.parent = parent.transform;
		}
		return made;
	}

	static GameObject Trigger(GameObject made)
	{
		made.AddComponent<BoxCollider2D>().isTrigger = true;
		return made;
	}

	// What every level has: the save and the fade with its title card.
	static void SaveAndTransition()
	{
		Make("Save", "SAVE", 0, 0).AddComponent<Save>();
		GameObject fade = Make("Transition", "Transition", 0, 0);
		fade.AddComponent<GUITexture>();
		Transition transition = fade.AddComponent<Transition>();
		transition.fadeInColor = transition.fadeOutColor = new Color(0, 0, 0, 1);
		transition.fadeSpeed = 2;
		// As a child of the fade object, the title card is destroyed with it.
		transition.levelTitle = Make("LevelTitle", "Untagged", 0, 0, fade);
	}

	// Along x: LEVEL_END, the fan above the path, a prop, the start, the wand, the checkpoint, the spikes.
	static void PlayLevel()
	{
		SaveAndTransition();
		GameObject ui = Make("UI Root", "UI", 0, 0);
		Make("deathCount", "deathCount", 0, 0, ui).AddComponent<UILabel>();
		Make("ResetButton", "Untagged", 0, 0, ui).AddComponent<UIButton>();
		Make("WindSound", "Untagged", 0, 0).AddComponent<AudioSource>();

		// Ground 40 wide and 1 thick at y -1: its top, at y -0.5, meets the bottom of the player's
		// 1 by 1 box at the origin.
		GameObject ground = Make("Ground", "Untagged", 0, -1);
		ground.layer = LayerMask.NameToLayer("Ground");
		ground.AddComponent<BoxCollider2D>().size = new Vector2(40, 1);

		GameObject player = Make("Player", "Player", 0, 0);
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<BoxCollider2D>();
		player.AddComponent<Animator>();
		player.AddComponent<AudioSource>();
		PlayerController controller = player.AddComponent<PlayerController>();
		Make("GROUND_DETECTOR", "Untagged", 0, -1, player);
		Make("CamTrack", "CamTrack", 0, 0, player);
		controller.wand = Make("wand", "Untagged", 0.5f, 0, player);
		controller.glow = Make("glow", "Untagged", 0, 0, player);
		controller.glow.AddComponent<SpriteRenderer>();
		// Prefab takes these out of the level's objects, so only copies made from them by
		// Instantiate are found and run.
		controller.deadCharacter = Host.Prefab(new GameObject("deadCharacter"));
		controller.burntCharacter = Host.Prefab(new GameObject("burntCharacter"));

		GameObject camera = Make("Main Camera", "MainCamera", 0, 0);
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraTracker>().trackingSpeed = 5;

		GameObject pickup = Trigger(Make("RigidbodyWand", "Wand", 3, 0));
		pickup.AddComponent<SpriteRenderer>();
		GameObject star = Make("star", "Untagged", 3, 0.5f, pickup);
		star.AddComponent<SpriteRenderer>();
		pickup.AddComponent<Wand>().star = star;

		GameObject prop = Make("Box", "PropMove", -4, 0);
		prop.layer = LayerMask.NameToLayer("PropMove");
		prop.AddComponent<BoxCollider2D>();
		prop.AddComponent<PropData>().mass = 2;

		GameObject checkPoint = Trigger(Make("CheckPoint", "CheckPoint", 6, 0));
		checkPoint.AddComponent<AudioSource>();
		CheckPoint cp = checkPoint.AddComponent<CheckPoint>();
		cp.checkPointNumber = 1;
		cp.flag = Make("flag", "Untagged", 6, 0.5f, checkPoint);
		cp.flag.AddComponent<SpriteRenderer>();
		cp.flagGoto = Make("flagGoto", "Untagged", 6, 2, checkPoint).transform;
		Make("CP_1", "Untagged", 6, 0);

		Trigger(Make("Spikes", "SpikeTrap", 10, 0));
		Trigger(Make("Fan", "Fan", -7, 4));
		Trigger(Make("LEVEL_END", "LEVEL_END", -10, 0));
	}

	static void Finale()
	{
		SaveAndTransition();
		Make("Finale", "Untagged", 0, 0).AddComponent<FinaleSequence>().delay = 3;
	}

	static void End()
	{
		SaveAndTransition();
		Make("usedPaperTxt", "Untagged", 0, 0).AddComponent<UILabel>();
	}
}
