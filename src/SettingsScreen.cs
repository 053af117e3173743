using UnityEngine;

/// <summary>
/// The settings screen (the "settings" resource): a line and a button for quality, effects and
/// volume, and a back button. Quit saves and applies the settings and hands back to the pause menu
/// in a level, else to the main menu.
/// </summary>
public class SettingsScreen : MonoBehaviour
{
	public static SettingsScreen instance;
	public static bool active { get { return instance && instance.shown; } }

	private bool shown;
	private UIButton last_pressed;
	private UISprite window;
	private UITextInstance quality_line;
	private UITextInstance effects_line;
	private UITextInstance volume_line;
	private UIButton quality_button;
	private UIButton effects_button;
	private UIButton volume_button;
	private UIButton back_button;

	void Awake()
	{
		instance = this;
		UIText fnt = new UIText("HUD_Font", "HUD_Font.png");
		// Laid out for 960x640 like the other screens; the text is scaled as the HUD scales it.
		float scale = GUISizer.createX(fnt.sizeForText("00").x, 960) / fnt.sizeForText("00").x * 1.5f;
		window = UI.firstToolkit.addSprite("window.png", 0, 0);
		window.setSize(GUISizer.createX(960, 960), GUISizer.createY(640, 640));
		quality_line = fnt.addTextInstance("", GUISizer.createX(200, 960), GUISizer.createY(170, 640), scale);
		effects_line = fnt.addTextInstance("", GUISizer.createX(200, 960), GUISizer.createY(270, 640), scale);
		volume_line = fnt.addTextInstance("", GUISizer.createX(200, 960), GUISizer.createY(370, 640), scale);
		quality_button = createButton("empty_button.png", "empty_button_pressed.png", 150);
		effects_button = createButton("empty_button.png", "empty_button_pressed.png", 250);
		volume_button = createButton("empty_button.png", "empty_button_pressed.png", 350);
		back_button = createButton("back_button.png", "back_button_pressed.png", 470);
		Restore();
	}

	private UIButton createButton(string image, string pressed_image, float y)
	{
		UIButton b = UIButton.create(image, pressed_image, (int)GUISizer.createX(660, 960), (int)GUISizer.createY(y, 640));
		b.setSize(GUISizer.createX(120, 960), GUISizer.createY(80, 640));
		return b;
	}

	void Update()
	{
		if (!shown)
			return;
		// A value changes once a press, however long the button is held.
		UIButton pressed = quality_button.highlighted ? quality_button : effects_button.highlighted ? effects_button : volume_button.highlighted ? volume_button : null;
		if (pressed != last_pressed) {
			if (pressed == quality_button)
				Settings.quality = (Settings.quality + 1) % QualitySettings.names.Length;
			if (pressed == effects_button)
				Settings.more_effects = !Settings.more_effects;
			// Volume steps by a tenth and wraps from full to silent.
			if (pressed == volume_button)
				Settings.volume = Settings.volume > 0.95f ? 0.0f : Mathf.Round(Settings.volume * 10 + 1) / 10;
		}
		last_pressed = pressed;
		showValues();
		if (back_button.highlighted)
			Quit();
	}

	private void showValues()
	{
		quality_line.text = "Quality: " + QualitySettings.names[Settings.quality];
		effects_line.text = "Effects: " + (Settings.more_effects ? "On" : "Off");
		volume_line.text = "Volume: " + Mathf.RoundToInt(Settings.volume * 100) + "%";
	}

	private void setHidden(bool hidden)
	{
		shown = !hidden;
		window.hidden = hidden;
		quality_line.hidden = hidden;
		effects_line.hidden = hidden;
		volume_line.hidden = hidden;
		quality_button.hidden = hidden;
		effects_button.hidden = hidden;
		volume_button.hidden = hidden;
		back_button.hidden = hidden;
	}

	public void Restore()
	{
		showValues();
		setHidden(false);
	}

	public void Quit()
	{
		Settings.SaveSettings();
		Settings.apply();
		setHidden(true);
		if (HUD.instance)
			HUD.instance.Pause();
		else
			MainMenu.instance.Restore();
	}
}
