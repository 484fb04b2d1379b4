// Stand-in for the Unity 4 engine's plain physics: colliders as world-space boxes, raycasts,
// CharacterController.Move with ground contact, Rigidbody with velocity and forces (Engine's loop makes rigid
// bodies fall and sends collision messages; no rotation, bounce or friction).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		/// <summary>Distance along the ray to this collider, or -1.</summary>
		internal float Hit(Ray r)
		{
			Bounds b = bounds;
			Vector3 mn = b.min, mx = b.max;
			float tmin = 0, tmax = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float o = r.origin[i], d = r.direction[i];
				if (Math.Abs(d) < 1e-9f) { if (o < mn[i] || o > mx[i]) return -1; continue; }
				float t1 = (mn[i] - o) / d, t2 = (mx[i] - o) / d;
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return -1;
			}
			return tmin;
		}
	}
	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(size, transform.lossyScale))); } }
		internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
	}

	[Flags] public enum CollisionFlags { None = 0, Below = 4 }
	/// <summary>Moves by the motion asked; stands on the nearest non-trigger collider below it.</summary>
	public class CharacterController : Collider
	{
		public float height = 2f, radius = 0.5f;
		public Vector3 center;
		public bool isGrounded { get; private set; }
		public Vector3 velocity { get; private set; }
		public CollisionFlags collisionFlags { get; private set; }
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), new Vector3(radius * 2, height, radius * 2)); } }
		/// <summary>
		/// Only a downward ray is cast, so the controller passes through walls and ceilings, unlike
		/// Unity, whose Move stops at colliders on every side.
		/// </summary>
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 before = transform.position;
			transform.position += motion;
			collisionFlags = CollisionFlags.None;
			isGrounded = false;
			Vector3 foot = transform.TransformPoint(center) - new Vector3(0, height / 2, 0);
			RaycastHit hit;
			// A fall is cast from where it began, so that a fast fall still lands on the ground.
			float fall = Math.Max(0f, -motion.y);
			Ray down = new Ray(foot + Vector3.up * (height / 2 + fall), Vector3.down);
			if (Physics.RaycastIgnoring(down, out hit, height / 2 + fall + 0.01f, this) )
			{
				transform.position += new Vector3(0, hit.point.y - foot.y, 0);
				isGrounded = true;
				collisionFlags = CollisionFlags.Below;
			}
			velocity = Time.deltaTime > 0 ? (transform.position - before) / Time.deltaTime : Vector3.zero;
			return collisionFlags;
		}
		/// <summary>
		/// Keeps speed's y and drops a fixed 9.81 times deltaTime per call, unlike Unity's
		/// SimpleMove, which ignores speed.y.
		/// </summary>
		public bool SimpleMove(Vector3 speed) { Move(speed * Time.deltaTime + Vector3.down * 9.81f * Time.deltaTime); return isGrounded; }
	}

	public enum RigidbodyConstraints { FreezeRotationY = 32 }
	public enum CollisionDetectionMode { Discrete, ContinuousDynamic }
	public enum ForceMode { Force, Impulse = 1, VelocityChange = 2 }
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f, drag;
		public bool useGravity = true, isKinematic;
		public RigidbodyConstraints constraints;
		public CollisionDetectionMode collisionDetectionMode;
		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
		public void AddForce(Vector3 f, ForceMode m) { velocity += m == ForceMode.Impulse || m == ForceMode.VelocityChange ? f / (m == ForceMode.Impulse ? mass : 1) : f * Time.fixedDeltaTime / mass; }
		public void AddExplosionForce(float force, Vector3 pos, float radius) { AddExplosionForce(force, pos, radius, 0f); }
		/// <summary>
		/// The up argument is ignored and the push keeps full strength out to the radius, unlike
		/// Unity, which weakens it with distance.
		/// </summary>
		public void AddExplosionForce(float force, Vector3 pos, float radius, float up) { Vector3 d = transform.position - pos; if (d.magnitude <= radius) velocity += d.normalized * force / mass; }
		public void MovePosition(Vector3 p) { transform.position = p; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Vector3 point, normal;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}
	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static IEnumerable<Collider> Colliders(int mask)
		{
			return Engine.components.OfType<Collider>().Where(c => !c.destroyed && c.enabled && !c.gameObject.asset && c.gameObject.activeInHierarchy && (mask & (1 << c.gameObject.layer)) != 0);
		}
		internal static bool RaycastIgnoring(Ray r, out RaycastHit hit, float dist, Collider ignore)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (Collider c in Colliders(DefaultRaycastLayers))
			{
				if (c.isTrigger || c is CharacterController || c.transform.IsChildOf(ignore.transform) || c.bounds.Contains(r.origin)) continue;
				float d = c.Hit(r);
				if (d >= 0 && d <= dist && d < hit.distance) hit = new RaycastHit { collider = c, distance = d, point = r.GetPoint(d), normal = -r.direction };
			}
			return hit.collider != null;
		}
		public static bool Raycast(Ray r, out RaycastHit hit, float dist = float.PositiveInfinity, int mask = DefaultRaycastLayers)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (Collider c in Colliders(mask))
			{
				float d = c.Hit(r);
				// Tests axis-aligned bounds, ignoring rotation, and sets the normal back along the
				// ray, unlike Unity, which returns the surface normal of the shape hit.
				if (d >= 0 && d <= dist && d < hit.distance && !c.bounds.Contains(r.origin)) hit = new RaycastHit { collider = c, distance = d, point = r.GetPoint(d), normal = -r.direction };
			}
			if (hit.collider == null) hit.distance = 0;
			return hit.collider != null;
		}
		public static bool Raycast(Vector3 o, Vector3 d, out RaycastHit hit, float dist = float.PositiveInfinity, int mask = DefaultRaycastLayers) { return Raycast(new Ray(o, d), out hit, dist, mask); }
		public static bool Linecast(Vector3 a, Vector3 b, out RaycastHit hit, int mask = DefaultRaycastLayers) { return Raycast(new Ray(a, b - a), out hit, (b - a).magnitude, mask); }
		/// <summary>
		/// Empty body here, unlike Unity, where the two colliders stop colliding.
		/// </summary>
		public static void IgnoreCollision(Collider a, Collider b) { }
	}
}
