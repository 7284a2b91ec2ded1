// Stand-in for the Unity engine's physics: box colliders that ray and line casts hit, wheel
// colliders grounded by a cast below the wheel, a rigidbody that moves its object by its velocity
// each fixed step. Collisions themselves are the start's part (EngineLoop.Collide).
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;

		/// <summary>Distance along the ray to this collider's surface, or -1 when missed.</summary>
		internal virtual float Hit(Vector3 origin, Vector3 direction, out Vector3 normal) { normal = Vector3.up; return -1f; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override float Hit(Vector3 origin, Vector3 direction, out Vector3 normal)
		{
			normal = Vector3.up;
			Vector3 o = transform.InverseTransformPoint(origin) - center;
			Vector3 d = transform.InverseTransformPoint(origin + direction) - center - o;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z, h = (i == 0 ? size.x : i == 1 ? size.y : size.z) / 2f;
				if (Math.Abs(di) < 1e-9f) { if (oi < -h || oi > h) return -1f; continue; }
				float t1 = (-h - oi) / di, t2 = (h - oi) / di;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tmin) { tmin = t1; axis = i; }
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return -1f;
			}
			if (tmin < 0 || axis < 0) return -1f;
			Vector3 local = axis == 0 ? new Vector3(-Math.Sign(d.x), 0, 0) : axis == 1 ? new Vector3(0, -Math.Sign(d.y), 0) : new Vector3(0, 0, -Math.Sign(d.z));
			normal = transform.TransformDirection(local).normalized;
			return tmin;
		}
	}

	public class WheelCollider : Collider
	{
		public float radius = 0.5f;
		public float suspensionDistance = 0.1f;

		/// <summary>Something lies under the wheel within its radius and suspension travel.</summary>
		public bool isGrounded
		{
			get
			{
				RaycastHit hit;
				return enabled && gameObject.activeInHierarchy &&
					Physics.Cast(transform.position, Vector3.down, out hit, radius + suspensionDistance, -1, transform.root);
			}
		}
	}

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public float drag;
		public bool isKinematic;
		public Vector3 velocity;

		/// <summary>
		/// No gravity is added here: velocity changes only by drag, whereas Unity also applies
		/// gravity to a non-kinematic body that uses it.
		/// </summary>
		internal void Step(float dt)
		{
			if (destroyed || isKinematic || !gameObject.activeInHierarchy) return;
			velocity = velocity * Mathf.Clamp01(1f - drag * dt);
			transform.position += velocity * dt;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider thisCollider, otherCollider;
	}

	public class Collision
	{
		public ContactPoint[] contacts = new ContactPoint[0];
		public Collider collider;
		public Vector3 relativeVelocity;
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			// The mask -1 takes every layer, while Unity's default raycast mask leaves out the
			// Ignore Raycast layer.
			return Cast(origin, direction, out hitInfo, float.PositiveInfinity, -1, null);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Cast(origin, direction, out hitInfo, distance, layerMask, null);
		}
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			return Cast(start, end - start, out hitInfo, (end - start).magnitude, layerMask, null);
		}

		/// <summary>The nearest enabled collider of the active scene on the ray, skipping wheels and, when given, one hierarchy.</summary>
		internal static bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask, Transform exceptRoot)
		{
			hitInfo = new RaycastHit();
			direction = direction.normalized;
			float best = distance;
			bool found = false;
			foreach (Object o in EngineLoop.FindAll(typeof(Collider)))
			{
				Collider c = (Collider)o;
				if (!c.enabled || c is WheelCollider || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (exceptRoot != null && c.transform.root == exceptRoot) continue;
				Vector3 normal;
				float t = c.Hit(origin, direction, out normal);
				if (t >= 0 && t <= best)
				{
					best = t; found = true;
					hitInfo = new RaycastHit { point = origin + direction * t, normal = normal, distance = t, collider = c };
				}
			}
			return found;
		}
	}
}
