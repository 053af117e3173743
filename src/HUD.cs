/*
 * Builds the game's on-screen HUD and turns its button and key state into gameplay, pause and
 * scene changes. Start creates text, touch buttons and overlay sprites scaled from a 960x640
 * layout. Each Update then moves the player and cannon, toggles a crosshair view, fires, pauses,
 * or leaves the level. Win and Lose run coroutines that play animations and only then set mode_win
 * or mode_lose, which Update reads to switch to end-of-level buttons. Pausing comes from Update,
 * Pause or OnApplicationPause, and the Continue coroutine undoes it after a delay.
 */
using UnityEngine;
using System.Collections;

public class HUD : MonoBehaviour
{
	/// <summary>
	/// Shared font; every text instance in Start is created from it.
	/// </summary>
	private UIText fnt;
	private UITextInstance time;
	private UITextInstance won;
	private UITextInstance gameover;
	private UITextInstance coins;
	
	/// <summary>
	/// Read each frame for the time display, stopped every frame while paused, and reactivated
	/// through its active flag in Continue.
	/// </summary>
	public Timer timer = null;
	public Color timer_gui_color;
	
	private UIButton button_right;
	private UIButton button_up;
	private UIButton replay_button;
	private UIButton nextlevel_button;
	private UIButton button_down;
	private UIButton button_crosshair;
	private UIButton button_continue;
	private UIButton button_replay_menu;
	private UIButton button_menu;
	private UIButton button_settings;
	private UIButton button_pause;
	public CircleMoveController player = null;
	/// <summary>
	/// True while a control button is held this frame, which blocks Fire1 shooting in the same
	/// frame.
	/// </summary>
	public bool onMove = false;
	public Shooter_Proto shooter = null;
	private float lastShootTime = 0.0f;
	/// <summary>
	/// Minimum seconds between shots: with 3.0 and a shot at 10.0, Fire1 works again only once
	/// Time.time passes 13.0.
	/// </summary>
	public float shotTimeDiff = 3.0f;
	
	/// <summary>
	/// Starts far in the past so the first crosshair press passes the one-second debounce at once.
	/// </summary>
	private float lastCrosshairIn = -100.0f;
	private UISprite window;
	private UISprite crosshairmask;
	private UISprite paused_flare;
	
	/// <summary>
	/// mode_win and mode_lose are set only at the end of the WIN and LOSE coroutines, after the
	/// animations, so normal input keeps running until then.
	/// </summary>
	private bool mode_win = false;
	private bool mode_lose = false;
	private bool mode_crosshair = false;
	
	/// <summary>
	/// Assigned at the end of Start, so it is null until this HUD's Start has run.
	/// </summary>
	public static HUD instance;
	public Animator character = null;
	/// <summary>
	/// hasWon and hasLose are set as soon as the coroutines begin, so Win, Lose and
	/// OnApplicationPause can tell a finished level from one still being played.
	/// </summary>
	private bool hasWon = false;
	private bool hasLose = false;
	public Rotator canon = null;
	public Camera crosshair_camera;
	
	public GameObject terrain;
	/// <summary>
	/// Sends Update down a separate branch with a countdown that loses at zero, a coin display and
	/// no movement buttons.
	/// </summary>
	public bool theRealFinal = false;
	/// <summary>
	/// When set, replays rebuild and keep the LevelCreator object instead of reloading through the
	/// loading scene.
	/// </summary>
	public bool randomLevel = false;
	public int theRealFinalPoints = 0;
	/// <summary>
	/// When set, Update only stops the timer each frame and handles no input.
	/// </summary>
	public bool tutorial = false;
	
	private bool paused=false;
	
	void Start()
	{
		fnt = new UIText("HUD_Font", "HUD_Font.png");
		// Measures "00" in the font, maps that size from the 960x640 reference to the screen, and
		// uses the ratio as the text scale; if the mapped width is twice the measured one, scale
		// is 2.
		Vector2 baseTimeCharacterSize = fnt.sizeForText("00");
		Vector2 oldTimeFontSize = GUISizer.createSize(baseTimeCharacterSize.x, baseTimeCharacterSize.y, 960, 640);
		float scale = oldTimeFontSize.x / baseTimeCharacterSize.x;
		time = fnt.addTextInstance("Time:Full", 0.0f, 0.0f, scale);
		time.setColorForAllLetters(timer_gui_color);
		// Positions the coin text so that a string as wide as "Performace:100000" at this scale
		// ends at the right screen edge.
		coins = fnt.addTextInstance("", Screen.width - fnt.sizeForText("Performace:100000").x*scale,0.0f,scale);
		
		button_crosshair = UIButton.create("button_crosshair.png", "button_crosshair_pressed.png", 0, (int)GUISizer.createSize(0, 384, 960, 640).y);
		button_up = UIButton.create("button_up.png", "button_up_pressed.png", 0, (int)GUISizer.createSize(0, 512, 960, 640).y);
		button_down = UIButton.create("button_down.png", "button_down_pressed.png", (int)GUISizer.createSize(128, 512, 960, 640).x, (int)GUISizer.createSize(0, 512, 960, 640).y);
		button_right = UIButton.create("button_right.png", "button_right_pressed.png", (int)GUISizer.createSize(832, 0, 960, 640).x, (int)GUISizer.createSize(0, 512, 960, 640).y);		
		button_pause = UIButton.create("button_pause.png", "button_pause_pressed.png", (int)GUISizer.createX(858, 960), 0);
		
		button_up.highlightedTouchOffsets = new UIEdgeOffsets(30);
		button_right.highlightedTouchOffsets = new UIEdgeOffsets(30);
		button_down.highlightedTouchOffsets = new UIEdgeOffsets(30);
		button_pause.highlightedTouchOffsets = new UIEdgeOffsets(30);
		button_crosshair.highlightedTouchOffsets = new UIEdgeOffsets(30);
		
		// Rescales each button's own pixel size from the 960x640 reference to the current screen.
		button_up.setSize(GUISizer.createSize((int)button_up.width, (int)button_up.height, 960f, 640f).x, GUISizer.createSize((int)button_up.width, (int)button_up.height, 960f, 640f).y);
		button_right.setSize(GUISizer.createSize((int)button_right.width, (int)button_right.height, 960f, 640f).x, GUISizer.createSize((int)button_right.width, (int)button_right.height, 960f, 640f).y);
		button_down.setSize(GUISizer.createSize((int)button_down.width, (int)button_down.height, 960f, 640f).x, GUISizer.createSize((int)button_down.width, (int)button_down.height, 960f, 640f).y);
		button_crosshair.setSize(GUISizer.createSize((int)button_crosshair.width, (int)button_crosshair.height, 960f, 640f).x, GUISizer.createSize((int)button_crosshair.width, (int)button_crosshair.height, 960f, 640f).y);
		
		// The pause button is 80% of the right button's already-scaled size.
		button_pause.setSize(button_right.width*0.8f,button_right.height*0.8f);
		window = UI.firstToolkit.addSprite("window.png",0,0);
		paused_flare = UI.firstToolkit.addSprite("paused_flar.png", 0,0);
		
		crosshairmask = UI.firstToolkit.addSprite("crosshair_mask.png", 0, 0, 10);
		
		window.setSize(GUISizer.createX(960, 960), GUISizer.createY(640, 640));
		paused_flare.setSize(Screen.width, Screen.height);
		crosshairmask.setSize(GUISizer.createX(960, 960), GUISizer.createY(640, 640));
		
		crosshairmask.hidden = true;
		
		// End texts are drawn at three times the HUD scale and stay hidden until WIN or LOSE shows
		// them.
		won = fnt.addTextInstance("You have won!", GUISizer.createX(177, 960), GUISizer.createY(123, 640), scale*3);
		won.setColorForAllLetters(Color.green);
		won.hidden = true;
		gameover = fnt.addTextInstance("Game Over!", GUISizer.createX(277, 960), GUISizer.createY(123, 640), scale*3);
		gameover.setColorForAllLetters(Color.red);
		gameover.hidden = true;
		window.hidden = true;
		paused_flare.hidden = true;
		
		replay_button = UIButton.create("button_replay.png", "button_replay_pressed.png", (int)GUISizer.createX(240, 960), (int)GUISizer.createY(388, 640));
		replay_button.setSize(GUISizer.createSize((int)replay_button.width, (int)replay_button.height, 960f, 640f).x, GUISizer.createSize((int)replay_button.width, (int)replay_button.height, 960f, 640f).y);
		replay_button.hidden = true;

        nextlevel_button = UIButton.create("button_nextlevel.png", "button_nextlevel_pressed.png", (int)GUISizer.createX(480, 960), (int)GUISizer.createY(388, 640));
		nextlevel_button.setSize(GUISizer.createSize((int)nextlevel_button.width, (int)nextlevel_button.height, 960f, 640f).x, GUISizer.createSize((int)nextlevel_button.width, (int)nextlevel_button.height, 960f, 640f).y);
		nextlevel_button.hidden = true;

		replay_button.hidden = true;
		
		
		
		button_continue = UIButton.create("button_continue.png", "button_continue_pressed.png", (int)GUISizer.createX(352, 960), (int)GUISizer.createY(200, 640));
		button_continue.setSize(GUISizer.createSize((int)button_continue.width, (int)button_continue.height, 960f, 640f).x, GUISizer.createSize((int)button_continue.width, (int)button_continue.height, 960f, 640f).y);
		button_continue.hidden = true;
		button_replay_menu = UIButton.create("button_replay_menu.png", "button_replay_pressed_menu.png", (int)GUISizer.createX(352, 960), (int)GUISizer.createY(290, 640));
		// The pause menu buttons use a 255-unit width and a 54-unit height from the reference
		// layout.
		button_replay_menu.setSize(GUISizer.createSize(255, 0, 960f, 640f).x, GUISizer.createSize((int)button_continue.width, 54, 960f, 640f).y);
		button_replay_menu.hidden = true;
		button_settings = UIButton.create("settings_button.png", "settings_button_pressed.png", (int)GUISizer.createX(352, 960), (int)GUISizer.createY(390, 640));
		button_settings.setSize(GUISizer.createSize(255, 0, 960f, 640f).x, GUISizer.createSize((int)button_continue.width, 54, 960f, 640f).y);
		button_settings.hidden = true;
		button_menu = UIButton.create("menu_button.png", "menu_button_pressed.png", (int)GUISizer.createX(352, 960), (int)GUISizer.createY(490, 640));
		button_menu.setSize(GUISizer.createSize(255, 0, 960f, 640f).x, GUISizer.createSize((int)button_continue.width, 54, 960f, 640f).y);
		button_menu.hidden = true;
		
		// Pausing mutes this object's audio and Continue restores it, so a Terrain-tagged object
		// with an audio source must be in the scene.
		terrain = GameObject.FindGameObjectWithTag("Terrain");
		instance = this;
		
		// The final level hides the four movement buttons; its player runs through theFinalPlayer
		// and SpinInput, which the pause code disables.
		if(theRealFinal) {
			this.button_up.hidden = true;
            this.button_down.hidden = true;
            this.button_crosshair.hidden = true;
            this.button_right.hidden = true;
		}
	}
	
	void Update()
	{
		if(!tutorial) {
			if(!paused) {
				if(!theRealFinal) {
					// Normal play: neither end screen is active yet.
					if(!mode_win && !mode_lose)
					{
						time.text = "Time:"+((int)timer.time);
						
						// Escape or the pause button pauses: control buttons are disabled, the
						// pause menu is shown and terrain audio muted; from the next frame Update
						// runs the paused branch.
						if(Input.GetKeyDown(KeyCode.Escape) || button_pause.highlighted) {
							paused = true;
							paused_flare.hidden = false;
                            button_right.disabled = true;
                            button_up.disabled = true;
                            button_down.disabled = true;
                            button_crosshair.disabled = true;
							button_continue.hidden = false;
                            button_replay_menu.hidden = false;
                            button_menu.hidden = false;
                            button_settings.hidden = false;
							button_pause.hidden = true;
							button_pause.disabled = true;
							terrain.audio.volume = 0f;
						} else {
							
							// The checks form a priority chain so at most one control acts per
							// frame: right (ignored in crosshair mode), then up, down and
							// crosshair; up turns the cannon by -1 and down by +1.
							if(this.button_right.highlighted && !this.mode_crosshair) {
								
								this.player.Rotate(1.0f);
								
								onMove = true;
							} else {
								if (this.button_up.highlighted)
								{
									this.canon.Rotate(-1.0f);
									
									onMove = true;
								} else {
									if (this.button_down.highlighted)
									{
										this.canon.Rotate(1.0f);
										
										onMove = true;
									} else {
										if (this.button_crosshair.highlighted)
										{
											// Holding the crosshair button toggles at most once
											// per second: pressed at 5.0 it enters, raising
											// crosshair_camera depth to 3; still held at 5.8
											// nothing happens; at 6.1 it leaves with depth -1.
											if (!this.mode_crosshair && Time.time - this.lastCrosshairIn > 1.0f) {
												this.crosshair_camera.depth = 3;
												mode_crosshair = true;
												onMove = true;
												this.lastCrosshairIn = Time.time;
												time.hidden = true;			
												crosshairmask.hidden = false;
												button_right.hidden = true;
											} else if (Time.time - this.lastCrosshairIn > 1.0f){
												this.crosshair_camera.depth = -1;
												mode_crosshair = false;
												onMove = true;
												time.hidden = false;
												crosshairmask.hidden = true;
												button_right.hidden = false;
												this.lastCrosshairIn = Time.time;
											}
										} else {
											// With no control held, onMove clears and shooting is
											// allowed again.
											this.onMove = false;
										}
									}
								}
							}
							
							// Fire1 shoots only when no control is held, the cooldown has passed
							// and the crosshair view is off.
							if ( Input.GetButton("Fire1") && !onMove
								&& (Time.time - this.lastShootTime) > shotTimeDiff && !this.mode_crosshair )
							{
								this.shooter.Shoot();
								this.lastShootTime = Time.time;
							}
						}
						
					} else if(!mode_lose) {
						
						// Reached when mode_win is set and mode_lose is not, so the win screen's
						// replay and next-level buttons are handled here.
						if(mode_win)
							this.gameover.hidden = true;
						
						if(mode_win)
							mode_lose = false;
						
						if(replay_button.highlighted) {
							
							// Fixed level: a loader object kept across the load names the current
							// scene, and the "loading_switch" scene is loaded.
							if(!randomLevel) {
								
								GameObject loader = new GameObject("12345");
								loader.AddComponent<LoadScene>();
								DontDestroyOnLoad(loader);
								loader.GetComponent<LoadScene>().Name = Application.loadedLevelName;
								Application.LoadLevel("loading_switch");
								
							} else {
								// Random level: LevelCreator's children are destroyed, redo is
								// called, and the creator, its magicballproto, hinge and objects
								// survive the load; "level3" loads "level3Replay", while a scene
								// already ending in "Replay" reloads itself.
								GameObject lc = GameObject.Find("LevelCreator");
								for(int i = 0; i < lc.transform.childCount; i++) {
									
									Destroy(lc.transform.GetChild(i).gameObject);
								}
								lc.GetComponent<LevelCrator>().redo();
								DontDestroyOnLoad(lc);
								DontDestroyOnLoad(lc.GetComponent<LevelCrator>().magicballproto);
								DontDestroyOnLoad(lc.GetComponent<LevelCrator>().hinge);
								foreach(GameObject item in lc.GetComponent<LevelCrator>().objects)
									DontDestroyOnLoad(item);
								
								if(!Application.loadedLevelName.EndsWith("Replay"))
									Application.LoadLevel(Application.loadedLevelName+"Replay");
								else
									Application.LoadLevel(Application.loadedLevel);
							}
							
						}
						if(nextlevel_button.highlighted) {
							// Objects carried into a Replay scene with DontDestroyOnLoad would
							// otherwise persist into the next scene, so they are destroyed first.
							if(Application.loadedLevelName.Contains("Replay")) {
								GameObject lc = GameObject.Find("LevelCreator");
								
								Destroy(lc.GetComponent<LevelCrator>().hinge);
								foreach(GameObject item in lc.GetComponent<LevelCrator>().objects)
									Destroy(item);
								Destroy(lc);
							}
							 
							// Progress in the "AppKeyStore" key only moves forward: with
							// loadedLevel 5, next "protolevel5" and stored "protolevel4", 5 > 4
							// and 4 <= 4 so it saves; with stored "protolevel7", 7 <= 4 fails and
							// nothing changes.
							if(LevelMainScript.instance.next_level.Contains("protolevel")){
								if(PlayerPrefs.HasKey("AppKeyStore") && PlayerPrefs.GetString("AppKeyStore").Contains("protolevel")) {
	                                                                if(int.Parse(LevelMainScript.instance.next_level.Replace("protolevel","")) > (Application.loadedLevel-1) &&
                                                                          int.Parse(PlayerPrefs.GetString("AppKeyStore").Replace("protolevel","")) <= (Application.loadedLevel-1)) {
	                                                                   PlayerPrefs.SetString("AppKeyStore",LevelMainScript.instance.next_level);
			                                                 PlayerPrefs.Save();
                                                                    }
	                                                          } else if (PlayerPrefs.GetString("AppKeyStore") != "theFinal") {
	                                                                  PlayerPrefs.SetString("AppKeyStore",LevelMainScript.instance.next_level);
		                                                          PlayerPrefs.Save();
	                                                             }
							}
							 
							GameObject loader = new GameObject("12345");
							loader.AddComponent<LoadScene>();
							DontDestroyOnLoad(loader);
							loader.GetComponent<LoadScene>().Name = LevelMainScript.instance.next_level;
							Application.LoadLevel("loading_switch");
						}
					} else if(replay_button.highlighted) {
						if(randomLevel) {
							GameObject lc = GameObject.Find("LevelCreator");
							for(int i = 0; i < lc.transform.childCount; i++) {
								
								Destroy(lc.transform.GetChild(i).gameObject);
							}
							lc.GetComponent<LevelCrator>().redo();
							DontDestroyOnLoad(lc);
							DontDestroyOnLoad(lc.GetComponent<LevelCrator>().magicballproto);
							DontDestroyOnLoad(lc.GetComponent<LevelCrator>().hinge);
							foreach(GameObject item in lc.GetComponent<LevelCrator>().objects)
								DontDestroyOnLoad(item);
							if(!Application.loadedLevelName.EndsWith("Replay"))
								Application.LoadLevel(Application.loadedLevelName+"Replay");
							else
								Application.LoadLevel(Application.loadedLevel);
						} else {
							Application.LoadLevel(Application.loadedLevel);
							
						}
					}
				} else {
					// Final level: a negative timer calls Lose, whose hasLose guard keeps the
					// repeated calls from restarting it.
					time.text = "Time:" + ((int)timer.time);
					if(this.timer.time < 0)
						this.Lose();
					coins.text = "Coins:"+theRealFinalPoints;
					// Pausing here also disables theFinalPlayer and its SpinInput; Continue
					// enables them again.
					if(Input.GetKeyDown(KeyCode.Escape) || button_pause.highlighted) {
						paused = true;
						paused_flare.hidden = false;
                        button_right.disabled = true;
                        button_up.disabled = true;
                        button_down.disabled = true;
                        button_crosshair.disabled = true;
						button_continue.hidden = false;
                        button_replay_menu.hidden = false;
                        button_menu.hidden = false;
                        button_settings.hidden = false;
						button_pause.hidden = true;
						button_pause.disabled = true;
						terrain.audio.volume = 0f;
						theFinalPlayer.instance.enabled = false;
						theFinalPlayer.instance.gameObject.GetComponent<SpinInput>().enabled = false;
					}
					
					if(replay_button.highlighted) {
						GameObject loader = new GameObject("12345");
						loader.AddComponent<LoadScene>();
						DontDestroyOnLoad(loader);
						loader.GetComponent<LoadScene>().Name = Application.loadedLevelName;
						Application.LoadLevel("loading_switch");
					}
					if(nextlevel_button.highlighted) {
						// Finishing the final level stores "randomL" as progress and goes to the
						// "lastStory" scene.
						PlayerPrefs.SetString("AppKeyStore","randomL");
						PlayerPrefs.Save();
						
						GameObject loader = new GameObject("12345");
						loader.AddComponent<LoadScene>();
						DontDestroyOnLoad(loader);
						loader.GetComponent<LoadScene>().Name = "lastStory";
						Application.LoadLevel("loading_switch");
					}
				}
				
			} else {
				// Paused branch: the timer is stopped every frame until Continue reactivates it.
				timer.Stop();
				// If the game-over text is showing while paused, play resumes after 0.02 seconds
				// so the lose screen does not stay under the pause menu.
				if(!gameover.hidden) {
					StartCoroutine("Continue",0.02f);
					
				}
				
				// A new Continue starts on every frame the button stays highlighted; each one sets
				// the same state, so the extra runs change nothing.
				if(this.button_continue.highlighted) {
					StartCoroutine("Continue",0.2f);
				}
				
				// Leaving for the menu from a Replay scene first destroys the carried-over level
				// objects, then loads "menu" through the loading scene.
				if(button_menu.highlighted) {
					if(Application.loadedLevelName.EndsWith("Replay")) {
						GameObject lc = GameObject.Find("LevelCreator");
						
						Destroy(lc.GetComponent<LevelCrator>().hinge);
						foreach(GameObject item in lc.GetComponent<LevelCrator>().objects)
							Destroy(item);
						Destroy(lc);
					}
					GameObject loader = new GameObject("12345");
					loader.AddComponent<LoadScene>();
					DontDestroyOnLoad(loader);
					loader.GetComponent<LoadScene>().Name = "menu";
					Application.LoadLevel("loading_switch");
				}
				
				// Settings hides the pause menu; the settings prefab is loaded from Resources the
				// first time and restored on later presses.
				if(this.button_settings.highlighted) {
					paused_flare.hidden = true;
					paused_flare.hidden = true;
					button_continue.hidden = true;
					button_replay_menu.hidden = true;
					button_menu.hidden = true;
					button_settings.hidden = true;
					if(!SettingsScreen.instance) Instantiate(Resources.Load("settings"));
					else SettingsScreen.instance.Restore();
				}
				
				if(this.button_replay_menu.highlighted) {
					// Fixed levels replay through ReplayOutOfMenu with no loading wait; random
					// levels use the same rebuild as the end screens.
					if(!randomLevel) StartCoroutine("ReplayOutOfMenu");
					else {
						GameObject lc = GameObject.Find("LevelCreator");
						for(int i = 0; i < lc.transform.childCount; i++) {
							
							Destroy(lc.transform.GetChild(i).gameObject);
						}
						lc.GetComponent<LevelCrator>().redo();
						DontDestroyOnLoad(lc);
						DontDestroyOnLoad(lc.GetComponent<LevelCrator>().magicballproto);
						DontDestroyOnLoad(lc.GetComponent<LevelCrator>().hinge);
						foreach(GameObject item in lc.GetComponent<LevelCrator>().objects)
							DontDestroyOnLoad(item);
						if(!Application.loadedLevelName.EndsWith("Replay"))
							Application.LoadLevel(Application.loadedLevelName+"Replay");
						else
							Application.LoadLevel(Application.loadedLevel);
					}
					
				}
			}
		} else {
			timer.Stop();
		}
	}
	
	/// <summary>
	/// Ignored once either coroutine has started; Lose checks only hasLose, so it can still run
	/// after a win.
	/// </summary>
	public void Win() {
		if(!hasWon && !hasLose)
			StartCoroutine("WIN");
	}
	/// <summary>
	/// Order: optional effect and 0.5-second wait, leave crosshair view, close settings or resume,
	/// play the win animation, wait 1.15 seconds, then disable the animator and show the win
	/// screen.
	/// </summary>
	private IEnumerator WIN() {
		hasWon = true;
		time.hidden = true;
		if(Settings.more_effects) {
			EffectController.main.PlayEffect("WinEffect");
			
			yield return new WaitForSeconds(0.5f);
		}
		
		
		if(this.mode_crosshair) {
			this.crosshair_camera.depth = -1;
			mode_crosshair = false;
		}
		// Clearing paused here lets Update leave the paused branch at once, while Continue
		// restores the rest after 0.1 seconds.
		if(SettingsScreen.active) {
			SettingsScreen.instance.Quit();
			StartCoroutine("Continue", 0.1f);
			this.paused = false;
		}
		
		if(paused) StartCoroutine("Continue",0.02f);
		
		character.SetFloat("Mode",0.5f);
		character.SetBool("Shot",true);
		yield return new WaitForSeconds(1.15f);
		character.enabled = false;
		this.mode_win = true;
		won.hidden = false;
		window.hidden = false;
		replay_button.hidden = false;
		this.nextlevel_button.hidden = false;
		
		button_right.hidden = true;
		button_up.hidden = true;
		button_down.hidden = true;
		button_crosshair.hidden = true;
	}
	
	public void Lose() {
		if(!hasLose)
			StartCoroutine("LOSE");
	}
	
	/// <summary>
	/// Same sequence as WIN but without a wait after the effect, with Mode 1.0 and a 0.95-second
	/// wait, and only the replay button shown.
	/// </summary>
	private IEnumerator LOSE() {
		hasLose = true;
		time.hidden = true;
		if(Settings.more_effects)
			EffectController.main.PlayEffect("LoseEffect");
		if(this.mode_crosshair) {
			this.crosshair_camera.depth = -1;
			mode_crosshair = false;
			
		}
		if(SettingsScreen.active) {
			SettingsScreen.instance.Quit();
			StartCoroutine("Continue",0.1f);
			this.paused = false;
		}
		character.SetFloat("Mode",1.0f);
		character.SetBool("Shot",true);
		yield return new WaitForSeconds(0.95f);
		character.enabled = false;
		this.mode_lose = true;
		
		
		this.gameover.hidden = false;
		window.hidden = false;
		this.replay_button.hidden = false;
		
		button_right.hidden = true;
		button_up.hidden = true;
		button_down.hidden = true;
		button_crosshair.hidden = true;
	}
	
	/// <summary>
	/// Undoes every pause change after t seconds; resetting lastShootTime restarts the shot
	/// cooldown so Fire1 cannot shoot on resume.
	/// </summary>
	private IEnumerator Continue(float t = 0.5f) {
		yield return new WaitForSeconds(t);
		timer.active = true;
		this.paused = false;
		paused_flare.hidden = true;
		button_continue.hidden = true;
		button_replay_menu.hidden = true;
		button_up.disabled = false;
		button_down.disabled = false;
		button_right.disabled = false;
		button_crosshair.disabled = false;
		button_menu.hidden = true;
		button_settings.hidden = true;
		button_pause.hidden = false;
		button_pause.disabled = false;
		terrain.audio.volume = 1f;
		lastShootTime = Time.time;
		if(theRealFinal) {
			theFinalPlayer.instance.enabled = true;
			theFinalPlayer.instance.gameObject.GetComponent<SpinInput>().enabled = true;
		}
		
	}
	
	/// <summary>
	/// Sets the same pause state as Update, except that the pause button stays visible and enabled.
	/// </summary>
	public void Pause() {
		paused = true;
		paused_flare.hidden = false;
		button_right.disabled = true;
		button_up.disabled = true;
		button_down.disabled = true;
		button_crosshair.disabled = true;
		button_continue.hidden = false;
		button_replay_menu.hidden = false;
		button_menu.hidden = false;
		button_settings.hidden = false;
		terrain.audio.volume = 0f;
	}
	
	/// <summary>
	/// Going to the background during play, with no settings screen open, pauses and sets timeScale
	/// to 0; any other call sets it to 1, but the HUD stays paused until Continue runs.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
		if(pauseStatus && !this.hasWon && !this.hasLose && !SettingsScreen.active) {
			paused = true;
			paused_flare.hidden = false;
			button_right.disabled = true;
			button_up.disabled = true;
			button_down.disabled = true;
			button_crosshair.disabled = true;
			button_continue.hidden = false;
			button_replay_menu.hidden = false;
			button_menu.hidden = false;
			button_settings.hidden = false;
			terrain.audio.volume = 0f;
			Time.timeScale = 0f;
		} else {
			Time.timeScale = 1f;
		}
	}
	
	/// <summary>
	/// Same as the other loaders but with waitTime 0, so the replay starts without the loading
	/// delay.
	/// </summary>
	private IEnumerator ReplayOutOfMenu() {
		GameObject loader = new GameObject("12345");
		loader.AddComponent<LoadScene>();
		DontDestroyOnLoad(loader);
		loader.GetComponent<LoadScene>().waitTime = 0.0f;
		loader.GetComponent<LoadScene>().Name = Application.loadedLevelName;
		Application.LoadLevel("loading_switch");
		yield return new WaitForEndOfFrame();
	}
	
}
