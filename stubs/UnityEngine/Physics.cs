// Unity engine stand-in: rigidbodies, colliders and physics queries. No solver: the fixed step moves
// a non-kinematic Rigidbody by its velocity, CharacterController.Move moves its transform, contacts
// are the host's to deliver (OnTriggerEnter / OnCollisionEnter sent as messages), and the queries
// test enabled colliders' world bounds as boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	[Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1f;
		public float drag;
		public bool useGravity = true;
		public bool isKinematic;
		public bool freezeRotation;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddForce(Vector3 force, ForceMode mode) {
			if (isKinematic) return;
			switch (mode) {
				case ForceMode.Force: velocity += force * (Time.fixedDeltaTime / mass); break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}
		internal void Step(float dt) {
			if (isKinematic) return;
			if (useGravity) velocity += Physics.gravity * dt;
			velocity *= Mathf.Clamp01(1f - drag * dt);
			transform.position += velocity * dt;
		}
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		public Material material;
		public Rigidbody attachedRigidbody { get { for (Transform t = transform; t != null; t = t.parent) if (t.rigidbody != null) return t.rigidbody; return null; } }
		/// <summary>The collider's world box.</summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Abs(transform.lossyScale)); } }
		internal static Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }
	}
	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(size, transform.lossyScale))); } }
	}
	public class SphereCollider : Collider {
		public Vector3 center;
		public float radius = 0.5f;
		public override Bounds bounds {
			get { Vector3 s = Abs(transform.lossyScale); float r = radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z)) * 2; return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r)); }
		}
	}
	public class CapsuleCollider : Collider {
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(new Vector3(radius * 2, height, radius * 2), transform.lossyScale))); } }
	}
	/// <summary>
	/// MeshCollider has no body here, so its bounds are the base box at the transform's position
	/// with its scale as size, where Unity's follow the mesh's extents.
	/// </summary>
	public class MeshCollider : Collider { }
	public class CharacterController : Collider {
		public float height = 2f;
		public float radius = 0.5f;
		public Vector3 center;
		/// <summary>Host state: whether the controller stands on ground.</summary>
		public bool isGrounded;
		/// <summary>Host state: the sides the last Move touched.</summary>
		public CollisionFlags collisionFlags;
		public Vector3 velocity;
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(new Vector3(radius * 2, height, radius * 2), transform.lossyScale))); } }
		/// <summary>
		/// Move only shifts the transform: unlike Unity's controller it sweeps against no collider,
		/// and the flags it returns and isGrounded are whatever the host last set, not found by the
		/// move.
		/// </summary>
		public CollisionFlags Move(Vector3 motion) {
			if (isGrounded && motion.y < 0) motion.y = 0; // the ground it stands on stops it
			transform.position += motion;
			velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
			return collisionFlags;
		}
	}

	/// <summary>A contact, as the host delivers it in OnCollisionEnter.</summary>
	public class Collision {
		public Collider collider;
		public Collision(Collider collider) { this.collider = collider; }
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}
	public struct RaycastHit {
		public Collider collider;
		public Vector3 point, normal;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		/// <summary>The pairs of colliders told to ignore each other.</summary>
		public static List<KeyValuePair<Collider, Collider>> IgnoredPairs = new List<KeyValuePair<Collider, Collider>>();
		internal static void Reset() { gravity = new Vector3(0, -9.81f, 0); IgnoredPairs.Clear(); }

		public static void IgnoreCollision(Collider a, Collider b) { IgnoreCollision(a, b, true); }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore) {
			IgnoredPairs.RemoveAll(p => (p.Key == a && p.Value == b) || (p.Key == b && p.Value == a));
			if (ignore) IgnoredPairs.Add(new KeyValuePair<Collider, Collider>(a, b));
		}

		static IEnumerable<Collider> Colliders() {
			return Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().Where(c => c.enabled);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction) { return Raycast(origin, direction, out RaycastHit hit, Mathf.Infinity); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { return Raycast(origin, direction, out RaycastHit hit, distance); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(origin, direction, out hitInfo, Mathf.Infinity); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) {
			var ray = new Ray(origin, direction);
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (Collider c in Colliders()) {
				Bounds b = c.bounds;
				if (b.Contains(origin)) continue;
				if (!b.IntersectRay(ray, out float d) || d < 0 || d > distance || d >= best) continue;
				best = d;
				// The normal is just the reversed ray direction, unlike Unity, which reports the
				// surface normal of the face hit; point and distance come from the collider's
				// world box.
				hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d), normal = -ray.direction };
			}
			return hitInfo.collider != null;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray.origin, ray.direction, out hitInfo, distance); }
		public static bool CheckSphere(Vector3 position, float radius) {
			return Colliders().Any(c => { Bounds b = c.bounds; Vector3 p = Vector3.Max(b.min, Vector3.Min(b.max, position)); return (p - position).sqrMagnitude <= radius * radius; });
		}
	}
}
