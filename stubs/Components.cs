// Stand-in for the game engine's components and assets (Camera, Animator, Animation,
// AudioSource, AudioClip, ParticleSystem, TextAsset, Texture, GUI): they keep the state the scripts
// set and read. Nothing is drawn or heard: AudioSource.Play prints the clip it plays.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float depth;

		public static Camera main
		{
			get { return Host.Scene().Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled); }
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
	}

	public class AnimationState
	{
		public float speed = 1;
		public float time;
		internal List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();

		// The host's part: a clip event calls the named method on the object at that clip time.
		public void AddEvent(float time, string functionName) { events.Add(new KeyValuePair<float, string>(time, functionName)); }
	}

	// Each clip plays from the start at its own speed and sends its events as it passes them.
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] { get { return states[name]; } }

		// The host's part: the clips the object plays.
		public AnimationState AddClip(string name) { return states[name] = new AnimationState(); }

		internal void Advance(float dt)
		{
			foreach (AnimationState s in states.Values) {
				float before = s.time;
				s.time += dt * s.speed;
				foreach (KeyValuePair<float, string> e in s.events)
					if (e.Key > before && e.Key <= s.time) gameObject.SendMessage(e.Value);
			}
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
			System.Console.WriteLine("audio: " + name + " plays " + clip.name);
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class ParticleSystem : Component
	{
		public float startLifetime = 5;
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}

	public class Texture : Object
	{
	}

	// Nothing is drawn here.
	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image) { }
	}
}
