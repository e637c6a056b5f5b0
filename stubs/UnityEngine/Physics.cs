// Stand-in for Unity's physics, as far as the jobs need it: rigidbodies under gravity and forces, box and
// sphere colliders, bounces with OnCollisionEnter, trigger entries with OnTriggerEnter, and raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Only Force exists in this stub, and it adds force divided by mass to the next step's
	/// acceleration; Unity's ForceMode also has Acceleration, Impulse and VelocityChange.
	/// </summary>
	public enum ForceMode { Force }

	/// <summary>
	/// Only int converts implicitly to LayerMask here; Unity also converts a LayerMask back to int.
	/// </summary>
	public struct LayerMask
	{
		public int value;
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float d) { return origin + direction * d; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
		public Collider collider;
		public ContactPoint[] contacts;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1, drag;
		public bool useGravity = true, isKinematic;
		internal Vector3 pendingAcceleration;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddForce(Vector3 f, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: pendingAcceleration += f / mass; break;
			}
		}
	}

	/// <summary>
	/// Only a world-space force is kept here; Unity's ConstantForce also has relativeForce, torque
	/// and relativeTorque.
	/// </summary>
	public class ConstantForce : Behaviour
	{
		public Vector3 force;
	}

	public abstract class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		public float bounciness;
		public Rigidbody attachedRigidbody { get { return gameObject.rigidbody; } }
		// The point of the collider nearest p, in world space.
		public abstract Vector3 ClosestPoint(Vector3 p);
		internal abstract bool Raycast(Ray ray, float max, out RaycastHit hit);
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public Vector3 worldCenter { get { return transform.TransformPoint(center); } }
		public float worldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
		public override Vector3 ClosestPoint(Vector3 p)
		{
			Vector3 d = p - worldCenter;
			return d.magnitude <= worldRadius ? p : worldCenter + d.normalized * worldRadius;
		}
		internal override bool Raycast(Ray ray, float max, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Vector3 oc = ray.origin - worldCenter;
			float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - worldRadius * worldRadius, disc = b * b - c;
			if (disc < 0) return false;
			float t = -b - (float)Math.Sqrt(disc);
			if (t < 0) t = 0;
			if (t > max) return false;
			hit.point = ray.GetPoint(t); hit.distance = t; hit.collider = this; hit.normal = (hit.point - worldCenter).normalized;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Vector3 ClosestPoint(Vector3 p)
		{
			Vector3 l = transform.InverseTransformPoint(p) - center, h = size * 0.5f;
			return transform.TransformPoint(center + new Vector3(Mathf.Clamp(l.x, -h.x, h.x), Mathf.Clamp(l.y, -h.y, h.y), Mathf.Clamp(l.z, -h.z, h.z)));
		}
		// The outward normal of the face nearest a point inside the box.
		internal Vector3 NearestFaceNormal(Vector3 p)
		{
			Vector3 l = transform.InverseTransformPoint(p) - center, h = size * 0.5f, s = transform.lossyScale, n = Vector3.zero;
			float best = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float gap = (h[i] - Math.Abs(l[i])) * Math.Abs(s[i]);
				if (gap < best) { best = gap; n = Vector3.zero; n[i] = l[i] >= 0 ? 1 : -1; }
			}
			return transform.TransformDirection(n).normalized;
		}
		internal override bool Raycast(Ray ray, float max, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o, h = size * 0.5f;
			float tmin = 0, tmax = float.MaxValue;
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f) { if (Math.Abs(o[i]) > h[i]) return false; continue; }
				float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if (t1 > tmin) { tmin = t1; axis = i; }
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			if (tmin > max) return false;
			hit.point = ray.GetPoint(tmin); hit.distance = tmin; hit.collider = this;
			Vector3 n = Vector3.zero;
			if (axis >= 0) n[axis] = d[axis] > 0 ? -1 : 1;
			hit.normal = transform.TransformDirection(n).normalized;
			return true;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset() { touching.Clear(); gravity = new Vector3(0, -9.81f, 0); }

		static bool Live(Component c) { return !c.destroyed && c.gameObject.activeInHierarchy; }

		static List<Collider> Colliders()
		{
			var list = new List<Collider>();
			foreach (GameObject g in Engine.objects.ToList())
				if (g.activeInHierarchy) foreach (Component c in g.components) if (c is Collider col && col.enabled && !col.destroyed) list.Add(col);
			return list;
		}

		// One fixed step: each moving rigidbody integrates its forces, then meets the colliders it enters.
		internal static void Step(float dt)
		{
			List<Collider> colliders = Colliders();
			foreach (GameObject g in Engine.objects.ToList())
			{
				Rigidbody rb = g.activeInHierarchy ? g.rigidbody : null;
				if (rb == null || rb.isKinematic || !Live(rb)) { if (rb != null) rb.pendingAcceleration = Vector3.zero; continue; }
				Vector3 a = rb.pendingAcceleration + (rb.useGravity ? gravity : Vector3.zero);
				ConstantForce cf = g.constantForce;
				if (cf != null && cf.enabled) a += cf.force / rb.mass;
				rb.pendingAcceleration = Vector3.zero;
				rb.velocity = (rb.velocity + a * dt) * Math.Max(0, 1 - rb.drag * dt);
				Collider own = g.GetComponent<Collider>();
				float reach = own is SphereCollider sc ? sc.worldRadius : 0.05f;
				int steps = Math.Min(50, Math.Max(1, (int)Math.Ceiling(rb.velocity.magnitude * dt / (reach * 0.5f))));
				for (int i = 0; i < steps && !rb.destroyed; i++)
				{
					rb.transform.position += rb.velocity * (dt / steps);
					if (own != null && own.enabled) Contacts(rb, own, colliders);
				}
			}
		}

		static void Contacts(Rigidbody rb, Collider own, List<Collider> colliders)
		{
			foreach (Collider other in colliders)
			{
				if (other.gameObject == own.gameObject || other.destroyed || !other.gameObject.activeInHierarchy) continue;
				bool overlap = Overlap(own, other, out Vector3 normal, out float depth, out Vector3 point);
				var key = (own, other);
				if (!overlap) { touching.Remove(key); continue; }
				bool entered = touching.Add(key);
				if (own.isTrigger || other.isTrigger)
				{
					if (entered)
					{
						Send(other.gameObject, "OnTriggerEnter", own);
						Send(own.gameObject, "OnTriggerEnter", other);
					}
					continue;
				}
				Vector3 otherVelocity = other.attachedRigidbody != null ? other.attachedRigidbody.velocity : Vector3.zero;
				Vector3 relative = rb.velocity - otherVelocity;
				float vn = Vector3.Dot(relative, normal);
				rb.transform.position += normal * depth;
				if (vn < 0)
				{
					float bounce = (own.bounciness + other.bounciness) / 2;
					rb.velocity -= normal * (vn * (1 + (Math.Abs(vn) < 0.2f ? 0 : bounce)));
				}
				if (entered)
				{
					var contact = new ContactPoint { point = point };
					Send(own.gameObject, "OnCollisionEnter", new Collision { relativeVelocity = relative, collider = other, contacts = new[] { contact } });
					Send(other.gameObject, "OnCollisionEnter", new Collision { relativeVelocity = relative, collider = own, contacts = new[] { contact } });
				}
			}
		}

		/// <summary>
		/// Disabled behaviours receive nothing here, whereas Unity also sends collision and trigger
		/// messages to disabled MonoBehaviours.
		/// </summary>
		static void Send(GameObject g, string message, object arg)
		{
			if (g.destroyed) return;
			foreach (Component c in g.components.ToList())
				if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed) Engine.Call(mb, message, arg);
		}

		// Whether a sphere (or, for another shape, its nearest point) overlaps the other collider; the normal points
		// from the other collider toward the moving one.
		static bool Overlap(Collider own, Collider other, out Vector3 normal, out float depth, out Vector3 point)
		{
			Vector3 c; float r;
			if (own is SphereCollider s) { c = s.worldCenter; r = s.worldRadius; }
			else { c = own.ClosestPoint(other.ClosestPoint(own.transform.position)); r = 0; }
			point = other.ClosestPoint(c);
			Vector3 d = c - point;
			float dist = d.magnitude;
			normal = Vector3.up; depth = 0;
			if (dist > r || (r == 0 && dist > 1e-4f)) return false;
			if (dist > 1e-5f) { normal = d / dist; depth = r - dist; }
			else if (other is BoxCollider b) { normal = b.NearestFaceNormal(c); depth = r; }
			return true;
		}

		/// <summary>
		/// A ray that starts inside a sphere or box reports a hit at distance 0 here, because the
		/// entry distance is clamped to 0 or starts there; Unity does not detect colliders that the
		/// ray starts inside.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			bool found = false;
			foreach (Collider col in Colliders())
			{
				if ((layerMask & (1 << col.gameObject.layer)) == 0) continue;
				if (col.Raycast(ray, distance, out RaycastHit h) && (!found || h.distance < hit.distance)) { hit = h; found = true; }
			}
			return found;
		}
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray, out hit, distance, -1); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			return Raycast(new Ray(origin, direction), out RaycastHit hit, distance, layerMask);
		}
	}
}
