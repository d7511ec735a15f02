using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test lays out only what the scripts under test look up, as a scene would, and runs frames.
public abstract class Scene
{
	protected StringWriter log = new StringWriter();
	protected GameObject player, pickup, star;
	protected PlayerController controller;

	protected Scene()
	{
		Host.Reset();
		Console.SetOut(log);
	}

	protected static GameObject Make(string name, string tag = "Untagged", float x = 0, float y = 0, GameObject parent = null)
	{
		GameObject made = new GameObject(name) { tag = tag };
		made.transform.position = new Vector3(x, y, 0);
		if (parent != null)
		{
			made.transform.parent = parent.transform;
		}
		return made;
	}

	protected static GameObject Trigger(GameObject made)
	{
		made.AddComponent<BoxCollider2D>().isTrigger = true;
		return made;
	}

	protected static void Run(int frames, params KeyCode[] keys)
	{
		Input.held = new HashSet<KeyCode>(keys);
		for (int i = 0; i < frames; i++)
		{
			Host.Step(0.02f);
		}
	}

	// Registers the layout as level 1 and loads it; its scripts have started on return.
	protected static void Load(Action layout)
	{
		Host.Level(1, "1-1", layout);
		Application.LoadLevel(1);
		Run(2);
	}

	protected static void MakeSave()
	{
		Make("Save", "SAVE").AddComponent<Save>();
	}

	// The player and what its scripts look up, the wand pickup far to the right and CP_1 at x 5.
	protected void PlayLevel()
	{
		MakeSave();
		Make("ResetButton").AddComponent<UIButton>();
		Make("WindSound").AddComponent<AudioSource>();
		Make("Main Camera", "MainCamera").AddComponent<Camera>();
		Make("CP_1", x: 5);
		pickup = Trigger(Make("RigidbodyWand", "Wand", 50));
		pickup.AddComponent<SpriteRenderer>();
		star = Make("star", x: 50, parent: pickup);
		star.AddComponent<SpriteRenderer>();
		pickup.AddComponent<Wand>().star = star;
		player = Make("Player", "Player");
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<BoxCollider2D>();
		player.AddComponent<Animator>();
		player.AddComponent<AudioSource>();
		controller = player.AddComponent<PlayerController>();
		Make("GROUND_DETECTOR", y: -1, parent: player);
		controller.wand = Make("wand", parent: player);
		controller.glow = Make("glow", parent: player);
		controller.glow.AddComponent<SpriteRenderer>();
		controller.deadCharacter = Host.Prefab(new GameObject("deadCharacter"));
		controller.burntCharacter = Host.Prefab(new GameObject("burntCharacter"));
	}

	protected static Transition Fade(Color fadeInColor)
	{
		GameObject fade = Make("Transition", "Transition");
		fade.AddComponent<GUITexture>();
		Transition transition = fade.AddComponent<Transition>();
		transition.fadeInColor = fadeInColor;
		transition.fadeOutColor = new Color(0, 0, 0, 1);
		transition.fadeSpeed = 10;
		transition.levelTitle = Make("title");
		return transition;
	}
}
