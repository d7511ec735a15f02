/*
 * Lays out small levels through the host, steps frames with Run and checks the results on the
 * engine side. These are which level is loaded, how the fade and title behave, that one save
 * outlives loads, what the death labels say and how the camera follows.
 */
using UnityEngine;
using Xunit;

public class LevelTests : Scene
{
	[Fact]
	public void LevelEndAndFinaleFadeOutIntoTheNextLevel()
	{
		Host.Level(2, "1-2", () => { MakeSave(); Fade(new Color()); Make("finale").AddComponent<FinaleSequence>().delay = 0.5f; });
		Host.Level(3, "1-3", MakeSave);
		Load(() => { PlayLevel(); Fade(new Color()); Trigger(Make("LEVEL_END", "LEVEL_END", 0.5f)); });
		// Set to 1 so that reaching the level end shows its reset to 0.
		Save.saveState.currentCheckPoint = 1;
		Run(30);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(0, Save.saveState.currentCheckPoint);
		Run(10);
		Assert.Equal(2, Application.loadedLevel);
		Run(40);
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void TransitionFadesInBehindTheTitleOnlyOnTheFirstLoad()
	{
		Transition transition = null;
		Load(() => { MakeSave(); transition = Fade(new Color(0, 0, 0, 1)); });
		Assert.True(transition.GetComponent<GUITexture>().color.a > 0.5f);
		Assert.True(transition.levelTitle.activeSelf);
		Run(30);
		Assert.Equal(0, transition.GetComponent<GUITexture>().color.a);
		Assert.True(Save.saveState.startTransitionFired);
		Assert.False(transition.levelTitle.activeSelf);
		// A later load must not fade in again, so alpha stays at 0.
		Application.LoadLevel(1);
		Run(2);
		Assert.Equal(0, transition.GetComponent<GUITexture>().color.a);
	}

	[Fact]
	public void OneSaveLastsAcrossLoadsAndEscapeQuits()
	{
		Load(MakeSave);
		Save first = Save.saveState;
		Application.LoadLevel(1);
		Run(1);
		// This == is Object's operator, so it also fails if the first save was destroyed, since a
		// destroyed object equals only null.
		Assert.True(first == GameObject.FindGameObjectsWithTag("SAVE")[0].GetComponent<Save>());
		Assert.Single(GameObject.FindGameObjectsWithTag("SAVE"));
		Run(1, KeyCode.Escape);
		Assert.True(Host.quit);
	}

	/// <summary>
	/// Level 4 shows the count after a colon, level 5 leaves the label unset, and level 6 writes a
	/// sentence that uses the singular sheet for one.
	/// </summary>
	[Theory]
	[InlineData(4, 3, ":3")]
	[InlineData(5, 3, null)]
	[InlineData(6, 2, "You used 2 sheets of paper!")]
	[InlineData(6, 1, "You used 1 sheet of paper!")]
	public void SaveWritesTheDeathsOnTheLabels(int level, int deaths, string text)
	{
		Host.Level(level, "level", () => { MakeSave(); Make("usedPaperTxt", "deathCount").AddComponent<UILabel>(); });
		Application.LoadLevel(level);
		Run(1);
		Save.saveState.playerDeaths = deaths;
		Run(1);
		Assert.Equal(text, GameObject.Find("usedPaperTxt").GetComponent<UILabel>().text);
	}

	[Fact]
	public void NextLevelFromTheEndScreenStartsOverWithoutDeaths()
	{
		Host.Level(6, "End", MakeSave);
		Load(MakeSave);
		Application.LoadLevel(6);
		Run(1);
		Save.saveState.playerDeaths = 4;
		Save.saveState.NextLevel();
		Run(1);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(0, Save.saveState.playerDeaths);
	}

	[Fact]
	public void CameraFollowsCamTrackFromSeventeenUnitsBehind()
	{
		GameObject camera = Make("camera");
		camera.AddComponent<CameraTracker>().trackingSpeed = 5;
		Make("track", "CamTrack", 4, 2);
		Run(1);
		Assert.True(camera.transform.position.x > 0 && camera.transform.position.x < 4);
		Run(300);
		// Compared after rounding to two decimal places. z settles at -17 even though the track
		// sits at z 0.
		Assert.Equal(4, camera.transform.position.x, 2);
		Assert.Equal(2, camera.transform.position.y, 2);
		Assert.Equal(-17, camera.transform.position.z, 2);
	}
}
