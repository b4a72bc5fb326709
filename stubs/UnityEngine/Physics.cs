// Stand-in for the Unity engine (UnityEngine): physics (raycasts, colliders, rigid bodies, collisions) kept plain.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
	}

	public class Collision
	{
		internal Collision() { }

		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Vector3 relativeVelocity { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
	}

	public class PhysicMaterial : Object
	{
		public PhysicMaterial() { }
		public PhysicMaterial(string name) { this.name = name; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public PhysicMaterial sharedMaterial { get; set; }

		/// <summary>
		/// Colliders that don't override this are never hit by rays in this stub, unlike Unity,
		/// where every enabled collider shape can be hit.
		/// </summary>
		internal virtual bool Hit(Ray ray, out RaycastHit hit) { hit = default(RaycastHit); return false; }
	}

	// axis-aligned: the transform's rotation is ignored
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		internal void WorldBox(out Vector3 min, out Vector3 max)
		{
			Vector3 scale = transform.lossyScale;
			Vector3 c = transform.position + Vector3.Scale(center, scale);
			Vector3 s = Vector3.Scale(size, scale);
			Vector3 half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f;
			min = c - half;
			max = c + half;
		}

		internal override bool Hit(Ray ray, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			Vector3 min, max, o = ray.origin, d = ray.direction;
			WorldBox(out min, out max);
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			Vector3 normal = Vector3.zero;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < min[i] || o[i] > max[i]) return false;
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tmin)
				{
					tmin = t1;
					normal = new Vector3(i == 0 ? 1 : 0, i == 1 ? 1 : 0, i == 2 ? 1 : 0) * (d[i] > 0 ? -1f : 1f);
				}
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			if (tmin < 0) return false; // starts inside or behind
			hit = new RaycastHit { point = o + d * tmin, normal = normal, distance = tmin, collider = this };
			return true;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;

		internal Vector3 WorldCenter { get { return transform.position + Vector3.Scale(center, transform.lossyScale); } }

		internal float WorldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			}
		}

		internal override bool Hit(Ray ray, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			Vector3 c = WorldCenter, oc = ray.origin - c;
			float r = WorldRadius;
			float b = Vector3.Dot(oc, ray.direction), cc = oc.sqrMagnitude - r * r;
			float disc = b * b - cc;
			if (cc < 0 || disc < 0) return false;
			float t = -b - (float)Math.Sqrt(disc);
			if (t < 0) return false;
			Vector3 p = ray.origin + ray.direction * t;
			hit = new RaycastHit { point = p, normal = (p - c).normalized, distance = t, collider = this };
			return true;
		}
	}

	public class Rigidbody : Component
	{
		internal Vector3 v, av;
		internal bool sleeping;
		internal float slowTime;
		internal List<Collider> touching = new List<Collider>();
		internal List<Collider> triggers = new List<Collider>();

		public bool isKinematic { get; set; }
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public Vector3 velocity { get { return v; } set { v = value; WakeUp(); } }
		public Vector3 angularVelocity { get { return av; } set { av = value; WakeUp(); } }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		public bool IsSleeping() { return sleeping; }

		public void Sleep()
		{
			sleeping = true;
			v = Vector3.zero;
			av = Vector3.zero;
		}

		public void WakeUp()
		{
			sleeping = false;
			slowTime = 0;
		}
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);

		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, DefaultRaycastLayers);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			List<RaycastHit> hits = Cast(ray, maxDistance, layerMask);
			hitInfo = hits.Count > 0 ? hits[0] : default(RaycastHit);
			return hits.Count > 0;
		}

		/// <summary>
		/// Hits come sorted nearest first in this stub, while Unity's RaycastAll gives them in no
		/// guaranteed order.
		/// </summary>
		public static RaycastHit[] RaycastAll(Ray ray) { return Cast(ray, Mathf.Infinity, DefaultRaycastLayers).ToArray(); }

		// enabled colliders (triggers too) of active scene objects, nearest first
		static List<RaycastHit> Cast(Ray ray, float maxDistance, int layerMask)
		{
			var hits = new List<RaycastHit>();
			RaycastHit hit;
			foreach (Collider c in Engine.Live<Collider>())
				if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Hit(ray, out hit) && hit.distance <= maxDistance)
					hits.Add(hit);
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits;
		}

		static bool Has(List<Collider> list, Collider c) { return list.Exists(x => ReferenceEquals(x, c)); }

		// one fixed step: gravity, drag, motion; a sphere stands on the top face of boxes
		internal static void Step(float dt)
		{
			List<Collider> colliders = Engine.Live<Collider>().FindAll(c => c.enabled);
			foreach (Rigidbody rb in Engine.Live<Rigidbody>())
			{
				if (rb.destroyed || !rb.gameObject.activeInHierarchy) continue;
				if (rb.isKinematic)
				{
					rb.touching.Clear();
					rb.triggers.Clear();
					continue;
				}
				if (rb.sleeping) continue;
				Vector3 start = rb.transform.position;
				Vector3 v = (rb.v + gravity * dt) * Mathf.Clamp01(1f - rb.drag * dt);
				rb.av *= Mathf.Clamp01(1f - rb.angularDrag * dt);
				Vector3 pos = start + v * dt;

				var touching = new List<Collider>();
				var contacts = new List<Collision>();
				var triggers = new List<Collider>();
				SphereCollider sphere = rb.GetComponent<SphereCollider>();
				if (sphere != null && sphere.enabled)
				{
					float r = sphere.WorldRadius;
					Vector3 offset = sphere.WorldCenter - start;
					float lastBottom = start.y + offset.y - r;
					foreach (Collider col in colliders)
					{
						BoxCollider box = col as BoxCollider;
						if (box == null || ReferenceEquals(box.gameObject, rb.gameObject)) continue;
						Vector3 min, max, c = pos + offset;
						box.WorldBox(out min, out max);
						if (box.isTrigger)
						{
							Vector3 near = new Vector3(Mathf.Clamp(c.x, min.x, max.x), Mathf.Clamp(c.y, min.y, max.y), Mathf.Clamp(c.z, min.z, max.z));
							if ((near - c).sqrMagnitude <= r * r) triggers.Add(box);
							continue;
						}
						if (c.x < min.x || c.x > max.x || c.z < min.z || c.z > max.z || c.y - r > max.y) continue;
						if (lastBottom < max.y - 1e-4f && !Has(rb.touching, box)) continue;
						Vector3 relative = v;
						pos.y = max.y + r - offset.y;
						// The bounce ignores sharedMaterial: it always keeps 0.3 of the downward
						// speed, or stops the body when that speed is below 1. In Unity, the
						// physic material's bounciness sets the bounce.
						if (v.y < 0) v.y = -v.y < 1f ? 0f : -v.y * 0.3f;
						touching.Add(box);
						var point = new ContactPoint { point = new Vector3(c.x, max.y, c.z), normal = Vector3.up };
						contacts.Add(new Collision { collider = box, relativeVelocity = relative, contacts = new[] { point } });
					}
				}
				rb.v = v;
				rb.transform.position = pos;
				if (touching.Count > 0 && v.magnitude < 0.1f)
				{
					rb.slowTime += dt;
					if (rb.slowTime >= 0.25f) rb.Sleep();
				}
				else rb.slowTime = 0;

				List<Collider> before = rb.touching, triggersBefore = rb.triggers;
				rb.touching = touching;
				rb.triggers = triggers;
				foreach (Collision collision in contacts)
					Engine.SendMessage(rb.gameObject, Has(before, collision.collider) ? "OnCollisionStay" : "OnCollisionEnter", collision, true);
				foreach (Collider old in before)
					if (!Has(touching, old))
						Engine.SendMessage(rb.gameObject, "OnCollisionExit", new Collision { collider = old, relativeVelocity = v, contacts = new ContactPoint[0] }, true);
				foreach (Collider trigger in triggers)
					if (!Has(triggersBefore, trigger)) Engine.SendMessage(rb.gameObject, "OnTriggerEnter", trigger, true);
			}
		}
	}
}
