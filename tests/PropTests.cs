/*
 * Checks the level scripts that act without the player: a patrolling roller and the props that
 * crush it, launchers, fireballs, spawners, force pushes, weighted platforms, line drawing and
 * particle sorting. Each test builds only the objects a script looks up, sets its public fields,
 * steps 0.02 second frames with Run, and asserts on transforms, bodies, tagged objects, played
 * clips or console text. No level is loaded, so frames count from the test's first Run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PropTests : Scene
{
	static RollerEnemy Roller()
	{
		// A prop placed at x 0.5 overlaps this trigger box; the patrol points sit one unit either
		// side.
		GameObject roller = Trigger(Make("roller"));
		roller.AddComponent<AudioSource>();
		RollerEnemy enemy = roller.AddComponent<RollerEnemy>();
		enemy.pos01 = Make("pos01", x: -1);
		enemy.pos02 = Make("pos02", x: 1);
		enemy.speed = 5;
		enemy.massThresh = 3;
		enemy.velocityThresh = 5;
		enemy.deathSound = new AudioClip();
		return enemy;
	}

	[Fact]
	public void RollerPatrolsBetweenItsPointsTurningAtEach()
	{
		RollerEnemy roller = Roller();
		// After ten frames the roller must face left at x -0.9, then move right the next frame.
		Run(10);
		Assert.Equal(-1, roller.transform.localScale.x);
		float turned = roller.transform.position.x;
		Assert.Equal(-0.9, turned, 3);
		Run(1);
		Assert.True(roller.transform.position.x > turned);
		Run(20);
		Assert.Equal(1, roller.transform.localScale.x);
	}

	/// <summary>
	/// Without bothToDie, mass 3 or speed 5 alone is enough and mass 1 at speed 4 is not; with it
	/// both are needed, and -5 counts like 5. A crushed roller goes to layer 10 and is knocked
	/// upward.
	/// </summary>
	[Theory]
	[InlineData(false, 3, 0, true)]
	[InlineData(false, 1, 5, true)]
	[InlineData(false, 1, 4, false)]
	[InlineData(true, 3, 0, false)]
	[InlineData(true, 1, 5, false)]
	[InlineData(true, 3, -5, true)]
	public void APropHeavyOrFastEnoughCrushesTheRoller(bool bothToDie, float mass, float speed, bool dies)
	{
		RollerEnemy roller = Roller();
		roller.bothToDie = bothToDie;
		GameObject prop = Make("prop", x: 0.5f);
		prop.AddComponent<BoxCollider2D>();
		prop.AddComponent<PropData>().mass = mass;
		prop.AddComponent<Rigidbody2D>().velocity = new Vector2(speed, 0);
		Run(1);
		Assert.Equal(dies, roller.dead);
		Assert.Equal(dies ? 10 : 0, roller.gameObject.layer);
		Assert.Equal(dies, roller.rigidbody2D != null && roller.rigidbody2D.velocity.y > 0);
	}

	[Fact]
	public void ACrushedRollerSoundsOnceBreaksThePropAndGoesAfterFiveSeconds()
	{
		RollerEnemy roller = Roller();
		GameObject piece = Host.Prefab(Make("piece", "Piece"));
		GameObject prop = Make("prop", x: 0.5f);
		prop.AddComponent<BoxCollider2D>();
		prop.AddComponent<PropData>().mass = 3;
		SpawnSmallerOnDestroy breaker = prop.AddComponent<SpawnSmallerOnDestroy>();
		breaker.objectToSpawn = piece;
		breaker.maxAmount = 3;
		breaker.minSize = 0.2f;
		breaker.maxSize = 0.5f;
		// At 4.8 seconds the prop must be three pieces scaled 0.2 to 0.5, and the roller sounded
		// once but still present; 20 more frames, 5.2 seconds, remove it.
		Run(240);
		Assert.True(prop == null);
		GameObject[] pieces = GameObject.FindGameObjectsWithTag("Piece");
		Assert.Equal(3, pieces.Length);
		Assert.All(pieces, p => Assert.InRange(p.transform.localScale.x, 0.2f, 0.5f));
		Assert.All(pieces, p => Assert.True(p.rigidbody2D != null));
		Assert.Single(roller.audio.played);
		Assert.True(roller != null);
		Run(20);
		Assert.True(roller == null);
	}

	[Fact]
	public void LauncherFiresAtOnceThenEveryDelayAndShotsMoveAndExpire()
	{
		Launcher launcher = Make("launcher").AddComponent<Launcher>();
		launcher.projectile = Host.Prefab(Make("shot", "Shot"));
		launcher.projectile.AddComponent<MoveDirection>().speed = 5;
		launcher.direction = ForceDirections.UP;
		launcher.delay = 0.5f;
		launcher.destroyAfter = 0.3f;
		// At 21 frames (0.42 s) the first shot is past its 0.3 s life; at 31 frames (0.62 s) the
		// 0.5 s delay has brought one more.
		Run(1);
		GameObject shot = GameObject.FindGameObjectWithTag("Shot");
		Assert.Equal(90, shot.transform.eulerAngles.z);
		Run(10);
		Assert.True(shot.transform.position.y > 0.5f);
		Run(10);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Shot"));
		Run(10);
		Assert.Single(GameObject.FindGameObjectsWithTag("Shot"));
		launcher.projectile = null;
		Run(30);
		Assert.Contains("No projectile added!", log.ToString());
	}

	[Fact]
	public void AFireballPassesThePlayerAndGoesOnAnythingElse()
	{
		GameObject fireball = Trigger(Make("fireball"));
		fireball.AddComponent<Fireball>();
		GameObject touched = Make("player", "Player");
		touched.AddComponent<BoxCollider2D>();
		Run(1);
		Assert.True(fireball != null);
		// Retagging and moving the object away and back gives the fireball a fresh contact with
		// something other than the player.
		touched.tag = "Untagged";
		touched.transform.position = new Vector3(5, 0, 0);
		Run(1);
		touched.transform.position = new Vector3();
		Run(1);
		Assert.True(fireball == null);
	}

	[Fact]
	public void SpawnerSpawnsAtItsLocationsInTurnAndExpiresEach()
	{
		Spawner spawner = Make("spawner").AddComponent<Spawner>();
		spawner.objectToSpawn = Host.Prefab(Make("spawned", "Spawned"));
		spawner.spawnLocations = new[] { Make("at0", x: 1).transform, Make("at1", x: 2).transform, Make("at2", x: 3).transform };
		spawner.delay = 0.1f;
		spawner.destroyAfter = 0.15f;
		List<GameObject> seen = new List<GameObject>();
		for (int frame = 0; frame < 30; frame++)
		{
			Run(1);
			// New spawns are added in the order they appear.
			seen.AddRange(GameObject.FindGameObjectsWithTag("Spawned").Where(g => !seen.Contains(g)));
		}
		// With a 0.1 s delay the first four spawns must use the second, third, first and second
		// locations, and the 0.15 s life must have removed the first.
		Assert.Equal(new float[] { 2, 3, 1, 2 }, seen.Take(4).Select(g => g.transform.position.x).ToArray());
		Assert.True(seen[0] == null);
	}

	[Theory]
	[InlineData(ForceDirections.UP, 0, 1, -1)]
	[InlineData(ForceDirections.DOWN, 0, -1, 1)]
	[InlineData(ForceDirections.LEFT, -1, 0, 1)]
	[InlineData(ForceDirections.RIGHT, 1, 0, -1)]
	public void AddForcePushesAndSpinsItsBodyOnce(ForceDirections direction, int x, int y, int spin)
	{
		GameObject pushed = Make("pushed");
		Rigidbody2D body = pushed.AddComponent<Rigidbody2D>();
		AddForce force = pushed.AddComponent<AddForce>();
		force.forceDirection = direction;
		force.forceToAdd = 100;
		force.addTorque = true;
		Run(2);
		// The speed along the pushed axis must be exactly 2 after two frames.
		Assert.Equal(new[] { x, y, spin }, new[] { System.Math.Sign(body.velocity.x), System.Math.Sign(body.velocity.y), System.Math.Sign(body.angularVelocity) });
		Assert.Equal(2, body.velocity.x * x + body.velocity.y * y, 3);
	}

	[Fact]
	public void WeightedPlatformShuttlesOnceThePlayerTouchesIt()
	{
		GameObject platform = Trigger(Make("platform"));
		WeightedPlatform weighted = platform.AddComponent<WeightedPlatform>();
		weighted.position01 = Make("low");
		weighted.position02 = Make("high", y: 1);
		weighted.speed = 5;
		GameObject touching = Make("player", "Player", 5);
		touching.AddComponent<BoxCollider2D>();
		Run(10);
		Assert.Equal(0, platform.transform.position.y);
		touching.transform.position = new Vector3();
		List<float> heights = new List<float>();
		for (int frame = 0; frame < 25; frame++)
		{
			Run(1);
			heights.Add(platform.transform.position.y);
		}
		Assert.InRange(heights.Max(), 0.9f, 1f);
		// After its peak the platform must return to height 0.
		Assert.Equal(0, heights.Skip(heights.IndexOf(heights.Max())).Min(), 3);
	}

	[Fact]
	public void DrawLineRunsBetweenItsPointsAndFollowsTheEnd()
	{
		GameObject line = Make("line");
		LineRenderer renderer = line.AddComponent<LineRenderer>();
		DrawLine draw = line.AddComponent<DrawLine>();
		draw.position01 = Make("from", x: 1).transform;
		draw.position02 = Make("to", x: 4, y: 4).transform;
		Run(1);
		Assert.Equal(new Vector3(1, 0, 0), renderer.positions[0]);
		Assert.Equal(4, renderer.positions[1].y, 4);
		// Moving the end point checks that the second line position follows it after the first
		// frame.
		draw.position02.position = new Vector3(7, 8, 0);
		Run(1);
		Assert.Equal(7, renderer.positions[1].x, 4);
		Assert.Equal(8, renderer.positions[1].y, 4);
	}

	[Fact]
	public void ParticleSortingLayerSetsTheRendererOrLogsWithoutParticles()
	{
		GameObject particles = Make("particles");
		particles.AddComponent<ParticleSystem>();
		Renderer renderer = particles.AddComponent<Renderer>();
		ParticleSortingLayer sorting = particles.AddComponent<ParticleSortingLayer>();
		sorting.sortingLayer = "Foreground";
		sorting.orderInLayer = 3;
		// An object without a particle system must log the error naming it.
		Make("plain").AddComponent<ParticleSortingLayer>();
		Run(1);
		Assert.Equal("Foreground", renderer.sortingLayerName);
		Assert.Equal(3, renderer.sortingOrder);
		Assert.Contains("No such sorting layer or invalid level on plain", log.ToString());
	}
}
