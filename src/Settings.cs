/*
 * Keeps quality, effects and volume as static fields, defaulting to level 3, effects on and full
 * volume. LoadSettings reads them from PlayerPrefs, SaveSettings writes them back, and apply
 * passes quality and volume to the engine. Numbers use the invariant culture, so 0.5 is stored as
 * "0.5" on any locale.
 */
using System.Globalization;
using UnityEngine;

/// <summary>
/// The player's settings, kept under the PlayerPrefs key "Settings" as "quality;effects;volume".
/// </summary>
public static class Settings
{
	public static int quality = 3;
	public static bool more_effects = true;
	public static float volume = 1.0f;

	public static void LoadSettings()
	{
		if (PlayerPrefs.HasKey("Settings")) {
			string[] values = PlayerPrefs.GetString("Settings").Split(';');
			quality = int.Parse(values[0], CultureInfo.InvariantCulture);
			// Any value other than "1" reads as off.
			more_effects = values[1] == "1";
			volume = float.Parse(values[2], CultureInfo.InvariantCulture);
		}
	}

	public static void SaveSettings()
	{
		PlayerPrefs.SetString("Settings", quality + ";" + (more_effects ? "1" : "0") + ";" + volume.ToString(CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
	}

	public static void apply()
	{
		QualitySettings.SetQualityLevel(quality);
		AudioListener.volume = volume;
	}
}
