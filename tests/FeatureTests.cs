/*
 * Plays the game's scenes without a screen through Host and checks what a player would meet. Host
 * loads or opens a scene, advances it by single frames (Step) or by seconds of game time (Run),
 * and feeds it taps, holds, key presses and going to the background. The checks read scene names,
 * shown texts, button boxes and flags, PlayerPrefs strings and object transforms, through GameTest
 * helpers such as Open, Find, Buttons, Shown and AssertScene. Saved values go into PlayerPrefs
 * before the scene is opened, so they are in place whenever the scripts read them. The points
 * given to Tap and Hold are fixed coordinates of the buttons or areas each test means.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test a feature of the game, each through play's scenes.
public class FeatureTests : GameTest
{
	[Fact]
	public void StartReachesTheMenuLaidOutForTheScreenAndPlaysMusic()
	{
		// At 1920 by 1280 the five menu buttons are expected 510 by 108 at x 704, one under
		// another 180 apart: y 400, 580, 760, 940 and 1120.
		Screen.SetResolution(1920, 1280, true);
		Host.Load("loading");
		// One second of game time is enough for the loading scene to move on to the menu.
		Host.Run(1);
		AssertScene("menu");
		Assert.True(Shown("MAGIC ISLAND BOWLING"));
		string[] buttons = { "button_start_game.png", "button_new_game.png", "map_button.png", "button_settings.png", "button_credits.png" };
		for (int i = 0; i < buttons.Length; i++)
			Assert.Equal(new Rect(704, 400 + 180 * i, 510, 108), Box(buttons[i]));
		AudioSource music = Find("Music").audio;
		Assert.True(music.isPlaying);
		Assert.Contains(music.clip.name, new[] { "island_theme", "sea_breeze" });

		// A piece is also chosen by the second property, from the pieces whose info.y is 1.
		Host.Load("menu");
		MusicManager manager = Find("Music").GetComponent<MusicManager>();
		manager.property1 = false;
		manager.property2 = true;
		// After the properties change, a single frame must be enough for the manager to choose a
		// new piece.
		Host.Step();
		Assert.Contains(Find("Music").audio.clip.name, new[] { "sea_breeze", "night_tide" });
	}

	[Fact]
	public void StartContinuesTheSavedLevel()
	{
		PlayerPrefs.SetString("AppKeyStore", "protolevel3");
		Open("menu");
		// The start button goes through loading_switch first and reaches the saved level a second
		// later.
		Host.Tap(400, 220);
		AssertScene("loading_switch");
		Host.Run(1);
		AssertScene("protolevel3");
	}

	[Fact]
	public void NewGameSavesTheFirstLevelAndTellsTheStory()
	{
		PlayerPrefs.SetString("AppKeyStore", "protolevel9");
		Open("menu");
		// The saved level 9 is replaced by level 1 before the story starts.
		Host.Tap(400, 310);
		Host.Run(1);
		AssertScene("story");
		Assert.Equal("protolevel1", PlayerPrefs.GetString("AppKeyStore"));
	}

	[Fact]
	public void MapOpensTheLevelsUpToTheSavedOne()
	{
		PlayerPrefs.SetString("AppKeyStore", "protolevel2");
		Open("menu");
		Host.Tap(400, 400);
		// With protolevel2 saved, 2 of the 20 level buttons stay open (20 − 18), and the other 18
		// are disabled and gray.
		Assert.Equal(20, Buttons("empty_button.png").Count);
		Assert.Equal(18, Buttons("empty_button.png").Count(b => b.disabled && b.color.Equals(Color.gray)));
		Assert.True(Shown("20"));
		Assert.True(Buttons("button_new_level.png").Single().disabled);
		// This tap must not start a level: a second later the scene is still the menu.
		Host.Tap(480, 150);
		Host.Run(1);
		AssertScene("menu");
		// This point closes the map, which brings the menu buttons back.
		Host.Tap(160, 50);
		Assert.Empty(Buttons("empty_button.png"));
		Assert.Single(Buttons("button_start_game.png"));
		Host.Tap(400, 400);
		// Reopened, the map loads level 2 from its button.
		Host.Tap(320, 150);
		Host.Run(1);
		AssertScene("protolevel2");
	}

	[Fact]
	public void RandomLevelIsBuiltFromItsSeedAndReplayedTheSame()
	{
		PlayerPrefs.SetString("AppKeyStore", "protolevel17");
		Open("menu");
		Host.Tap(400, 400);
		Host.Tap(480, 540);
		Host.Run(1);
		AssertScene("randomL");
		// The level is built over several frames, so the test steps until the creator has
		// children.
		while (Find("LevelCreator").transform.childCount == 0)
			Host.Step();
		Transform creator = Find("LevelCreator").transform;
		string layout = Layout(creator);
		Assert.Contains("Magic Ball(Clone)", layout);
		// Only active children with a MagicBall count, and their number must equal the level's
		// MaxMagicBalls.
		int balls = Enumerable.Range(0, creator.childCount).Count(i => creator.GetChild(i).gameObject.activeSelf && creator.GetChild(i).GetComponent<MagicBall>());
		Assert.Equal(balls, Find("Level Manager").GetComponent<LevelMainScript>().MaxMagicBalls);
		Host.Press(KeyCode.Escape);
		// From the pause menu this point replays the same random level in randomLReplay, which
		// must be built within one frame.
		Host.Tap(400, 310);
		AssertScene("randomLReplay");
		Host.Step();
		// Positions print through Vector3.ToString with two decimals, so the replay has to match
		// each child's name and position to that precision, as in "Magic Ball(Clone)(1.00, 0.50,
		// -3.25)".
		Assert.Equal(layout, Layout(Find("LevelCreator").transform));
	}

	static string Layout(Transform creator)
	{
		// Destroyed children are false and are dropped before printing.
		return string.Join(" ", Enumerable.Range(0, creator.childCount).Select(i => creator.GetChild(i)).Where(t => t).Select(t => t.name + t.position));
	}

	[Fact]
	public void SettingsAreChangedSavedAndAppliedFromTheMenuAndThePause()
	{
		Open("menu");
		Host.Tap(400, 490);
		Assert.Empty(Buttons("button_start_game.png"));
		Host.Tap(700, 190);
		Host.Tap(700, 290);
		Host.Tap(700, 390);
		Host.Tap(700, 510);
		// The three fields are split by semicolons; the first follows the quality level (4) and
		// the last the listener volume (0).
		Assert.Equal("4;0;0", PlayerPrefs.GetString("Settings"));
		Assert.Equal(4, QualitySettings.GetQualityLevel());
		Assert.Equal(0, AudioListener.volume);
		Assert.Single(Buttons("button_start_game.png"));

		Open("protolevel1");
		Host.Press(KeyCode.Escape);
		// Settings opened from the pause menu hide its continue button while SettingsScreen.active
		// is set; (700, 290) then turns the middle field from 0 to 1, and (700, 510) saves and
		// brings the pause buttons back.
		Host.Tap(400, 410);
		Assert.Empty(Buttons("button_continue.png"));
		Assert.True(SettingsScreen.active);
		Host.Tap(700, 290);
		Host.Tap(700, 510);
		Assert.Equal("4;1;0", PlayerPrefs.GetString("Settings"));
		Assert.Single(Buttons("button_continue.png"));
	}

	[Fact]
	public void CreditsShowFor17Seconds()
	{
		Open("menu");
		Host.Tap(400, 580);
		Assert.NotNull(Find("Credits(Clone)"));
		Assert.Empty(Buttons("button_start_game.png"));
		// 17.1 seconds, just past the 17 the credits last, removes them and brings back the menu.
		Host.Run(17.1f);
		Assert.Null(Find("Credits(Clone)"));
		Assert.Single(Buttons("button_start_game.png"));
		Assert.True(Shown("MAGIC ISLAND BOWLING"));
	}

	[Fact]
	public void LoadingScreenLowersASmallAndroidDevice()
	{
		PlayerPrefs.SetString("Settings", "5;1;1");
		// An Android device with 64 of graphics memory must come down to 320 by 480, quality 0 and
		// the settings "0;0;0.9", whatever was saved before.
		Host.SetDevice(RuntimePlatform.Android, 64);
		Host.Load("loading");
		Host.Run(1);
		AssertScene("menu");
		Assert.Equal(320, Screen.width);
		Assert.Equal(480, Screen.height);
		Assert.Equal("0;0;0.9", PlayerPrefs.GetString("Settings"));
		Assert.Equal(0, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void StoryEndsInTheTutorialWhichATapLeaves()
	{
		Open("story");
		Animator character = Find("Story Character").GetComponent<Animator>();
		Assert.True(character.GetBool("idle"));
		// After 2 seconds the character's and the camera's story animations both stand at speed 0;
		// 17 seconds later the camera's runs again and the character is no longer idle.
		Host.Run(2);
		Assert.Equal(0, Find("Story Character").animation["story1"].speed);
		Assert.Equal(0, Camera.main.animation["story1_cam"].speed);
		Host.Run(17);
		Assert.Equal(1, Camera.main.animation["story1_cam"].speed);
		Assert.False(character.GetBool("idle"));
		Host.Run(2);
		Assert.True(Find("Boat").GetComponent<MoveUp>().enabled);
		// In the boat the character sinks at the speed InBoat gives it.
		float boarded_at = Find("Story Character").transform.position.y;
		Host.Run(1);
		// Checked to one decimal place: one second in the boat takes the character 3 units lower.
		Assert.Equal(boarded_at - 3, Find("Story Character").transform.position.y, 1);
		Assert.Equal("protolevel1", PlayerPrefs.GetString("AppKeyStore"));
		Host.Run(2);
		AssertScene("tutorial");
		Timer timer = Find("Level Manager").GetComponent<Timer>();
		// The timer is read after a frame; after Escape and a further second it must not have
		// moved, yet the tutorial shows no pause menu.
		Host.Step();
		float stopped_at = timer.time;
		Host.Press(KeyCode.Escape);
		Host.Run(1);
		Assert.Equal(stopped_at, timer.time);
		Assert.Empty(Buttons("button_continue.png"));
		// A tap at (500, 300) leaves the tutorial for the first level.
		Host.Tap(500, 300);
		AssertScene("protolevel1");
	}

	[Fact]
	public void LevelControlsWalkAimZoomAndFire()
	{
		Open("protolevel1");
		Host.Run(1.5f);
		Assert.True(Shown("Time:118"));
		Host.Hold(900, 600, 0.5f);
		// Holding (900, 600) for half a second turns the player by 0.5, one unit per second held,
		// checked to two decimals.
		Assert.Equal(0.5f, Find("Player").GetComponent<MoveInACircleAround>().degress, 2);
		Host.Hold(60, 570, 0.5f);
		// Holding (60, 570) tilts the cannon up, and holding (190, 570) for a second tilts it down
		// past the same margin.
		Assert.True(Find("Cannon").transform.forward.y > 0.2f);
		Host.Hold(190, 570, 1);
		Assert.True(Find("Cannon").transform.forward.y < -0.2f);
		Host.Tap(60, 440);
		Assert.Equal(3, Find("Aim Camera").GetComponent<Camera>().depth);
		Host.Tap(60, 440);
		// A second tap on the zoom point right away leaves the aim camera at depth 3; only after a
		// second does a tap put it back to −1.
		Assert.Equal(3, Find("Aim Camera").GetComponent<Camera>().depth);
		Host.Run(1);
		Host.Tap(60, 440);
		Assert.Equal(-1, Find("Aim Camera").GetComponent<Camera>().depth);
		Host.Tap(500, 300);
		Host.Tap(500, 300);
		Host.Run(2.5f);
		Host.Tap(500, 300);
		// After two quick taps and 2.5 seconds, a third tap leaves one bullet in the scene; a tap
		// a second later makes it two.
		Assert.Single(Host.Scene(), g => g.name == "Bullet(Clone)");
		Host.Run(1);
		Host.Tap(500, 300);
		Assert.Equal(2, Host.Scene().Count(g => g.name == "Bullet(Clone)"));
	}

	[Fact]
	public void ShotWallsCollectTheirBallsAndWinTheLevel()
	{
		PlayerPrefs.SetString("AppKeyStore", "protolevel1");
		Open("protolevel1");
		// The first wall's ball disappears and the count of magic balls becomes 1; the second wall
		// then wins the level.
		ShootFirstWall();
		Assert.Null(Find("Wall A Ball"));
		Assert.Equal(1, Find("Level Manager").GetComponent<LevelMainScript>().nrOfMagicBalls);
		ShootSecondWall();
		Assert.True(Shown("You have won!"));
		Assert.NotNull(Find("WinEffect(Clone)"));
		// The button at (580, 430) after a win advances the saved level from 1 to 2 and loads it a
		// second later.
		Host.Tap(580, 430);
		Assert.Equal("protolevel2", PlayerPrefs.GetString("AppKeyStore"));
		Host.Run(1);
		AssertScene("protolevel2");
	}

	[Fact]
	public void PauseMenuAndBackgroundFreezeTheLevel()
	{
		Open("protolevel1");
		Host.Press(KeyCode.Escape);
		Timer timer = Find("Level Manager").GetComponent<Timer>();
		Assert.Single(Buttons("button_continue.png"));
		Assert.True(Buttons("button_right.png").Single().disabled);
		Assert.Equal(0, Find("Terrain").audio.volume);
		Host.Step();
		float paused_at = timer.time;
		Host.Run(1);
		// While paused the timer stands still; after continuing it runs down, so half a second
		// later it is lower than where it stopped.
		Assert.Equal(paused_at, timer.time);
		Host.Tap(400, 220);
		Host.Run(0.5f);
		Assert.Empty(Buttons("button_continue.png"));
		Assert.True(timer.time < paused_at);
		// Going to the background sets timeScale to 0 and shows the pause menu; coming back sets
		// timeScale to 1.
		Host.Background(true);
		Assert.Equal(0, Time.timeScale);
		Assert.Single(Buttons("button_continue.png"));
		Host.Background(false);
		Assert.Equal(1, Time.timeScale);
		Host.Tap(400, 510);
		Host.Run(1);
		AssertScene("menu");
	}

	[Fact]
	public void FinalLevelIsLostWhenTimeRunsOut()
	{
		Open("theFinal");
		Assert.True(Shown("Coins:0"));
		Assert.Empty(Buttons("button_right.png"));
		// 61 seconds is past the final level's time limit, so the level ends lost; the button at
		// (300, 430) restarts it through loading_switch.
		Host.Run(61);
		Assert.True(Shown("Game Over!"));
		Assert.NotNull(Find("LoseEffect(Clone)"));
		Host.Tap(300, 430);
		AssertScene("loading_switch");
		Host.Run(1);
		AssertScene("theFinal");
	}

	[Fact]
	public void PushedCrateFallsSlidesAndStopsAndTheMoverMoves()
	{
		Open("protolevel1");
		GameObject crate = Find("Crate");
		Host.Run(0.5f);
		// Half a second in, the crate has dropped below y 2.5 and moved right of its starting x of
		// −6.
		Assert.True(crate.transform.position.y < 2.5f && crate.transform.position.x > -6);
		Host.Run(4);
		Assert.False(crate.GetComponent<GravityMoveController>().activ);
		Assert.True(crate.GetComponent<Gravity>().enabled);
		Vector3 stopped = crate.transform.position;
		Assert.InRange(stopped.x, -1, 2);
		Assert.InRange(stopped.y, 0.4f, 0.6f);
		Host.Run(1);
		// The comparison uses Vector3.Equals, which here accepts a squared difference under 1e-9,
		// so the crate must stay put for the whole second.
		Assert.Equal(stopped, crate.transform.position);
		// By now the object named Drifter must stand at x 5.5, to one decimal.
		Assert.Equal(5.5f, Find("Drifter").transform.position.x, 1);

		// A push to the left slides as far as one to the right.
		Open("protolevel1");
		crate = Find("Crate");
		crate.GetComponent<GravityMoveController>().direction = new Vector3(-1, 0, 0);
		// UpdateData is called after the new direction is set, so the controller takes it up
		// before the run.
		crate.GetComponent<GravityMoveController>().UpdateData();
		Host.Run(4.5f);
		// From x −6 the right push ends in −1 to 2 and the left one in −13 to −11, about six units
		// either way.
		Assert.InRange(crate.transform.position.x, -13, -11);

		// A slide that ends against a block goes back to where the crate stood, not to the origin.
		Open("protolevel1");
		crate = Find("Crate");
		// The block at x −2 stands in the crate's path; scaling by (1, 0, 1) zeroes y, so only x
		// and z are compared with the crate's start at (−6, −6).
		new GameObject("Block").AddComponent<BoxCollider>().transform.position = new Vector3(-2, 0.5f, -6);
		Host.Run(4.5f);
		Assert.Equal(new Vector3(-6, 0, -6), Vector3.Scale(crate.transform.position, new Vector3(1, 0, 1)));

		// Off the edge of a ledge along x, an object slides down in small steps and keeps its z.
		GameObject ledge = new GameObject("Ledge");
		ledge.AddComponent<BoxCollider>().size = new Vector3(10, 0.5f, 4);
		// The ledge spans x −10 to 0 (−5 ± 10/2) and y 0 to 0.5, so the rock, a unit box centered
		// at x 0.2, reaches 0.7 past its right edge.
		ledge.transform.position = new Vector3(-5, 0.25f, 10);
		GameObject rock = new GameObject("Rock");
		rock.AddComponent<BoxCollider>();
		rock.AddComponent<Gravity>().precision = 0.1f;
		rock.transform.position = new Vector3(0.2f, 1, 10);
		Host.Run(1);
		// The rock is clear of the ledge once its left face reaches x 0, at center 0.5; from 0.2
		// that is 0.3, three steps of the set precision of 0.1, and the range allows up to half a
		// step more.
		Assert.InRange(rock.transform.position.x, 0.5f, 0.55f);
		Assert.InRange(rock.transform.position.y, 0.4f, 0.6f);
		Assert.Equal(10, rock.transform.position.z);
	}
}
