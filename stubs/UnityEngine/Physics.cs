// Stand-in for the Unity 4 engine, not the engine: plain physics with no solver. Bodies move by their
// velocity, colliders are axis-aligned boxes, triggers report entries; no gravity, drag or collisions.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity, angularVelocity, centerOfMass;
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += Change(force, mode);
		// Torque only changes angularVelocity: the stand-in does not turn bodies.
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => angularVelocity += Change(torque, mode);

		Vector3 Change(Vector3 f, ForceMode mode) =>
			mode == ForceMode.Force ? f * (Time.deltaTime / mass)
			: mode == ForceMode.Acceleration ? f * Time.deltaTime
			: mode == ForceMode.Impulse ? f / mass : f;
	}

	public class Collider : Component
	{
		public bool isTrigger;
		internal virtual Vector3 Min => transform.position;
		internal virtual Vector3 Max => transform.position;

		// Triggers count only colliders with a Rigidbody on their object or an ancestor, as in Unity.
		internal bool Moves
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent) if (t.GetComponent<Rigidbody>() != null) return true;
				return false;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = new Vector3(1, 1, 1);
		internal override Vector3 Min => transform.position + center - size * 0.5f;
		internal override Vector3 Max => transform.position + center + size * 0.5f;
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point, normal;
		public float distance;
		public Transform transform => collider != null ? collider.transform : null;
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Step()
		{
			foreach (Rigidbody body in Engine.Live<Rigidbody>()) body.transform.position += body.velocity * Time.deltaTime;
			List<Collider> all = Engine.Live<Collider>();
			var now = new List<(Collider, Collider)>();
			foreach (Collider trigger in all.Where(c => c.isTrigger))
				foreach (Collider other in all)
					if (other != trigger && other.Moves && Overlap(trigger, other)) now.Add((trigger, other));
			foreach (var pair in now)
				if (!touching.Contains(pair)) Engine.Send(pair.Item1.gameObject, "OnTriggerEnter", pair.Item2, false);
			touching = new HashSet<(Collider, Collider)>(now);
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
			for (int i = 0; i < 3; i++) if (aMin[i] >= bMax[i] || bMin[i] >= aMax[i]) return false;
			return true;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) => Raycast(ray.origin, ray.direction, out hitInfo, distance, ~(1 << 2));

		// The nearest box on the mask's layers that the ray enters within the distance; a ray that
		// starts inside a box does not hit it, as in Unity.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = default;
			bool found = false;
			Vector3 d = direction.normalized;
			foreach (Collider c in Engine.Live<Collider>())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 lo = c.Min, hi = c.Max;
				float near = 0, far = distance;
				int axis = -1;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					if (Math.Abs(d[i]) < 1e-6f)
					{
						if (origin[i] < lo[i] || origin[i] > hi[i]) far = -1;
						continue;
					}
					float t1 = (lo[i] - origin[i]) / d[i], t2 = (hi[i] - origin[i]) / d[i];
					if (t1 > t2) (t1, t2) = (t2, t1);
					if (t1 > near) { near = t1; axis = i; }
					far = Math.Min(far, t2);
				}
				if (axis < 0 || near > far || (found && near >= hitInfo.distance)) continue;
				var normal = new Vector3();
				normal[axis] = -Math.Sign(d[axis]);
				hitInfo = new RaycastHit { collider = c, point = origin + d * near, normal = normal, distance = near };
				found = true;
			}
			return found;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main => Engine.Live<Camera>().FirstOrDefault();

		// Orthographic: one unit a pixel from the screen centre, along the camera's forward.
		public Ray ScreenPointToRay(Vector3 position) => new Ray(
			transform.position + transform.right * (position.x - Screen.width / 2f) + transform.up * (position.y - Screen.height / 2f),
			transform.forward);
	}
}
