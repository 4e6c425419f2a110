// Plain stand-in for the Unity engine's physics (UnityEngine), no more than the game needs: box and sphere
// colliders as axis-aligned bounds sized from their transform, rays and sphere overlaps filtered by layer,
// rigidbodies moved by gravity and velocity that stop on top of solid colliders, and the collision and
// trigger messages of overlapping pairs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
		public bool Contains(Vector3 p) { return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z; }
		public Vector3 ClosestPoint(Vector3 p)
		{
			Vector3 lo = min, hi = max;
			return new Vector3(Mathf.Clamp(p.x, lo.x, hi.x), Mathf.Clamp(p.y, lo.y, hi.y), Mathf.Clamp(p.z, lo.z, hi.z));
		}
		/// <summary>
		/// Unity's Bounds.Intersects takes only the other bounds; this one also takes a margin that
		/// widens the test on every axis, so boxes up to margin apart still count as touching.
		/// </summary>
		public bool Intersects(Bounds b, float margin)
		{
			Vector3 a0 = min, a1 = max, b0 = b.min, b1 = b.max;
			return a0.x <= b1.x + margin && b0.x <= a1.x + margin && a0.y <= b1.y + margin && b0.y <= a1.y + margin && a0.z <= b1.z + margin && b0.z <= a1.z + margin;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		public Vector3 center;

		public virtual Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Abs(transform.lossyScale)); } }
		internal static Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body) return body;
				}
				return null;
			}
		}

		public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }

		// The distance along the ray to the bounds, or -1; a ray starting inside hits nothing, as in Unity.
		internal virtual float Cast(Ray ray)
		{
			Bounds b = bounds;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int axis = 0; axis < 3; axis++)
			{
				float o = ray.origin[axis], d = ray.direction[axis], lo = b.min[axis], hi = b.max[axis];
				if (Mathf.Abs(d) < 1e-8f) { if (o < lo || o > hi) return -1; continue; }
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			return near <= far && near >= 0 ? near : -1;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		/// <summary>
		/// The box stays axis-aligned here, sized from lossyScale times size with the rotation
		/// ignored, while Unity's box collider turns with its transform.
		/// </summary>
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(transform.lossyScale, size))); } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		float WorldRadius { get { Vector3 s = Abs(transform.lossyScale); return radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z)); } }
		public override Bounds bounds { get { float r = WorldRadius * 2; return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r)); } }
		internal override float Cast(Ray ray)
		{
			Vector3 toCenter = transform.TransformPoint(center) - ray.origin;
			float along = Vector3.Dot(toCenter, ray.direction), r = WorldRadius;
			float d2 = toCenter.sqrMagnitude - along * along;
			if (d2 > r * r || toCenter.sqrMagnitude < r * r) return -1;
			float t = along - Mathf.Sqrt(r * r - d2);
			return t >= 0 ? t : -1;
		}
	}

	public enum ForceMode { Force, Impulse, VelocityChange, Acceleration }

	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public float drag;
		public bool useGravity = true;
		public bool isKinematic;
		public bool freezeRotation;
		public RigidbodyConstraints constraints;
		[NonSerialized] internal Vector3 force;

		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
		public void AddForce(Vector3 f, ForceMode mode)
		{
			if (mode == ForceMode.Force) force += f / mass;
			else if (mode == ForceMode.Acceleration) force += f;
			else if (mode == ForceMode.Impulse) velocity += f / mass;
			else velocity += f;
		}
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider thisCollider, otherCollider;
	}

	public class Collision
	{
		public Collider collider;
		public Rigidbody rigidbody;
		public Transform transform;
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider ? collider.attachedRigidbody : null; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<int> ignored = new HashSet<int>();
		static Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool>();

		/// <summary>The project's layer collision matrix: pairs of layers that never touch.</summary>
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			int key = Math.Min(layer1, layer2) * 64 + Math.Max(layer1, layer2);
			if (ignore) ignored.Add(key); else ignored.Remove(key);
		}
		public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignored.Contains(Math.Min(layer1, layer2) * 64 + Math.Max(layer1, layer2)); }

		static List<Collider> Colliders(int mask)
		{
			return Engine.Live<Collider>().Where(c => c.enabled && (mask & (1 << c.gameObject.layer)) != 0).ToList();
		}

		public static RaycastHit[] RaycastAll(Ray ray, float distance = float.PositiveInfinity, int layerMask = -1)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Colliders(layerMask))
			{
				float t = c.Cast(ray);
				// The normal here is always the reverse of the ray direction, while Unity reports
				// the surface normal of the collider at the hit point.
				if (t >= 0 && t <= distance) hits.Add(new RaycastHit { collider = c, distance = t, point = ray.GetPoint(t), normal = -ray.direction });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = -1)
		{
			RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
			hitInfo = hits.FirstOrDefault();
			return hits.Length > 0;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity, int layerMask = -1)
		{
			return RaycastAll(new Ray(origin, direction), distance, layerMask).Length > 0;
		}
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
		{
			return Colliders(layerMask).Where(c => Vector3.Distance(c.bounds.ClosestPoint(position), position) <= radius).ToArray();
		}

		internal static void Clear() { touching.Clear(); }

		internal static void Step(float dt)
		{
			if (dt <= 0) return;
			List<Collider> all = Colliders(-1);
			Dictionary<Collider, Rigidbody> bodyOf = all.ToDictionary(c => c, c => c.attachedRigidbody);
			foreach (Rigidbody body in Engine.Live<Rigidbody>())
			{
				if (body.isKinematic) continue;
				if (body.useGravity) body.velocity += gravity * dt;
				body.velocity += body.force * dt;
				body.force = Vector3.zero;
				if (body.drag > 0) body.velocity *= 1 / (1 + body.drag * dt);
				// A frozen axis keeps its position whatever pushes the body.
				Vector3 v = body.velocity;
				for (int axis = 0; axis < 3; axis++) if (((int)body.constraints & 2 << axis) != 0) v[axis] = 0;
				body.velocity = v;
				body.transform.position += body.velocity * dt;
				foreach (Collider own in all.Where(c => bodyOf[c] == body && !c.isTrigger))
					foreach (Collider solid in all.Where(c => bodyOf[c] == null && !c.isTrigger && !Ignored(own, c)))
						PushOut(body, own, solid);
			}
			Dictionary<(Collider, Collider), bool> now = new Dictionary<(Collider, Collider), bool>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					// Unlike Unity's collision matrix, two triggers never touch here even when one
					// has a rigidbody. A kinematic body against a collider without a rigidbody
					// still gets collision messages here, which Unity does not send.
					if ((bodyOf[a] == null && bodyOf[b] == null) || bodyOf[a] == bodyOf[b] || (a.isTrigger && b.isTrigger) || Ignored(a, b)) continue;
					if (a.bounds.Intersects(b.bounds, 0.01f)) now[(a, b)] = a.isTrigger || b.isTrigger;
				}
			Dictionary<(Collider, Collider), bool> before = touching;
			touching = now;
			foreach (var pair in now) Notify(pair.Key.Item1, pair.Key.Item2, pair.Value, before.ContainsKey(pair.Key) ? "Stay" : "Enter", bodyOf);
			foreach (var pair in before)
				if (!now.ContainsKey(pair.Key) && pair.Key.Item1 && pair.Key.Item2) Notify(pair.Key.Item1, pair.Key.Item2, pair.Value, "Exit", null);
		}

		static bool Ignored(Collider a, Collider b) { return GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer); }

		static void PushOut(Rigidbody body, Collider own, Collider solid)
		{
			Bounds a = own.bounds, b = solid.bounds;
			if (!a.Intersects(b, 0)) return;
			// Only the y and x axes are pushed apart here, so overlap along z is never resolved,
			// unlike Unity's solver, which separates in any direction.
			float up = b.max.y - a.min.y, down = a.max.y - b.min.y, right = b.max.x - a.min.x, left = a.max.x - b.min.x;
			float least = Mathf.Min(Mathf.Min(up, down), Mathf.Min(right, left));
			Vector3 v = body.velocity;
			if (least == up) { body.transform.position += new Vector3(0, up, 0); if (v.y < 0) v.y = 0; }
			else if (least == down) { body.transform.position -= new Vector3(0, down, 0); if (v.y > 0) v.y = 0; }
			else if (least == right) { body.transform.position += new Vector3(right, 0, 0); if (v.x < 0) v.x = 0; }
			else { body.transform.position -= new Vector3(left, 0, 0); if (v.x > 0) v.x = 0; }
			body.velocity = v;
		}

		static void Notify(Collider a, Collider b, bool trigger, string phase, Dictionary<Collider, Rigidbody> bodyOf)
		{
			Rigidbody ra = bodyOf != null ? bodyOf.GetValueOrDefault(a) : a.attachedRigidbody;
			Rigidbody rb = bodyOf != null ? bodyOf.GetValueOrDefault(b) : b.attachedRigidbody;
			Deliver(a, ra, trigger ? b : (object)Describe(a, b, rb), (trigger ? "OnTrigger" : "OnCollision") + phase);
			Deliver(b, rb, trigger ? a : (object)Describe(b, a, ra), (trigger ? "OnTrigger" : "OnCollision") + phase);
		}

		static Collision Describe(Collider self, Collider other, Rigidbody otherBody)
		{
			Vector3 point = other.bounds.ClosestPoint(self.bounds.center);
			ContactPoint contact = new ContactPoint { point = point, normal = (self.bounds.center - point).normalized, thisCollider = self, otherCollider = other };
			return new Collision { collider = other, rigidbody = otherBody, transform = otherBody ? otherBody.transform : other.transform, gameObject = other.gameObject, contacts = new[] { contact } };
		}

		// The message goes to the collider's object and to its rigidbody's object, as in Unity.
		static void Deliver(Collider self, Rigidbody body, object value, string message)
		{
			if (!self) return;
			self.gameObject.SendMessage(message, value);
			if (body && body.gameObject != self.gameObject) body.gameObject.SendMessage(message, value);
		}
	}
}
