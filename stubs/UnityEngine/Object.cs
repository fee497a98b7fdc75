// Stand-in for the Unity 4 engine, not the engine: scene objects, components and behaviours, with only
// the API that the game's scripts, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;
		public virtual string name { get => objectName; set => objectName = value; }
		public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
		// As in Unity, a destroyed object equals null and tests false.
		static bool Gone(Object o) => (object)o == null || o.destroyed;
		public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Gone(o);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public int layer;
		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf => active;
		internal bool Live => !destroyed && active && (transform.parent == null || transform.parent.gameObject.Live);

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)Attach(new Transform());
			Engine.objects.Add(this);
		}

		/// <summary>
		/// Only the flag changes: no OnEnable or OnDisable is sent, unlike Unity.
		/// </summary>
		public void SetActive(bool value) => active = value;
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.Live);
		public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());
		/// <summary>
		/// Only classes in the UnityEngine namespace of this assembly are found, unlike Unity,
		/// which also adds script classes by name.
		/// </summary>
		public Component AddComponent(string className) => Attach((Component)Activator.CreateInstance(typeof(Object).Assembly.GetType("UnityEngine." + className)));

		Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b) Engine.Added(b);
			return c;
		}

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>() where T : class
		{
			var found = new List<T>();
			if (Live)
			{
				found.AddRange(components.OfType<T>());
				foreach (Transform child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}

		public void SendMessage(string methodName, object value = null) => Engine.Send(this, methodName, value, true);
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
		public Animation animation => GetComponent<Animation>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Collider collider => gameObject.collider;
		public Animation animation => gameObject.animation;
		public ParticleEmitter particleEmitter => gameObject.particleEmitter;
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here, so setting it sends no OnEnable or OnDisable as Unity does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public void Invoke(string methodName, float time) => Engine.pending.Add(new Engine.Pending { owner = this, method = methodName, at = Time.time + time });
		public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, methodName, null));
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Pending { owner = this, routine = routine });
		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component
	{
		Transform parentTransform;
		Vector3 angles;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		internal Transform() { }

		// Only position is inherited from a parent; its rotation is not.
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		public Vector3 eulerAngles
		{
			get => angles;
			set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
		}

		static float Wrap(float a) => (a % 360 + 360) % 360;
		/// <summary>
		/// Adds the angles to the Euler angles, whereas Unity turns the object in its local space;
		/// the two give the same result only in some cases, such as a turn about z alone.
		/// </summary>
		public void Rotate(Vector3 eulers) => eulerAngles = angles + eulers;
		public Vector3 forward => Turn(new Vector3(0, 0, 1), 1);
		public Vector3 up => Turn(Vector3.up, 1);
		public Vector3 right => Turn(new Vector3(1, 0, 0), 1);
		public Vector3 InverseTransformPoint(Vector3 point) => Turn(point - position, -1);

		// Unity's order: roll about z, then pitch about x, then yaw about y; sign -1 undoes it.
		Vector3 Turn(Vector3 v, float sign) => sign > 0
			? Spin(Spin(Spin(v, 2, angles.z), 0, angles.x), 1, angles.y)
			: Spin(Spin(Spin(v, 1, -angles.y), 0, -angles.x), 2, -angles.z);

		static Vector3 Spin(Vector3 v, int axis, float degrees)
		{
			float c = (float)Math.Cos(degrees * Math.PI / 180), s = (float)Math.Sin(degrees * Math.PI / 180);
			if (axis == 0) return new Vector3(v.x, v.y * c - v.z * s, v.y * s + v.z * c);
			if (axis == 1) return new Vector3(v.x * c + v.z * s, v.y, v.z * c - v.x * s);
			return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
		}
	}
}
