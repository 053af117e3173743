using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a clean engine with play's scenes and no saved prefs, and plays as a player
// would: taps, holds, keys and waits.
public abstract class GameTest
{
	protected GameTest()
	{
		Host.Reset();
		Scenes.Register();
		PlayerPrefs.DeleteAll();
		Settings.quality = 3;
		Settings.more_effects = true;
		Settings.volume = 1;
	}

	protected static void Open(string scene)
	{
		Host.Load(scene);
		Host.Step();
	}

	// From the player's start, once the first shot's three seconds have passed.
	protected static void ShootFirstWall()
	{
		Host.Run(3);
		Host.Tap(500, 300);
		Host.Run(2);
	}

	// A quarter turn round the island, then a shot.
	protected static void ShootSecondWall()
	{
		Host.Hold(900, 600, Mathf.PI / 2);
		Host.Run(2);
		Host.Tap(500, 300);
		Host.Run(4);
	}

	protected static List<UIButton> Buttons(string image)
	{
		return UI.firstToolkit.elements.OfType<UIButton>().Where(b => !b.hidden && b.filename == image).ToList();
	}

	protected static Rect Box(string image) { return Buttons(image).Single().box; }

	protected static bool Shown(string text) { return UI.firstToolkit.elements.OfType<UITextInstance>().Any(t => !t.hidden && t.text == text); }

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	protected static void AssertScene(string scene) { Assert.Equal(scene, Application.loadedLevelName); }
}
