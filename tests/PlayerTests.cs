/*
 * Drives the player controller through a loaded play level and checks what keys, mouse buttons,
 * the wand pickup, traps, checkpoints and fans do to it. Each test loads the layout from Scene,
 * sets input or state, steps frames of 0.02 seconds with Run, and asserts on positions, bodies,
 * renderers, played clips and the shared save state. Keys passed to Run stay held for all of its
 * frames, and a Run with no keys releases them.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : Scene
{
	// The mouse in pixels over a world point, with the camera at the origin (60 pixels a unit).
	static void Aim(float x, float y)
	{
		// Aim(0.7f, 0.7f), for example, puts the mouse at (442, 342).
		Input.mousePosition = new Vector3(400 + x * 60, 300 + y * 60, 0);
	}

	static GameObject Prop(float x, float y, float mass)
	{
		// The tests read the PropData mass back after a drop.
		GameObject prop = Make("prop", "PropMove", x, y);
		prop.AddComponent<PropData>().mass = mass;
		return prop;
	}

	[Fact]
	public void ArrowKeysRunAndTurnThePlayer()
	{
		Load(PlayLevel);
		Run(10, KeyCode.RightArrow);
		Assert.True(player.transform.position.x > 1);
		Run(1, KeyCode.LeftArrow);
		Assert.Equal(-1, player.transform.localScale.x);
	}

	[Theory]
	[InlineData("Ground", true)]
	[InlineData("PropMove", true)]
	[InlineData(null, false)]
	public void SpaceJumpsOnlyFromGroundOrAProp(string layer, bool jumps)
	{
		Load(PlayLevel);
		if (layer != null)
		{
			// The floor sits at y -1, where the player's GROUND_DETECTOR child is, so only its
			// layer decides the jump; with no floor the player must not rise.
			Make("floor", y: -1).AddComponent<BoxCollider2D>().gameObject.layer = LayerMask.NameToLayer(layer);
		}
		Run(2, KeyCode.Space);
		Assert.Equal(jumps, player.rigidbody2D.velocity.y > 0);
	}

	[Fact]
	public void TouchingTheWandTakesIt()
	{
		Load(PlayLevel);
		// The pickup moves from x 50 onto the player so that the trigger overlaps on the next
		// frame.
		pickup.transform.position = new Vector3(0.5f, 0, 0);
		Run(1);
		Assert.True(pickup == null);
		Assert.True(controller.hasWand);
		Assert.Contains(player.audio.played, clip => clip.name == "gotWandSound");
	}

	[Fact]
	public void WandPickupShowsOnlyWhileThePlayerLacksIt()
	{
		Load(PlayLevel);
		controller.hasWand = true;
		Run(1);
		// With the wand held, the pickup and its star must be fully transparent and the pickup's
		// collider off; clearing hasWand brings both back.
		Assert.Equal(0, pickup.GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(0, star.GetComponent<SpriteRenderer>().color.a);
		Assert.False(pickup.collider2D.enabled);
		controller.hasWand = false;
		Run(1);
		Assert.Equal(1, pickup.GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(1, star.GetComponent<SpriteRenderer>().color.a);
		Assert.True(pickup.collider2D.enabled);
	}

	[Fact]
	public void HoldingMouse0PullsANearPropAndLettingGoDropsIt()
	{
		Load(PlayLevel);
		controller.hasWand = true;
		// Only the prop near the cursor at (0.7, 0.7) must be pulled, rising with gravity off; the
		// prop at (3, 3) keeps gravity 1.
		GameObject near = Prop(0.6f, 0.6f, 3), far = Prop(3, 3, 3);
		Aim(0.7f, 0.7f);
		Run(5, KeyCode.Mouse0);
		Assert.Equal(0, near.rigidbody2D.gravityScale);
		Assert.True(near.transform.position.x > 0.6f && near.transform.position.y > 0.6f);
		Assert.Equal(1, far.rigidbody2D.gravityScale);
		Assert.True(player.GetComponent<Animator>().GetBool("useWand"));
		// Mass 9 set before release must give way to the PropData mass of 3 once the prop drops.
		near.rigidbody2D.mass = 9;
		Run(1);
		Assert.Equal(1, near.rigidbody2D.gravityScale);
		Assert.Equal(3, near.rigidbody2D.mass);
	}

	[Theory]
	[InlineData(1, true)]
	[InlineData(-1, true)]
	[InlineData(1, false)]
	public void Mouse1TossesAPropTowardTheCursorsSide(float side, bool withData)
	{
		Load(PlayLevel);
		controller.hasWand = true;
		GameObject prop = withData ? Prop(side * 0.6f, 0.6f, 4) : Make("prop", "PropMove", side * 0.6f, 0.6f);
		Aim(side * 0.6f, 0.6f);
		// Mouse0 alone grabs the prop first; the next frame adds Mouse1 to toss it. The row
		// without PropData checks that a bare prop is tossed too.
		Run(1, KeyCode.Mouse0);
		Run(1, KeyCode.Mouse0, KeyCode.Mouse1);
		Assert.True(prop.rigidbody2D.velocity.x * side > 0);
		Assert.Contains(player.audio.played, clip => clip.name == "WindToss");
	}

	[Theory]
	[InlineData("SpikeTrap", "deadCharacter")]
	[InlineData("Enemy", "deadCharacter")]
	[InlineData("FireTrap", "burntCharacter")]
	[InlineData(null, "deadCharacter")]
	public void DyingLeavesACorpseAndFlagsTheSave(string trap, string corpse)
	{
		Load(PlayLevel);
		if (trap == null)
		{
			controller.KillPlayer();
		}
		else
		{
			Trigger(Make("trap", trap, 0.5f));
		}
		Run(1);
		Assert.True(player == null);
		Assert.NotNull(GameObject.Find(corpse + "(Clone)"));
		Assert.False(GameObject.Find("ResetButton").GetComponent<UIButton>().isEnabled);
		Assert.False(pickup.GetComponent<SpriteRenderer>().enabled);
		Assert.True(Save.saveState.playerDead);
	}

	[Fact]
	public void TwoSecondsAfterADeathThePlayerStandsAtTheSavedCheckpoint()
	{
		Load(PlayLevel);
		Save.saveState.currentCheckPoint = 1;
		controller.KillPlayer();
		// Load's two frames run before the kill, so 95 frames is 1.9 seconds and 105 is 2.1: the
		// death count and reload must land in between, with the player at CP_1's x of 5.
		Run(95);
		Assert.Equal(0, Save.saveState.playerDeaths);
		Run(10);
		Assert.Equal(1, Save.saveState.playerDeaths);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(5, player.transform.position.x);
	}

	[Theory]
	[InlineData(0, 2, 1)]
	[InlineData(1, 1, 1)]
	public void ACheckpointRaisesItsFlagAndTheSaveOnce(int saved, int number, int expected)
	{
		Load(PlayLevel);
		Save.saveState.currentCheckPoint = saved;
		GameObject touched = Trigger(Make("checkpoint", "CheckPoint", 0.5f));
		touched.AddComponent<AudioSource>();
		CheckPoint checkPoint = touched.AddComponent<CheckPoint>();
		checkPoint.checkPointNumber = number;
		checkPoint.flag = Make("flag");
		checkPoint.flag.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
		checkPoint.flagGoto = Make("flagGoto", y: 3).transform;
		// Sixty frames, 1.2 seconds, must be enough for the flag to reach the flagGoto height of
		// 3.
		Run(60);
		Assert.True(checkPoint.triggered);
		Assert.Equal(Color.white, checkPoint.flag.GetComponent<SpriteRenderer>().color);
		Assert.Equal(3, checkPoint.flag.transform.position.y);
		Assert.Single(touched.audio.played);
		Assert.Equal(expected, Save.saveState.currentCheckPoint);
	}

	[Fact]
	public void AFanLiftsThePlayerOnlyWhileInside()
	{
		Load(PlayLevel);
		GameObject fan = Trigger(Make("fan", "Fan", 0.5f));
		Run(20);
		float inside = player.rigidbody2D.gravityScale;
		Assert.True(inside < 0.5f);
		// At x -50 the fan no longer holds the player, so gravity scale must climb by more than
		// 0.3 within 20 frames.
		fan.transform.position = new Vector3(-50, 0, 0);
		Run(20);
		Assert.True(player.rigidbody2D.gravityScale > inside + 0.3f);
	}
}
