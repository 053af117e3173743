// Stand-in for the game engine's runtime services (Time, Input, KeyCode, Screen, Application,
// RuntimePlatform, SystemInfo, QualitySettings, AudioListener, PlayerPrefs, Resources,
// WaitForSeconds, WaitForEndOfFrame): the values the host sets and the scripts read.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { None, Escape }

	// One touch, which is also the Fire1 button.
	public static class Input
	{
		internal static bool touching, began;
		internal static Vector2 touchStart, touchPosition;
		internal static KeyCode pressed;

		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && key == pressed; }
		public static bool GetButton(string buttonName) { return buttonName == "Fire1" && touching; }
		public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && began; }
		// From the bottom left, as in the engine.
		public static Vector3 mousePosition { get { return new Vector3(touchPosition.x, Screen.height - touchPosition.y, 0); } }
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class SystemInfo
	{
		public static int graphicsMemorySize { get; internal set; }
	}

	public static class Application
	{
		public static RuntimePlatform platform { get; internal set; }
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		// The load takes effect at the end of the frame.
		public static void LoadLevel(int index) { Host.loadRequest = index; }
		public static void LoadLevel(string name)
		{
			if (!Host.sceneNames.Contains(name)) throw new System.ArgumentException("scene not in the build: " + name);
			LoadLevel(Host.sceneNames.IndexOf(name));
		}
	}

	public static class QualitySettings
	{
		public static readonly string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		static int level = 3;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = index; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	// Kept in a file in the working directory on Save(), read back at the next start.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> stored;

		internal static Dictionary<string, string> values
		{
			get
			{
				if (stored == null)
					stored = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				return stored;
			}
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static string GetString(string key) { string v; return values.TryGetValue(key, out v) ? v : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
		public static void Save() { File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value)); }
	}

	public static class Resources
	{
		public static Object Load(string path) { Object o; return Host.resources.TryGetValue(path, out o) ? o : null; }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame
	{
	}
}
