// Stand-in for the Unity 4 engine, not the engine: the frame loop and the messages it sends, scene
// loading, time and the log. Engine.Frame and Engine.Run are the stand-in's own API, the host's way in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float step = 0.02f;
		internal class Pending { public MonoBehaviour owner; public string method; public IEnumerator routine; public float at; }
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Pending> pending = new List<Pending>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<(Object target, float at)> doomed = new List<(Object, float)>();
		static bool inFrame;
		static int frames;

		// Plays the given seconds, a frame of 0.02 s at a time.
		public static void Run(float seconds)
		{
			for (int n = Mathf.RoundToInt(seconds / step); n > 0; n--) Frame();
		}

		// Plays one frame in Unity's order.
		public static void Frame()
		{
			inFrame = true;
			Time.time = frames * step;
			foreach (MonoBehaviour b in Live()) if (!b.awoken) Wake(b);
			foreach (MonoBehaviour b in Live().Where(b => !b.started && b.enabled))
			{
				b.started = true;
				if (Call(b, "Start", null) is IEnumerator routine) b.StartCoroutine(routine);
			}
			Each("FixedUpdate");
			Physics.Step();
			float now = Time.time + 0.0001f;
			foreach (Pending p in pending.Where(p => p.at <= now).OrderBy(p => p.at).ToList())
			{
				pending.Remove(p);
				if (p.routine != null) Resume(p);
				else if (p.owner) Call(p.owner, p.method, null);
			}
			if (Input.GetMouseButtonDown(0) && Camera.main && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, Mathf.Infinity))
				Send(hit.collider.gameObject, "OnMouseDown", null, false);
			Each("Update");
			Each("LateUpdate");
			GUI.drawn.Clear();
			Each("OnGUI");
			foreach (var d in doomed.Where(d => d.at <= now).ToList())
			{
				doomed.Remove(d);
				Kill(d.target);
			}
			Input.EndFrame();
			frames++;
			inFrame = false;
		}

		static List<MonoBehaviour> Live() => behaviours.Where(b => !b.destroyed && b.gameObject.Live).ToList();
		internal static List<T> Live<T>() where T : class => objects.Where(o => o.Live).SelectMany(o => o.components.OfType<T>()).ToList();

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Live()) if (b.enabled && b.started) Call(b, message, null);
		}

		// A behaviour added by the host wakes at the next frame; one added by a script, at once.
		internal static void Added(MonoBehaviour b)
		{
			behaviours.Add(b);
			if (inFrame && b.gameObject.Live) Wake(b);
		}

		static void Wake(MonoBehaviour b)
		{
			b.awoken = true;
			Call(b, "Awake", null);
		}

		static MethodInfo Method(Type type, string name) => type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

		// An exception thrown by a message is logged and play goes on, as in Unity.
		internal static object Call(MonoBehaviour target, string name, object value)
		{
			MethodInfo m = Method(target.GetType(), name);
			try
			{
				return m?.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		internal static void Send(GameObject target, string name, object value, bool needsReceiver)
		{
			if (!target.Live) return;
			var receivers = target.components.OfType<MonoBehaviour>().Where(b => Method(b.GetType(), name) != null).ToList();
			foreach (MonoBehaviour b in receivers) Call(b, name, value);
			if (receivers.Count == 0 && needsReceiver) Debug.Log("SendMessage " + name + " has no receiver!");
		}

		// Runs a coroutine to its next yield and queues it for when that yield is over.
		internal static void Resume(Pending p)
		{
			if (!p.owner || !p.owner.gameObject.Live) return;
			try
			{
				if (!p.routine.MoveNext()) return;
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				return;
			}
			p.at = Time.time + (p.routine.Current is WaitForSeconds w ? w.seconds : step / 2);
			pending.Add(p);
		}

		internal static void Destroy(Object target, float t)
		{
			if (target) doomed.Add((target, Time.time + t));
		}

		static void Kill(Object target)
		{
			if (!target) return;
			target.destroyed = true;
			if (target is Component c) c.gameObject.components.Remove(c);
			if (target is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
				g.components.ForEach(x => x.destroyed = true);
				g.transform.parent?.children.Remove(g.transform);
				objects.Remove(g);
			}
		}

		internal static void Clear()
		{
			objects.ToList().ForEach(Kill);
			behaviours.Clear();
			pending.Clear();
			doomed.Clear();
			Physics.touching.Clear();
			GUI.drawn.Clear();
			Debug.logged.Clear();
			Input.Reset();
			frames = 0;
			Time.time = 0;
		}
	}

	public static class Application
	{
		public static string loadedLevelName = "";

		public static void LoadLevel(string name)
		{
			Engine.Clear();
			loadedLevelName = name;
		}
	}

	public static class Time
	{
		public static float deltaTime => Engine.step;
		public static float time { get; internal set; }
	}

	public static class Debug
	{
		// Every line logged since the level was loaded, for the host to read.
		public static readonly List<string> logged = new List<string>();

		public static void Log(object message)
		{
			logged.Add("" + message);
			Console.WriteLine(message);
		}

		public static void LogException(Exception e) => Log("Exception: " + e);
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}
}
