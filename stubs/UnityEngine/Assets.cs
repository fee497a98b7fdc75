// Stand-in for the Unity 4 engine, not the engine: sound sources that play nothing, blank art, the
// skybox setting, animations and particles that are not simulated, and PlayerPrefs kept in memory.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }
	public class Texture : Object { }
	public class Material : Object { }
	public class Mesh : Object { }

	public class Texture2D : Texture
	{
		/// <summary>
		/// Width and height are ignored and no size is kept, unlike Unity's Texture2D.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { }
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class AudioSource : Behaviour
	{
		float level = 1;
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		public bool isPlaying { get; private set; }
		public float volume { get => level; set => level = Mathf.Clamp01(value); }
		/// <summary>
		/// isPlaying stays true until Stop, unlike Unity, where it turns false once a clip that
		/// does not loop ends.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class AnimationState
	{
		public float speed = 1;
		public float time, length;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public bool isPlaying { get; private set; }
		/// <summary>
		/// A name with no state gets a new one here, where Unity gives null.
		/// </summary>
		public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : states[name] = new AnimationState();

		public bool Play(string animation)
		{
			_ = this[animation];
			return isPlaying = true;
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	// No particles are simulated, so once autodestruct is set the object goes after the frame.
	public class ParticleAnimator : Component
	{
		bool destructs;

		public bool autodestruct
		{
			get => destructs;
			set { destructs = value; if (value) Destroy(gameObject); }
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static T Get<T>(string key, T defaultValue) => prefs.TryGetValue(key, out object v) && v is T found ? found : defaultValue;
		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void SetFloat(string key, float value) => prefs[key] = value;
		public static void SetString(string key, string value) => prefs[key] = value;
		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static void DeleteAll() => prefs.Clear();
	}
}
