// The start: does the engine's part for the game's scripts. It builds play's scenes, starts at the
// first, and runs the commands read from standard input, one a line:
//   tap X Y | hold X Y SECONDS | key Escape | wait SECONDS | background | foreground | show
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Host.Reset();
		int width = 960, height = 640;
		for (int i = 0; i < args.Length; i += 2) {
			string value = i + 1 < args.Length ? args[i + 1] : "";
			switch (args[i]) {
				case "-screen-width": width = int.Parse(value); break;
				case "-screen-height": height = int.Parse(value); break;
				case "-platform": Host.SetDevice(Enum.Parse<RuntimePlatform>(value), SystemInfo.graphicsMemorySize); break;
				case "-graphics-memory": Host.SetDevice(Application.platform, int.Parse(value)); break;
				default:
					Console.Error.WriteLine("usage: play [-screen-width W -screen-height H] [-platform Android] [-graphics-memory MB]");
					Environment.Exit(2);
					break;
			}
		}
		Screen.SetResolution(width, height, true);
		Scenes.Register();
		Host.sceneLoaded += name => Console.WriteLine("scene " + name);
		Host.Load("loading");
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0)
				continue;
			Console.WriteLine("> " + line.Trim());
			switch (w[0]) {
				case "tap": Host.Tap(Number(w[1]), Number(w[2])); break;
				case "hold": Host.Hold(Number(w[1]), Number(w[2]), Number(w[3])); break;
				case "key": Host.Press(Enum.Parse<KeyCode>(w[1])); break;
				case "wait": Host.Run(Number(w[1])); break;
				case "background": Host.Background(true); break;
				case "foreground": Host.Background(false); break;
				case "show": Show(); break;
				default: Console.WriteLine("unknown command"); break;
			}
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// The scene, every shown text, button and sprite with its box, the active objects with their
	// positions, and the PlayerPrefs.
	static void Show()
	{
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "scene {0} ({1}), time {2:0.00}, time scale {3}, screen {4}x{5}",
			Application.loadedLevelName, Application.loadedLevel, Time.time, Time.timeScale, Screen.width, Screen.height));
		foreach (object e in UI.firstToolkit.elements) {
			UITextInstance t = e as UITextInstance;
			UISprite s = e as UISprite;
			if (t != null && !t.hidden)
				Console.WriteLine("  text \"" + t.text + "\" " + Box(t.box));
			if (s != null && !s.hidden)
				Console.WriteLine("  " + (s is UIButton ? "button " : "sprite ") + s.filename + " " + Box(s.box) + (s is UIButton && ((UIButton)s).disabled ? " disabled" : ""));
		}
		foreach (GameObject g in Host.Scene().Where(g => g.activeInHierarchy))
			Console.WriteLine("  object " + g.name + " " + g.transform.position);
		foreach (KeyValuePair<string, string> p in PlayerPrefs.values)
			Console.WriteLine("  pref " + p.Key + " = " + p.Value);
	}

	static string Box(Rect r)
	{
		return string.Format(CultureInfo.InvariantCulture, "at {0:0.#},{1:0.#} size {2:0.#}x{3:0.#}", r.x, r.y, r.width, r.height);
	}
}
