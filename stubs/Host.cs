// The host's part of the game engine stand-in: what the engine does round the scripts. play/ and
// tests/ register the scenes in build order and the resources, step frames, and pass on touches,
// keys, the app going to the background, the screen size, the platform and the graphics memory.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Host
	{
		public const float frameTime = 0.02f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<string> sceneNames = new List<string>();
		static List<System.Action> builders = new List<System.Action>();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static int loadRequest = -1;
		static List<Routine> routines = new List<Routine>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int frame;

		// Told the name of each scene as it loads.
		public static event System.Action<string> sceneLoaded;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float until;
			public int frame;
		}

		// A clean engine: no scenes, objects or resources, 960x640, a desktop with 1 GB of graphics memory.
		public static void Reset()
		{
			foreach (GameObject g in objects.ToList()) Kill(g);
			doomed.Clear();
			sceneNames.Clear();
			builders.Clear();
			resources.Clear();
			routines.Clear();
			loadRequest = -1;
			sceneLoaded = null;
			Physics.Reset();
			Time.time = Time.timeSinceLevelLoad = 0;
			Time.timeScale = 1;
			Input.touching = Input.began = false;
			Input.pressed = KeyCode.None;
			Screen.SetResolution(960, 640, true);
			SetDevice(RuntimePlatform.LinuxPlayer, 1024);
			UI.firstToolkit = new UI();
		}

		public static void AddScene(string name, System.Action build)
		{
			sceneNames.Add(name);
			builders.Add(build);
		}

		public static void AddResource(string name, Object asset) { resources[name] = asset; }

		// An object kept out of the scene, for Instantiate and Resources.Load.
		public static GameObject Prefab(string name)
		{
			GameObject g = new GameObject(name);
			g.prefab = true;
			return g;
		}

		public static void SetDevice(RuntimePlatform platform, int graphicsMemorySize)
		{
			Application.platform = platform;
			SystemInfo.graphicsMemorySize = graphicsMemorySize;
		}

		// Loads a scene now, as at the end of a frame.
		public static void Load(string name)
		{
			Application.LoadLevel(name);
			LoadRequested();
		}

		public static IEnumerable<GameObject> Scene() { return objects.Where(g => g.inScene); }

		internal static List<GameObject> Active() { return Scene().Where(g => g.activeInHierarchy).ToList(); }

		static void Touch(float x, float y)
		{
			Input.touching = Input.began = true;
			Input.touchStart = Input.touchPosition = new Vector2(x, y);
		}

		static void Release() { Input.touching = false; }

		static void Key(KeyCode key) { Input.pressed = key; }

		// A touch for one frame.
		public static void Tap(float x, float y)
		{
			Touch(x, y);
			Step();
			Release();
		}

		public static void Hold(float x, float y, float seconds)
		{
			Touch(x, y);
			Run(seconds);
			Release();
		}

		// A key pressed for one frame.
		public static void Press(KeyCode key)
		{
			Key(key);
			Step();
		}

		// The app goes to the background (true) or comes back (false).
		public static void Background(bool paused)
		{
			foreach (MonoBehaviour b in Behaviours()) Call(b, "OnApplicationPause", paused);
		}

		public static void Run(float seconds)
		{
			for (int i = Mathf.RoundToInt(seconds / frameTime); i > 0; i--) Step();
		}

		// One frame: Start for new scripts, FixedUpdate, physics, Update, animations, coroutines,
		// OnGUI, end-of-frame coroutines, then destroys and the scene load.
		public static void Step()
		{
			frame++;
			float dt = frameTime * Time.timeScale;
			Time.deltaTime = dt;
			Time.time += dt;
			Time.timeSinceLevelLoad += dt;
			UI.firstToolkit.Touches();
			foreach (MonoBehaviour b in Behaviours()) {
				if (!b.started && Live(b)) {
					b.started = true;
					Call(b, "Start", null);
				}
			}
			if (dt > 0) {
				Each("FixedUpdate");
				Physics.Step(dt);
			}
			Each("Update");
			foreach (Animation a in Active().Select(g => g.animation).Where(a => a && a.enabled).ToList()) a.Advance(dt);
			Resume(false);
			Each("OnGUI");
			Resume(true);
			Input.began = false;
			Input.pressed = KeyCode.None;
			foreach (Object o in doomed.ToList()) Kill(o);
			doomed.Clear();
			LoadRequested();
		}

		static List<MonoBehaviour> Behaviours()
		{
			return Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		static bool Live(MonoBehaviour b) { return b && b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy; }

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Behaviours()) if (b.started && Live(b)) Call(b, message, null);
		}

		// Finds a message method by name, private ones and those of base classes too, the most
		// derived first; one that returns IEnumerator runs as a coroutine.
		internal static void Call(MonoBehaviour b, string name, object value)
		{
			string key = b.GetType().FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (System.Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
				methods[key] = m;
			}
			if (m == null) return;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { value ?? ps[0].DefaultValue };
			object result;
			try {
				result = m.Invoke(b, args);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			if (result is IEnumerator) StartCoroutine(b, (IEnumerator)result);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			if (Advance(r)) routines.Add(r);
		}

		static bool Advance(Routine r)
		{
			r.frame = frame;
			if (!r.body.MoveNext()) return false;
			WaitForSeconds w = r.body.Current as WaitForSeconds;
			r.until = w != null ? Time.time + w.seconds : 0;
			return true;
		}

		// WaitForSeconds counts scaled time; a coroutine ends with its object.
		static void Resume(bool endOfFrame)
		{
			foreach (Routine r in routines.ToList()) {
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) {
					routines.Remove(r);
					continue;
				}
				bool atEnd = r.body.Current is WaitForEndOfFrame;
				if (endOfFrame != atEnd || (!atEnd && (r.frame == frame || Time.time < r.until - 1e-4f))) continue;
				if (!Advance(r)) routines.Remove(r);
			}
		}

		static void Kill(Object o)
		{
			o.destroyed = true;
			Component c = o as Component;
			if (!ReferenceEquals(c, null)) c.gameObject.components.Remove(c);
			GameObject g = o as GameObject;
			if (ReferenceEquals(g, null)) return;
			foreach (Component k in g.components) k.destroyed = true;
			foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
			if (!g.transform.root) g.transform.parent.children.Remove(g.transform);
			objects.Remove(g);
		}

		// Every object not kept by DontDestroyOnLoad goes; the host builds the named scene.
		static void LoadRequested()
		{
			if (loadRequest < 0) return;
			int index = loadRequest;
			loadRequest = -1;
			foreach (GameObject g in objects.ToList()) if (g.inScene && !g.rootObject.kept) Kill(g);
			UI.firstToolkit = new UI();
			Application.loadedLevel = index;
			Application.loadedLevelName = sceneNames[index];
			Time.timeSinceLevelLoad = 0;
			if (sceneLoaded != null) sceneLoaded(sceneNames[index]);
			builders[index]();
		}

		// A copy of an object with its children and components; references inside the copied
		// object point to the copy. A component passed in gives back the same one of the copy.
		internal static Object Copy(Object original, Vector3? position, Quaternion rotation)
		{
			Component part = original as Component;
			GameObject source = part ? part.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			if (position.HasValue) {
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation;
			}
			foreach (Component c in map.Values.OfType<Component>()) {
				for (System.Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object v = f.GetValue(c) as Object;
						if (!ReferenceEquals(v, null) && map.ContainsKey(v)) f.SetValue(c, map[v]);
					}
				}
			}
			foreach (GameObject g in map.Values.OfType<GameObject>())
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) if (g.activeInHierarchy) Call(b, "Awake", null);
			return part ? map[part] : copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(source.name) { tag = source.tag, layer = source.layer, isStatic = source.isStatic };
			g.SetActive(source.activeSelf);
			map[source] = g;
			map[source.transform] = g.transform;
			g.transform.parent = parent;
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localRotation = source.transform.localRotation;
			g.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform))) {
				Component k = (Component)CloneOf(c);
				k.NewId();
				k.gameObject = g;
				k.destroyed = false;
				if (k is MonoBehaviour) ((MonoBehaviour)k).started = false;
				g.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, g.transform, map);
			return g;
		}

		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static object CloneOf(object o) { return memberwiseClone.Invoke(o, null); }
	}
}
