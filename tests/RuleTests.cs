/*
 * Each test inherits a reset engine and empty prefs from GameTest, may seed the AppKeyStore pref
 * as saved progress, then opens a scene and plays it with taps, holds and timed runs. It then
 * checks the loaded scene, buttons, shown text, objects or the saved pref.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules and branches the features rest on.
public class RuleTests : GameTest
{
	[Fact]
	public void StartWithoutASavedGameTellsTheStory()
	{
		Open("menu");
		// No saved game exists here, because the base constructor clears all prefs.
		Host.Tap(400, 220);
		Host.Run(1);
		AssertScene("story");
	}

	[Fact]
	public void PastTheFinalTheMapOpensEveryLevelAndButtonTwentyLoadsTheFinal()
	{
		// Storing the final's scene name as progress stands in for having reached it.
		PlayerPrefs.SetString("AppKeyStore", "theFinal");
		Open("menu");
		Host.Tap(400, 400);
		Assert.DoesNotContain(Buttons("empty_button.png"), b => b.disabled);
		Assert.False(Buttons("button_new_level.png").Single().disabled);
		Host.Tap(800, 450);
		Host.Run(1);
		AssertScene("theFinal");
	}

	[Fact]
	public void WinningALowerLevelKeepsTheFurtherProgress()
	{
		PlayerPrefs.SetString("AppKeyStore", "protolevel5");
		Open("protolevel1");
		ShootFirstWall();
		ShootSecondWall();
		Host.Tap(580, 430);
		Host.Run(1);
		AssertScene("protolevel2");
		// The saved progress stays at the higher level rather than dropping to the next level's
		// name.
		Assert.Equal("protolevel5", PlayerPrefs.GetString("AppKeyStore"));
	}

	[Fact]
	public void AShotIntoABallBurstsAndIsRemoved()
	{
		Open("protolevel1");
		Host.Hold(190, 570, 0.6f);
		ShootFirstWall();
		Assert.NotNull(Find("Burst(Clone)"));
		Assert.Null(Find("Bullet(Clone)"));
		Assert.NotNull(Find("Wall A Ball"));
		Assert.Equal(3, Find("Wall A").transform.position.y);
	}

	[Fact]
	public void ReplayFromThePauseMenuStartsTheLevelAgain()
	{
		Open("protolevel4");
		Host.Run(2);
		Host.Press(KeyCode.Escape);
		Host.Tap(400, 310);
		// Replay passes through loading_switch, which hands over to the level within 0.1 seconds.
		AssertScene("loading_switch");
		Host.Run(0.1f);
		AssertScene("protolevel4");
		Host.Step();
		// Reading 119 after one step shows the clock restarted rather than resuming.
		Assert.True(Shown("Time:119"));
	}

	[Fact]
	public void WinningTheFinalSavesTheRandomLevelAndTellsTheLastStory()
	{
		PlayerPrefs.SetString("AppKeyStore", "theFinal");
		Open("theFinal");
		// Holding the right half fires once and walks a quarter turn; a tap fires again.
		Host.Hold(900, 300, Mathf.PI / 2);
		Host.Run(2);
		Host.Tap(300, 300);
		Host.Run(4);
		Assert.True(Shown("You have won!"));
		Host.Tap(580, 430);
		// The pref is written on the tap, before the one-second run loads lastStory.
		Assert.Equal("randomL", PlayerPrefs.GetString("AppKeyStore"));
		Host.Run(1);
		AssertScene("lastStory");
		Host.Tap(500, 300);
		AssertScene("menu");
	}
}
