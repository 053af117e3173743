// The game's scenes as the engine's editor would hold them: just the objects each scene's scripts
// need, wired up. Registered in build order, so that protolevelN has build index N+1.
using System.IO;
using UnityEngine;

/// <summary>
/// Each builder below runs when Host loads its scene, after the previous scene's objects not kept
/// by DontDestroyOnLoad are destroyed, so a builder creates every object its scene needs.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The art folder and map_declaration.txt are looked up next to the running program.
	/// </summary>
	static readonly string folder = System.AppContext.BaseDirectory;

	public static void Register()
	{
		UI.artFolder = Path.Combine(folder, "art");
		Host.AddScene("loading", Loading);
		Host.AddScene("menu", Menu);
		// Registers 19 levels, each loading the next when finished: n = 3 gets protolevel4, and n
		// = 19 gets theFinal.
		for (int n = 1; n <= 19; n++) {
			string next_level = n < 19 ? "protolevel" + (n + 1) : "theFinal";
			// The lambda captures next_level, which is declared inside the loop, so each scene
			// keeps its own value rather than the final count of n.
			Host.AddScene("protolevel" + n, () => Level(next_level));
		}
		Host.AddScene("theFinal", Final);
		Host.AddScene("randomL", () => RandomLevel(true));
		Host.AddScene("randomLReplay", () => RandomLevel(false));
		Host.AddScene("story", Story);
		Host.AddScene("tutorial", Tutorial);
		Host.AddScene("lastStory", LastStory);
		// Builds only a camera; the lambda drops the returned Camera so the builder fits
		// System.Action.
		Host.AddScene("loading_switch", () => MainCamera());
		// Prefab keeps the settings screen out of every scene, so it outlives scene loads as a
		// resource; Host.Copy calls Awake on each active copy made from it.
		GameObject settings = Host.Prefab("Settings");
		settings.AddComponent<SettingsScreen>();
		Host.AddResource("settings", settings);
		// Each effect is a prefab whose particles last 2 seconds, made once here and shared by
		// every scene.
		foreach (string effect in new string[] { "Burst", "WinEffect", "LoseEffect" })
			Host.AddResource(effect, Effect(effect, 2));
	}

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are relative to the parent when one is
	/// given, and world coordinates otherwise.
	/// </summary>
	static GameObject Make(string name, float x = 0, float y = 0, float z = 0, Transform parent = null)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static Camera MainCamera()
	{
		// Tagged MainCamera so Camera.main can find it among the active scene objects.
		GameObject g = Make("Main Camera", 0, 12, 18);
		g.tag = "MainCamera";
		return g.AddComponent<Camera>();
	}

	static GameObject Effect(string name, float lifetime)
	{
		GameObject g = Host.Prefab(name);
		g.AddComponent<ParticleSystem>().startLifetime = lifetime;
		return g;
	}

	static void Loading()
	{
		MainCamera();
		LoadScene load = Make("Loading").AddComponent<LoadScene>();
		load.isLoadingScreen = true;
		load.Name = "menu";
	}

	static void Menu()
	{
		MainCamera();
		GameObject credits = Host.Prefab("Credits");
		credits.AddComponent<Credits>();
		MainMenu menu = Make("Main Menu").AddComponent<MainMenu>();
		// The menu reads the map declaration from disk each time the menu is built;
		// File.ReadAllText throws if the file is missing.
		menu.map_declaration = new TextAsset(File.ReadAllText(Path.Combine(folder, "map_declaration.txt")));
		menu.credits_object = credits;
		GameObject music = Make("Music");
		music.AddComponent<AudioSource>();
		MusicManager manager = music.AddComponent<MusicManager>();
		manager.pieces = new AudioClip[] { new AudioClip("island_theme"), new AudioClip("sea_breeze"), new AudioClip("night_tide") };
		manager.info = new Vector4[] { new Vector4(1, 0, 0, 0), new Vector4(1, 1, 0, 0), new Vector4(0, 1, 1, 0) };
		manager.property1 = true;
	}

	// A level: the cameras, the island, the player walking round its centre with the cannon, the
	// level manager with its timer, the HUD, the effects, and a pushed crate and a moving object.
	static HUD Level(string next_level, bool walls = true)
	{
		MainCamera();
		GameObject terrain = Make("Terrain", 0, -1, 0);
		terrain.tag = "Terrain";
		terrain.isStatic = true;
		terrain.AddComponent<AudioSource>();
		// A 40 by 2 by 40 box centred at y = -1, so its top lies at y = 0.
		terrain.AddComponent<BoxCollider>().size = new Vector3(40, 2, 40);
		GameObject centre = Make("Island Centre", 0, 2, 0);
		// The player starts at (10, 2, 0), exactly radius 10 from the centre at (0, 2, 0), so it
		// begins on its circle.
		GameObject player = Make("Player", 10, 2, 0);
		Animator character = player.AddComponent<Animator>();
		MoveInACircleAround circle = player.AddComponent<MoveInACircleAround>();
		circle.radius = 10;
		circle.M_Transform = centre.transform;
		circle.look_at = true;
		CircleMoveController walker = player.AddComponent<CircleMoveController>();
		// The cannon is a child of the player, so it turns with the player's walk; the aim camera
		// is a child of the cannon, so it follows the Rotator's pitch.
		GameObject cannon = Make("Cannon", 0, 0.5f, 0, player.transform);
		Rotator canon = cannon.AddComponent<Rotator>();
		Shooter_Proto shooter = cannon.AddComponent<Shooter_Proto>();
		shooter.bullet = Host.Prefab("Bullet");
		shooter.bullet.tag = "Bullet";
		shooter.bullet.AddComponent<SphereCollider>().radius = 0.2f;
		shooter.bullet.AddComponent<Rigidbody>();
		Camera aim = Make("Aim Camera", 0, 0, 0, cannon.transform).AddComponent<Camera>();
		aim.depth = -1;
		GameObject manager = Make("Level Manager");
		Timer timer = manager.AddComponent<Timer>();
		LevelMainScript level = manager.AddComponent<LevelMainScript>();
		level.player = player;
		level.timer = timer;
		level.next_level = next_level;
		// Set to 2 here, while the walls below add two balls; RandomLevel lowers it to 1 and
		// builds no walls here.
		level.MaxMagicBalls = 2;
		HUD hud = Make("HUD").AddComponent<HUD>();
		hud.timer = timer;
		hud.timer_gui_color = Color.white;
		hud.player = walker;
		hud.shooter = shooter;
		hud.character = character;
		hud.canon = canon;
		hud.crosshair_camera = aim;
		Make("Effects", 0, 3, 0).AddComponent<EffectController>();
		// Random levels pass false and leave their walls and balls to the LevelCreator.
		if (walls) {
			// Shots from the player's start and from a quarter turn on reach one wall each; a wall
			// that falls lands on its ball.
			GameObject pick_up = Effect("Pick Up", 1);
			Wall("Wall A", 3, 0, manager, pick_up);
			Wall("Wall B", 0, 3, manager, pick_up);
		}
		GameObject crate = Make("Crate", -6, 3, -6);
		crate.AddComponent<BoxCollider>();
		crate.AddComponent<Gravity>().precision = 0.1f;
		GravityMoveController push = crate.AddComponent<GravityMoveController>();
		push.activ = true;
		push.direction = Vector3.right;
		push.force = 2;
		GreenpowerRigidbody body = crate.AddComponent<GreenpowerRigidbody>();
		body.mass = 1;
		body.friction = 1;
		// Starts at z = -12 and is given +x as its direction.
		Make("Drifter", 0, 1, -12).AddComponent<MoveController>().direction = Vector3.right;
		return hud;
	}

	static GameObject Wall(string name, float x, float z, GameObject manager, GameObject pick_up, bool prefab = false)
	{
		// A prefab wall ignores x and z and gets no ball; LevelCrator places copies of it itself.
		GameObject wall = prefab ? Host.Prefab(name) : Make(name, x, 3, z);
		wall.tag = "Wall";
		wall.AddComponent<BoxCollider>().size = new Vector3(2, 2, 0.5f);
		wall.AddComponent<Rigidbody>().isKinematic = true;
		wall.AddComponent<IntelligentPhysicsControl>();
		// The wall stands at y = 3 and its ball sits at y = 0.4 at the same x and z.
		if (!prefab) Ball(Make(name + " Ball", x, 0.4f, z), manager, pick_up);
		return wall;
	}

	static MagicBall Ball(GameObject g, GameObject manager, GameObject pick_up)
	{
		MagicBall ball = g.AddComponent<MagicBall>();
		ball.wall_tag = "Wall";
		ball.pick_up = pick_up;
		ball.level_Manager = manager;
		// The sphere is a trigger, so it reports contacts without blocking bodies.
		g.AddComponent<SphereCollider>().isTrigger = true;
		return ball;
	}

	static void Final()
	{
		HUD hud = Level("lastStory");
		hud.theRealFinal = true;
		// The final level's timer starts at 60 seconds instead of the Timer default of 120.
		hud.timer.time = 60;
		GameObject player = GameObject.Find("Player");
		player.AddComponent<theFinalPlayer>().shooter = hud.shooter;
		player.AddComponent<SpinInput>();
	}

	static void Tutorial()
	{
		// The level's next level and the touch object both lead to protolevel1.
		Level("protolevel1").tutorial = true;
		Make("Touch").AddComponent<LoadSceneOnTouch>().scene = "protolevel1";
	}

	// The replay scene has no LevelCreator of its own: the one kept from randomL builds again.
	static void RandomLevel(bool creator)
	{
		// Its next level is randomL, so finishing loads a fresh random level.
		HUD hud = Level("randomL", false);
		hud.randomLevel = true;
		// Works because Level puts Timer and LevelMainScript on the same Level Manager object.
		hud.timer.GetComponent<LevelMainScript>().MaxMagicBalls = 1;
		if (!creator) return;
		LevelCrator builder = Make("LevelCreator").AddComponent<LevelCrator>();
		GameObject pick_up = Effect("Pick Up", 1);
		GameObject long_wall = Wall("Long Wall", 0, 0, null, pick_up, true);
		// The long wall is 3 wide instead of 2.
		long_wall.GetComponent<BoxCollider>().size = new Vector3(3, 2, 0.5f);
		builder.objects = new GameObject[] { Wall("Wall", 0, 0, null, pick_up, true), long_wall };
		builder.hinge = Host.Prefab("Hinge");
		builder.hinge.AddComponent<BoxCollider>();
		// Balls made by the builder have no level manager set here.
		builder.magicballproto = Ball(Host.Prefab("Magic Ball"), null, pick_up);
		builder.radius = 6;
		builder.maxObjCount = 10;
		builder.loading_Texture = new Texture();
	}

	static void Story()
	{
		MainCamera().gameObject.AddComponent<Animation>().AddClip("story1_cam");
		// The boat model's up axis points out to sea.
		GameObject boat = Make("Boat", 2, 0, 0);
		boat.transform.rotation = Quaternion.Euler(90, 0, 0);
		// The boat starts still; MoveUp is added disabled.
		boat.AddComponent<MoveUp>().enabled = false;
		GameObject story_character = Make("Story Character");
		story_character.AddComponent<Animator>();
		AnimationState clip = story_character.AddComponent<Animation>().AddClip("story1");
		clip.AddEvent(2, "ReachTarget1");
		clip.AddEvent(3, "Go");
		clip.AddEvent(4, "Jump");
		clip.AddEvent(5, "InBoat");
		story_character.AddComponent<Story1Controller>().boat = boat.transform;
		story_character.AddComponent<StoryChar1>();
	}

	static void LastStory()
	{
		MainCamera();
		// Any touch on the last story returns to the menu.
		Make("Touch").AddComponent<LoadSceneOnTouch>().scene = "menu";
	}
}
