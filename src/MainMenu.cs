/*
 * Builds the main menu in `Start` from `UIButton` and `UIText` elements placed through `GUISizer`
 * against a 960 by 640 layout, with a grid of level buttons laid out from the values in
 * `map_declaration`. Progress is read from the AppKeyStore preference and decides which level
 * buttons and whether the new-level button are enabled. `Update` polls each button's `highlighted`
 * flag and switches views by toggling `hidden` flags. Scenes are opened by creating a persistent
 * object with a `LoadScene` whose `Name` is the target, then loading loading_switch, where that
 * `LoadScene` waits and loads `Name`.
 */
using UnityEngine;
using System.Collections.Generic;
public class MainMenu : MonoBehaviour
{

		UIText fnt;
		UITextInstance title;
		UIButton start_game_button;
		UIButton new_game_button;
		UIButton credits_button;
		UIButton map_button;
		UIButton return_button;
		UIButton settings_button;
		UIButton new_level_button;
	
		//Level Buttons
		List <UIButton> level_buttons = new List<UIButton> ();
		List <UITextInstance> level_numbers = new List<UITextInstance> ();
	
		//Prefabs
		public TextAsset map_declaration;
		public GameObject credits_object;
	
		public static MainMenu instance;
		/// <summary>
		/// This field is static, so it survives scene loads. When it is set, `Start` opens the
		/// credits at once, and `Restore` clears it.
		/// </summary>
		public static bool hasToShowCredits = false;

		// Use this for initialization
		void  Start ()
		{
		
				//Settings:
				Settings.LoadSettings ();
				fnt = new UIText ("HUD_Font", "HUD_Font.png");
		
				//The title
				Vector2 fontsize = fnt.sizeForText ("00");
				Vector2 mysize = GUISizer.createSize (fontsize.x, fontsize.y, 960, 640);
				// `my_factor` is the ratio between `GUISizer`'s size for the text 00 and its raw
				// font size; the title uses 2.5 times it.
				float my_factor = mysize.x / fontsize.x;
				// The title is centred horizontally by subtracting half its scaled width. Its y is
				// half the screen, minus half a scaled letter height, minus `createY(230, 640)`.
				title = fnt.addTextInstance ("MAGIC ISLAND BOWLING", Screen.width / 2 - fnt.sizeForText ("MAGIC ISLAND BOWLING").x * my_factor * 2.5f / 2, Screen.height / 2 - fnt.sizeForText ("M").y * my_factor * 2.5f / 2 - GUISizer.createY (230, 640), my_factor * 2.5f);
		
				title.setColorForAllLetters (Color.black);
		
				//The buttons
				start_game_button = UIButton.create ("button_start_game.png", "button_start_game_pressed.png", (int)GUISizer.createX (352, 960), (int)GUISizer.createY (200, 640));
				start_game_button.setSize (GUISizer.createSize ((int)start_game_button.width, (int)start_game_button.height, 960f, 640f).x, GUISizer.createSize ((int)start_game_button.width, (int)start_game_button.height, 960f, 640f).y);

				new_game_button = UIButton.create ("button_new_game.png", "button_new_game_pressed.png", (int)GUISizer.createX (352, 960), (int)GUISizer.createY (290, 640));
				new_game_button.setSize (GUISizer.createSize ((int)new_game_button.width, (int)new_game_button.height, 960f, 640f).x, GUISizer.createSize ((int)new_game_button.width, (int)new_game_button.height, 960f, 640f).y);

				map_button = UIButton.create ("map_button.png", "map_button_pressed.png", (int)GUISizer.createX (352, 960), (int)GUISizer.createY (380, 640));
				map_button.setSize (GUISizer.createSize ((int)map_button.width, (int)map_button.height, 960f, 640f).x, GUISizer.createSize ((int)map_button.width, (int)map_button.height, 960f, 640f).y);

				settings_button = UIButton.create ("button_settings.png", "button_settings_pressed.png", (int)GUISizer.createX (352, 960), (int)GUISizer.createY (470, 640));
				settings_button.setSize (GUISizer.createSize ((int)settings_button.width, (int)settings_button.height, 960f, 640f).x, GUISizer.createSize ((int)settings_button.width, (int)settings_button.height, 960f, 640f).y);

				credits_button = UIButton.create ("button_credits.png", "button_credits_pressed.png", (int)GUISizer.createX (352, 960), (int)GUISizer.createY (560, 640));
				credits_button.setSize (GUISizer.createSize ((int)credits_button.width, (int)credits_button.height, 960f, 640f).x, GUISizer.createSize ((int)credits_button.width, (int)credits_button.height, 960f, 640f).y);
	
				//Detarmine the last level the player has completed
				string s;
				// A saved value such as protolevel12 gives nr 12, story or a missing key gives 0,
				// and any other string gives 30. A protolevel value with a non-numeric remainder
				// makes `int.Parse` throw.
				if (PlayerPrefs.HasKey ("AppKeyStore")) {
						s = PlayerPrefs.GetString ("AppKeyStore");
				} else {
						s = "story";
				}
				int nr = 0;
				if (s.Contains ("protolevel")) {
						nr = int.Parse (s.Replace ("protolevel", string.Empty));
				} else if (s == "story") {
						nr = 0;
				} else {
						nr = 30;
				}
	
				//Map Buttons
				Parser p = new Parser (map_declaration.text);
				// `dx` is the width of one full row, (offsetX + level_symbol_width) *
				// levels_per_row; for example, (20 + 80) * 5 = 500 before scaling.
				int dx = (p.getInt ("offsetX") * p.getInt ("levels_per_row") + p.getInt ("level_symbol_width") * p.getInt ("levels_per_row")); 
				dx = (int)GUISizer.createX (dx, 960);
				Vector2 map_start = new Vector2 (GUISizer.createX (p.getFloat ("map_start_x"), 960), GUISizer.createY (p.getFloat ("map_start_y"), 640));
				for (int i = 0; i < p.getInt ("number_of_levels"); i++) {
						// `add_line` is the row index from integer division; for example, i 7 with
						// 5 per row is row 1.
						int add_line = i / p.getInt ("levels_per_row");
						
						// x steps one column per `i` and subtracts add_line * dx to wrap each row
						// back to the start. With a step of 100 and a `dx` of 500, i 7 lands at
						// 700 - 500 = 200, the third column. y adds offsetY per row.
						level_buttons.Add (UIButton.create ("empty_button.png", "empty_button_pressed.png", (int)(map_start.x + i * GUISizer.createX (p.getFloat ("level_symbol_width") + p.getInt ("offsetX"), 960) - add_line * dx), (int)(map_start.y + add_line * GUISizer.createY (p.getFloat ("offsetY"), 640))));
						level_buttons [level_buttons.Count - 1].setSize (GUISizer.createX (p.getFloat ("level_symbol_width"), 960), GUISizer.createY (p.getFloat ("level_symbol_height"), 640));
						level_numbers.Add (fnt.addTextInstance ((i + 1).ToString (), i * 40, 0, my_factor * 1.5f));
						// Indexing `level_numbers` with `level_buttons.Count - 1` reaches the same
						// entry because both lists grow by one per pass.
						level_numbers [level_buttons.Count - 1].position = level_buttons [level_buttons.Count - 1].position;
						// Centres the number on its button: x shifts by half the button width
						// minus half the text width, and y by half the button height less half the
						// text height.
						level_numbers [level_numbers.Count - 1].position = new Vector3 (level_numbers [level_numbers.Count - 1].position.x + GUISizer.createX (p.getFloat ("level_symbol_width"), 960) / 2 - fnt.sizeForText ((i + 1).ToString ()).x * my_factor * 1.5f / 2, level_numbers [level_numbers.Count - 1].position.y - GUISizer.createY (p.getFloat ("level_symbol_height"), 640) / 2 + fnt.sizeForText ((i + 1).ToString ()).y * my_factor * 1.5f / 2);
						level_buttons [level_buttons.Count - 1].hidden = true;
						level_numbers [level_buttons.Count - 1].hidden = true;
						
						//Color level buttons
						if (i + 1 > nr) {
								
								level_buttons [level_buttons.Count - 1].disabled = true;
								level_buttons [level_buttons.Count - 1].color = Color.gray;
						}
						
				}
				// The button is placed below the grid by number_of_levels / levels_per_row rows
				// (integer division) plus `createY(70, 640)`.
				new_level_button = UIButton.create ("button_new_level.png", "button_new_level_pressed.png", (int)(Screen.width / 2 - GUISizer.createX (215.5f, 960)), (int)(map_start.y + p.getInt ("number_of_levels") / p.getInt ("levels_per_row") * GUISizer.createY (p.getFloat ("level_symbol_height"), 640) + GUISizer.createY (70, 640)));
				new_level_button.setSize (GUISizer.createX (new_level_button.width, 960), GUISizer.createY (new_level_button.height, 640)); 
				new_level_button.hidden = true;
				// The new-level button stays disabled and gray until `nr` is at least 17.
				if (nr < 17) {
						new_level_button.color = Color.gray;
						new_level_button.disabled = true;
				}
				// This uses `level_buttons[0]` for position and size, so number_of_levels must be
				// at least 1 or this line throws.
				return_button = UIButton.create ("back_button.png", "back_button_pressed.png", (int)level_buttons [0].position.x, (int)(map_start.y - GUISizer.createY (p.getFloat ("level_symbol_height"), 640) - GUISizer.createY (20, 640)));
				return_button.setSize (level_buttons [0].width, level_buttons [0].height);
				return_button.hidden = true;
		
				instance = this;
				//Set credits if there should be one _______________
				if (hasToShowCredits) {
						map_button.hidden = true;
						credits_button.hidden = true;
						start_game_button.hidden = true;
						new_game_button.hidden = true;
						settings_button.hidden = true;
						new_level_button.hidden = true;
						return_button.hidden = true;
						title.hidden = true;
						Instantiate (credits_object);
				}
				Settings.apply ();
		}
	
		// Update is called once per frame
		void  Update ()
		{
				//Start button - StoryMode
				if (start_game_button.highlighted) {
						// The object, kept across the load by `DontDestroyOnLoad`, carries the
						// target scene name; this button opens the saved level, or story when none
						// is saved.
						GameObject g = new GameObject ("12345");
						g.AddComponent<LoadScene> ();
						DontDestroyOnLoad (g);
						string s;
						if (PlayerPrefs.HasKey ("AppKeyStore")) {
								s = PlayerPrefs.GetString ("AppKeyStore");
						} else {
								s = "story";
						}
						g.GetComponent<LoadScene> ().Name = s;
						Application.LoadLevel ("loading_switch");
				}
		
				//new Game Button 
				if (new_game_button.highlighted) {
						// New game overwrites saved progress with protolevel1 and saves it before
						// opening the story scene.
						PlayerPrefs.SetString ("AppKeyStore", "protolevel1");
						PlayerPrefs.Save ();
						GameObject g = new GameObject ("12345");
						g.AddComponent<LoadScene> ();
						DontDestroyOnLoad (g);
						g.GetComponent<LoadScene> ().Name = "story";
						Application.LoadLevel ("loading_switch");
				}

				//Credits Button
				if (credits_button.highlighted) {
						map_button.hidden = true;
						credits_button.hidden = true;
						start_game_button.hidden = true;
						new_game_button.hidden = true;
						settings_button.hidden = true;
						new_level_button.hidden = true;
						return_button.hidden = true;
						title.hidden = true;
						Instantiate (credits_object);
				}
		
				//Show Level Menu
				if (map_button.highlighted) {
						// The map view keeps the title visible but shows the level grid, the back
						// button and the new-level button.
						map_button.hidden = true;
						credits_button.hidden = true;
						start_game_button.hidden = true;
						new_game_button.hidden = true;
						settings_button.hidden = true;
						new_level_button.hidden = false;
						return_button.hidden = false;
						foreach (UIButton button in level_buttons) {
								button.hidden = false;
						}
						foreach (UITextInstance a in level_numbers) {
								a.hidden = false;
						}
				}
		
				//Settings
				if (settings_button.highlighted) {
						map_button.hidden = true;
						credits_button.hidden = true;
						start_game_button.hidden = true;
						new_game_button.hidden = true;
						settings_button.hidden = true;
						title.hidden = true;
						// An existing `SettingsScreen` is restored instead of loading a second
						// copy of the settings prefab.
						if (!SettingsScreen.instance)
								Instantiate (Resources.Load ("settings"));
						else
								SettingsScreen.instance.Restore ();
				}
		
				//New Level Button: RandomL
				if (new_level_button.highlighted) {
						GameObject g = new GameObject ("12345");
						g.AddComponent<LoadScene> ();
						DontDestroyOnLoad (g);
						g.GetComponent<LoadScene> ().Name = "randomL";
						Application.LoadLevel ("loading_switch");
				}
		
				//Level Buttons:
				if (map_button.hidden) {
						foreach (UIButton button in level_buttons) {
								if (button.highlighted) {
										GameObject g = new GameObject ("12345");
										g.AddComponent<LoadScene> ();
										DontDestroyOnLoad (g);
										// Button 20 opens theFinal; the others open protolevel
										// plus the 1-based button index, so the third opens
										// protolevel3.
										if (level_buttons.IndexOf (button) + 1 != 20) {
												g.GetComponent<LoadScene> ().Name = "protolevel" + (level_buttons.IndexOf (button) + 1);
										} else {
												g.GetComponent<LoadScene> ().Name = "theFinal";
										}	
										Application.LoadLevel ("loading_switch");
								}
						}
				}
		
				//Returnbutton:
				if (return_button.highlighted) {
						// Back returns to the main buttons. The map view never hid the title, so
						// it is left as it is.
						map_button.hidden = false;
						credits_button.hidden = false;
						start_game_button.hidden = false;
						new_game_button.hidden = false;
						settings_button.hidden = false;
						new_level_button.hidden = true;
						return_button.hidden = true;
						foreach (UIButton button in level_buttons) {
								button.hidden = true;
						}
						foreach (UITextInstance a in level_numbers) {
								a.hidden = true;
						}
				}
		}

		/// <summary>
		/// Brings back the main buttons and the title and clears `hasToShowCredits`. The map grid
		/// and its back and new-level buttons stay as they are.
		/// </summary>
		public void  Restore ()
		{
				map_button.hidden = false;
				credits_button.hidden = false;
				start_game_button.hidden = false;
				new_game_button.hidden = false;
				settings_button.hidden = false;
				title.hidden = false;
				hasToShowCredits = false;
		}
}
