/*
 * Tests that play the game through the Play helpers and the same command strings the front end
 * reads (tap, down, move, up, wait, look), then check look's text, pipe states and saved prefs.
 * Each test calls Play.Start first. Look prints screen positions rounded from world positions at
 * 64 pixels a unit, so one 0.625-unit tile is 40 pixels. Pipes are named "p" plus row plus column,
 * so p31 is row 3, column 1, one tile below p21 at 59,924, and "tap 59 884" hits it.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void LevelLoadsItsPipesHousesCloudsSceneryAmbientSoundAndTutorial()
	{
		Play.Start();
		string look = Play.Do(Play.PlayButton, "look");
		Assert.Contains("object p21 waterFlow0[0] 59,924", look);
		foreach (string pipe in new[] { "p31", "p41", "p51" }) Assert.Contains("object " + pipe + " water", look);
		Assert.Contains("object house0 b0 59,935", look);
		Assert.Contains("object Tut2 tut2", look);
		Assert.Contains("object Grass1 grass", look);
		Assert.Contains("object Woods1", look);
		Assert.DoesNotContain("object Building1", look);
		Assert.Contains("sound SmallSound", look);
		// Level 1 has five clouds, felho0 to felho4; level 40 has no felho5.
		for (int i = 0; i < 5; i++) Assert.NotNull(GameObject.Find("felho" + i));

		Play.Level(40);
		look = Play.Do("look");
		Assert.Contains("object Grass1 ride", look);
		Assert.Contains("object Building1", look);
		Assert.Contains("sound LargeSound", look);
		Assert.DoesNotContain("object Tut2", look);
		Assert.Null(GameObject.Find("felho5"));

		Play.Level(13);
		// The level 13 tutorial shows after 20 steps, and a 100-pixel drag hides it.
		Assert.Contains("object Tut3 tut3", Play.Do("wait 20", "look"));
		Assert.DoesNotContain("object Tut3", Play.Do("down 300 500", "move 200 500", "up", "wait 1", "look"));
		Play.Level(100);
		Assert.Contains("object Tut6 tut6", Play.Do("wait 20", "look"));
		Assert.DoesNotContain("object Tut6", Play.Do("down 300 500", "move 200 500", "up", "wait 1", "look"));
	}

	[Fact]
	public void HousesShowTheirOwnArtOverTheirColumn()
	{
		Play.Start();
		foreach ((int level, string art) in new[] { (4, " b3 "), (28, " d1 "), (30, " d3 "), (25, " d6 "), (31, " d4 319,935") })
		{
			Play.Level(level);
			Assert.Contains(art, Play.Do("look"));
		}
	}

	[Fact]
	public void HudShowsTimerLevelAndBestTime()
	{
		Play.Start();
		string look = Play.Do(Play.PlayButton, "look");
		Assert.Contains("label 0:00 501,15", look);
		Assert.Contains("label Level 1 431,15", look);
		Assert.Contains("label Best Time: 0:20 431,40", look);
		// Each step adds 0.02 s, so 50 steps read as 0:01.
		Assert.Contains("label 0:01 ", Play.Do("wait 50", "look"));
		// m1 holds level 1's best time in seconds; the label shows the new value one step later.
		PlayerPrefs.SetFloat("m1", 12);
		Assert.Contains("label Best Time: 0:12 ", Play.Do("wait 1", "look"));
	}

	[Fact]
	public void TappingTurnsAPipeTheFlowRollsAndAnOpenArmKeepsTheSourceOpen()
	{
		Play.Start();
		Play.Do(Play.PlayButton, "wait 2");
		Play.Solve(1, 501);
		// The source at (2,1) stays open because the turned-away (5,1) leaves an open arm.
		Play.TurnAway(5, 1, 0);
		Play.Settle();
		Assert.True(Play.Pipe(4, 1).isOn);
		Assert.False(Play.Pipe(5, 1).isOn);
		Assert.False(Play.Pipe(2, 1).closed);
		Assert.False(Play.Game.GetWin());

		string before = Play.Texture("p31");
		// A tap turns p31, plays the turning sound for one second and cuts (4,1) off from the
		// source.
		string look = Play.Do("tap 59 884", "look");
		Assert.NotEqual(before, Play.Texture("p31"));
		Assert.Contains("sound forgasSo", look);
		Assert.False(Play.Pipe(4, 1).isOn);

		// A wave takes 25 steps at speed 1 before it passes on, so after 30 steps p31 is on but
		// (4,1) is not; 25 more steps reach it.
		Play.Do("tap 59 884", "wait 30");
		Assert.True(Play.Pipe(3, 1).isOn);
		Assert.StartsWith("waterFlow1", Play.Texture("p31"));
		Assert.False(Play.Pipe(4, 1).isOn);
		Play.Do("wait 25");
		Assert.True(Play.Pipe(4, 1).isOn);

		Play.Solve(1, 401);
		Play.TurnAway(4, 1, 0);
		// After 200 steps the flow stops at the turned-away (4,1), so (5,1) still shows its idle
		// art.
		Play.Do("wait 200");
		Assert.StartsWith("waterFlow", Play.Texture("p21"));
		Assert.StartsWith("waterFlow", Play.Texture("p31"));
		Assert.StartsWith("waterIdle", Play.Texture("p51"));
	}

	[Fact]
	public void TurnedRightTheLevelIsWonSavedAndContinues()
	{
		Play.Start();
		Play.Do(Play.PlayButton, "wait 2");
		Play.Solve(1);
		Assert.True(Play.Won());
		Assert.True(Play.Pipe(2, 1).closed);
		string look = Play.Do("look");
		Assert.Equal(3, Regex.Matches(look, "gui star_goldb").Count);
		Assert.Contains("label Your Time: 0:0", look);
		Assert.Contains("sound readySo", look);
		Assert.Contains("sound excellentSo", look);
		Assert.DoesNotContain("Idle", look);
		Assert.DoesNotContain("object Tut2", look);
		Assert.True(PlayerPrefs.GetFloat("m1") > 0);
		// Only the finished level's time is saved; m2 stays unset, and GetFloat returns 0 for it.
		Assert.Equal(0, PlayerPrefs.GetFloat("m2"));
		// Tapping 300,390 on the win screen continues to level 2.
		Assert.Contains("label Level 2 ", Play.Do("tap 300 390", "look"));
	}

	[Fact]
	public void ASlowFinishEarnsOneStarAndKeepsTheBestTime()
	{
		Play.Start();
		PlayerPrefs.SetFloat("m1", 3);
		// 1200 steps is 24 s, so the win earns one bronze star, and the stored 3 s best time is
		// kept.
		Play.Do(Play.PlayButton, "wait 1200");
		Play.Solve(1);
		Assert.True(Play.Won());
		string look = Play.Do("look");
		Assert.Contains("gui welldone", look);
		Assert.Single(Regex.Matches(look, "gui star_bronzb"));
		Assert.Equal(3, PlayerPrefs.GetFloat("m1"));
		Assert.Contains("camera 30.43951", Play.Do("tap 300 700", "tap 40 1000", "look"));
	}

	[Fact]
	public void ABrokenTileKeepsItsTwoFlowsApart()
	{
		Play.Start();
		Play.Level(16);
		// The broken tile p42 and its "b" piece p42b carry separate flows, so p42 and p51 light
		// while p42b stays off.
		Play.Solve(16, 401, 403);
		Play.TurnAway(4, 1, 3);
		Play.TurnAway(4, 3, 1);
		Play.Settle();
		Assert.True(Play.Pipe(4, 2).isOn);
		Assert.True(Play.Pipe(5, 1).isOn);
		Assert.False(GameObject.Find("p42b").GetComponent<PipeScript>().isOn);
		Play.Solve(16);
		Assert.True(Play.Won());
		Assert.True(GameObject.Find("p42b").GetComponent<PipeScript>().isOn);
	}

	[Fact]
	public void ATrapMustBeReachedAndClosed()
	{
		Play.Start();
		Play.Level(9);
		// The trap (2,4) is not reached while (4,5) is turned away, and the level is not won until
		// it is reached and closed.
		Play.Solve(9, 405);
		Play.TurnAway(4, 5, 1);
		Play.Settle();
		Assert.False(Play.Pipe(2, 4).isOn);
		Assert.False(Play.Game.GetWin());
		Play.Solve(9);
		Assert.True(Play.Won());
		Assert.True(Play.Pipe(2, 4).closed);
	}

	[Fact]
	public void EveryLevelTurnedRightIsWon()
	{
		Play.Start();
		// Levels load in sequence after one Start, so every level must also load cleanly after the
		// one before it.
		for (int level = 1; level <= 100; level++)
		{
			Play.Level(level);
			Play.Solve(level);
			Assert.True(Play.Won(), "level " + level);
		}
	}

	[Fact]
	public void DragScrollsTheMapAndIsHeldInsideIt()
	{
		Play.Start();
		Play.Do(Play.PlayButton, "wait 2");
		// Level 1's map fits the view, so a drag leaves the camera at its start.
		Play.Do("down 300 500", "move 200 600", "up");
		Assert.Contains("camera -7.801219 5.74457", Play.Do("look"));

		Play.Level(51);
		string before = Play.Texture("p47");
		Play.Do("down 300 844");
		// Forty 10-pixel moves drag 400 pixels, 6.25 units, but the camera stops within 5 tiles
		// (3.125 units) right of its start, less at most 0.16. The drag must not turn p47.
		for (int i = 1; i <= 40; i++) Play.Do("move " + (300 - 10 * i) + " 844");
		Play.Do("up");
		Assert.InRange(GameObject.FindWithTag("MainCamera").transform.position.x, -7.801219f + 5 * 0.625f - 0.16f, -7.801219f + 5 * 0.625f);
		Assert.Equal(before, Play.Texture("p47"));

		Play.Level(58);
		Play.Do("down 300 500");
		// Thirty 10-pixel moves up drag 300 pixels, and the camera stops 3 tiles below its start,
		// plus at most 0.16.
		for (int i = 1; i <= 30; i++) Play.Do("move 300 " + (500 + 10 * i));
		Play.Do("up");
		Assert.InRange(GameObject.FindWithTag("MainCamera").transform.position.y, 5.74457f - 3 * 0.625f, 5.74457f - 3 * 0.625f + 0.16f);
	}

	[Fact]
	public void PauseStopsTheClockAndResumesOrLeaves()
	{
		Play.Start();
		Play.Do(Play.PlayButton);
		// The pause button is at 570,990; while paused, the timer stops and taps leave pipes
		// alone.
		string look = Play.Do("tap 570 990", "wait 100", "look");
		Assert.Contains("gui grey_screen", look);
		Assert.Contains("gui resume", look);
		Assert.Contains("label 0:00 ", look);
		string before = Play.Texture("p31");
		Play.Do("tap 59 884");
		Assert.Equal(before, Play.Texture("p31"));
		look = Play.Do("tap 300 655", "wait 50", "look");
		Assert.DoesNotContain("gui grey_screen", look);
		Assert.Contains("label 0:01 ", look);
		// A press that starts on a pipe and ends on the pause button does not pause.
		Play.Do("down 59 884", "move 570 990", "up");
		Assert.False(Play.Game.getPause());
		Assert.Contains("camera 30.43951", Play.Do("tap 570 990", "tap 300 460", "look"));
		Assert.False(Play.Game.getPause());
	}

	[Fact]
	public void ResetStartsTheLevelAgain()
	{
		Play.Start();
		Play.Do(Play.PlayButton, "wait 60");
		GameObject pipe = GameObject.Find("p31");
		string look = Play.Do("tap 400 990", "look");
		Assert.Contains("label 0:00 ", look);
		Assert.Contains("label Level 1 ", look);
		Assert.NotSame(pipe, GameObject.Find("p31"));
		pipe = GameObject.Find("p31");
		// A press that starts on a pipe and ends on the reset button does not reset, so p31 is the
		// same object.
		Play.Do("down 59 884", "move 400 990", "up");
		Assert.Same(pipe, GameObject.Find("p31"));
	}

	[Fact]
	public void Level100IsWonOnceItsTrapsAreReachedAndEndsOnTheEndScreen()
	{
		Play.Start();
		Play.Level(100);
		Play.Solve(100, 405);
		Play.TurnAway(4, 5, 3);
		Assert.True(Play.Won());
		Assert.False(Play.Pipe(2, 6).closed);
		Assert.True(Play.Pipe(2, 19).idle);
		// Winning level 100 and continuing goes to the end screen at camera 70 0; tapping 500,80
		// returns to the menu camera that Scene places.
		Assert.Contains("camera 70 0", Play.Do("tap 300 390", "look"));
		Assert.Contains("camera -29.41676 0", Play.Do("tap 500 80", "look"));
	}

	[Fact]
	public void CloudsDriftWrapAndStopWhilePaused()
	{
		Play.Start();
		Play.Do(Play.PlayButton, "wait 2");
		Transform cloud = GameObject.Find("felho0").transform;
		float x = cloud.position.x;
		Play.Do("wait 10");
		Assert.True(cloud.position.x > x);
		Play.Do("tap 570 990");
		x = cloud.position.x;
		Play.Do("wait 10");
		Assert.Equal(x, cloud.position.x);
		Play.Do("tap 300 655");
		// Past the right edge, a cloud wraps to -13.716921, the x where Scene places Felho.
		cloud.position = new Vector3(10.999f, cloud.position.y, cloud.position.z);
		Play.Do("wait 1");
		Assert.Equal(-13.716921f, cloud.position.x);
	}
}
