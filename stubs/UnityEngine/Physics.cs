// Stand-in for the game engine's physics: bodies move by their velocity, drag slows them, no gravity and no
// collision response; colliders are axis-aligned boxes that report overlaps as trigger or collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public float drag;
		public bool freezeRotation;
		public Vector3 centerOfMass;
		public Vector3 inertiaTensor;
		public Quaternion inertiaTensorRotation;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public void AddRelativeForce(float x, float y, float z)
		{
			velocity = velocity + transform.rotation * new Vector3(x, y, z) * (Time.fixedDeltaTime / mass);
		}
		public void MoveRotation(Quaternion rotation) { transform.rotation = rotation; }
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) if (t.rigidbody) return t.rigidbody; return null; }
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
		/// <summary>
		/// These bounds ignore the transform's rotation and scale, so the box stays axis-aligned at
		/// its given size; Unity's BoxCollider turns and scales with its transform.
		/// </summary>
		internal Vector3 Min { get { return transform.position + center - size * 0.5f; } }
		internal Vector3 Max { get { return transform.position + center + size * 0.5f; } }
	}

	public struct ContactPoint
	{
		public Collider thisCollider { get; internal set; }
		public Collider otherCollider { get; internal set; }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		internal static void Reset() { touching.Clear(); }

		internal static void Step(float dt)
		{
			foreach (var body in Host.Live.Where(g => g.activeInHierarchy).Select(g => g.rigidbody).Where(b => b).ToList())
			{
				body.velocity = body.velocity * Math.Max(0f, 1f - body.drag * dt);
				body.position = body.position + body.velocity * dt;
			}
			var boxes = Host.Live.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>())
				.Select(b => new { box = b, min = b.Min, max = b.Max, body = b.attachedRigidbody }).ToList();
			var now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					var a = boxes[i]; var b = boxes[j];
					if ((a.body == null && b.body == null) || a.body == b.body || !Overlap(a.min, a.max, b.min, b.max)) continue;
					var pair = Tuple.Create((Collider)a.box, (Collider)b.box);
					now.Add(pair);
					bool enter = !touching.Contains(pair);
					if (a.box.isTrigger || b.box.isTrigger)
					{
						string message = enter ? "OnTriggerEnter" : "OnTriggerStay";
						Send(message, b.box, a.box.gameObject, a.body);
						Send(message, a.box, b.box.gameObject, b.body);
					}
					else
					{
						string message = enter ? "OnCollisionEnter" : "OnCollisionStay";
						if (a.body) Send(message, Hit(a.box, b.box), a.body.gameObject, null);
						if (b.body) Send(message, Hit(b.box, a.box), b.body.gameObject, null);
					}
				}
			// Pairs that stop overlapping just drop out of the set, and no OnTriggerExit or
			// OnCollisionExit is sent, unlike Unity.
			touching = now;
		}

		static Collision Hit(Collider self, Collider other)
		{
			return new Collision { collider = other, contacts = new[] { new ContactPoint { thisCollider = self, otherCollider = other } } };
		}

		static void Send(string message, object argument, GameObject target, Rigidbody body)
		{
			var targets = new List<GameObject> { target };
			if (body && body.gameObject != target) targets.Add(body.gameObject);
			foreach (var go in targets) go.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
		}

		static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax)
		{
			return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = float.MaxValue;
			foreach (var box in Host.Live.Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0).SelectMany(g => g.components.OfType<BoxCollider>()))
			{
				float t = Entry(origin, d, box.Min, box.Max);
				if (t > 0 && t <= maxDistance && t < best) { best = t; hitInfo = new RaycastHit { collider = box }; }
			}
			return hitInfo.collider != null;
		}

		// Distance along the ray at which it enters the box; 0 or less when the ray starts inside, or misses.
		static float Entry(Vector3 o, Vector3 d, Vector3 min, Vector3 max)
		{
			float near = float.MinValue, far = float.MaxValue;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
			for (int k = 0; k < 3; k++)
			{
				if (Math.Abs(ds[k]) < 1e-6f) { if (os[k] < mins[k] || os[k] > maxs[k]) return -1; continue; }
				float t1 = (mins[k] - os[k]) / ds[k], t2 = (maxs[k] - os[k]) / ds[k];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : -1;
		}
	}
}
