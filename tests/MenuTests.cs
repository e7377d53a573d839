/*
 * Tests for the main menu and level grid that start the game with Play.Start, drive it with typed
 * commands, and check the text that the "look" command returns. They share state through
 * PlayerPrefs, the SoundTestPrefs.txt file and Host.quit, so each test rebuilds the scene first
 * and rewrites the values it reads.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MenuStartsWithPlayArtSoundIconAndMusic()
	{
		string look = Play.Start();
		Assert.Contains("camera -29.41676 0", look);
		Assert.Contains("object MenuCube menu_play 300,512", look);
		Assert.Contains("gui sound_on 80,856,128,128", look);
		Assert.Contains("sound PiperollMusic", look);
	}

	[Fact]
	public void SoundSwitchStopsMusicAndEffectsAndIsSaved()
	{
		string prefs = "SoundTestPrefs.txt";
		// Deleting the file starts from default settings, where the sound is on.
		File.Delete(prefs);
		Play.Start(prefs);
		string look = Play.Do("tap 144 100", "look");
		Assert.Contains("gui sound_off", look);
		Assert.DoesNotContain("sound PiperollMusic", look);
		// Besides the music line vanishing, the audio on forgasSo must be muted.
		Assert.True(GameObject.Find("forgasSo").audio.mute);
		// Rebuilding from the same prefs file shows that the sound switch was saved.
		look = Play.Start(prefs);
		Assert.Contains("gui sound_off", look);
		Assert.DoesNotContain("sound PiperollMusic", look);
		look = Play.Do("tap 144 100", "look");
		Assert.Contains("gui sound_on", look);
		Assert.Contains("sound PiperollMusic", look);
		Assert.False(GameObject.Find("forgasSo").audio.mute);
	}

	[Fact]
	public void RestartWithSoundOffKeepsTheEffectsSilent()
	{
		string prefs = "SoundTestPrefs.txt";
		File.Delete(prefs);
		Play.Start(prefs);
		Play.Do("tap 144 100");
		Play.Start(prefs);
		Play.Do(Play.PlayButton);
		string before = Play.Texture("p51");
		// The texture change shows that the tap reached pipe p51, so the missing "sound " line
		// means effects stay silent.
		string look = Play.Do("tap 59 804", "look");
		Assert.NotEqual(before, Play.Texture("p51"));
		Assert.DoesNotContain("sound ", look);
	}

	[Fact]
	public void QuitActsOnAPressAndReleaseOverTheButton()
	{
		Play.Start();
		// A press that moves off the button before release must not quit.
		Play.Do("down 450 100", "move 450 300", "up");
		Assert.False(Host.quit);
		Play.Do("down 450 100");
		Assert.False(Host.quit);
		Play.Do("up");
		Assert.True(Host.quit);
	}

	[Fact]
	public void PlayStartsTheFirstOpenLevelAndBackLeadsToTheMenu()
	{
		Play.Start();
		string look = Play.Do(Play.PlayButton, "look");
		Assert.Contains("camera -7.801219 5.74457", look);
		Assert.Contains("label Level 1 ", look);
		// These saved values make the tap at 40 1000 show the grid with Level 2 open; later, Play
		// starts Level 2.
		PlayerPrefs.SetFloat("m1", 12);
		PlayerPrefs.SetFloat("m2", 0);
		Assert.Contains("camera 30.43951 -1.072492", Play.Do("tap 40 1000", "look"));
		look = Play.Do("tap 60 40", "look");
		Assert.Contains("object MenuCube menu_continue", look);
		Assert.Contains("label Level 2 ", Play.Do(Play.PlayButton, "look"));
	}

	[Fact]
	public void CreditsAndBack()
	{
		Play.Start();
		Assert.Contains("object MenuCube credits_bg", Play.Do("tap 300 700", "look"));
		Assert.Contains("object MenuCube menu_play", Play.Do("tap 300 300", "look"));
	}

	[Fact]
	public void LevelSelectShowsProgressAndStartsOnlyOpenLevels()
	{
		Play.Start();
		string look = Play.Do(Play.LevelSelectButton, "look");
		Assert.Contains("camera 30.43951 -1.072492", look);
		// The grid holds 100 numbered labels. The first is at 55.065918,89.813965 and the last at
		// 209.06592,929.81396.
		Assert.Equal(100, Regex.Matches(look, @"label \d+ ").Count);
		Assert.Contains("label 1 55.065918,89.813965,50,50", look);
		Assert.Contains("label 100 209.06592,929.81396,50,50", look);
		Assert.Single(Regex.Matches(look, "gui opened"));
		Assert.Equal(99, Regex.Matches(look, "gui locked").Count);
		// Tapping locked Level 2 keeps the grid camera, while open Level 1 at 60 925 starts.
		Assert.Contains("camera 30.43951", Play.Do("tap 100 925", "look"));
		Assert.Contains("label Level 1 ", Play.Do("tap 60 925", "look"));

		PlayerPrefs.SetFloat("m1", 12);
		PlayerPrefs.SetFloat("m2", 0);
		look = Play.Do("tap 40 1000", "look");
		Assert.Single(Regex.Matches(look, "gui star_gold "));
		Assert.Single(Regex.Matches(look, "gui opened"));
		Assert.Contains("label Level 2 ", Play.Do("tap 100 925", "look"));
		Play.Do("tap 40 1000");
		// The tap at 60 40 on the grid returns to the menu camera.
		Assert.Contains("camera -29.41676 0", Play.Do("tap 60 40", "look"));
	}
}
