// Stand-in for the Unity engine, written for these scripts: 2D bodies, colliders, contacts and raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// Moves by its velocity each step, without gravity
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;

		internal Vector2 center { get { return transform.position; } }

		internal abstract bool overlaps (Collider2D other);

		// How far along the ray it is first met, or infinity; a ray starting inside meets it at 0
		internal abstract float cross (Vector2 origin, Vector2 direction, float distance);
	}

	// An axis-aligned box of size times scale
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1, 1);

		internal Vector2 half { get { return new Vector2 (size.x * Math.Abs (transform.lossyScale.x), size.y * Math.Abs (transform.lossyScale.y)) * 0.5f; } }

		internal override bool overlaps (Collider2D other)
		{
			Vector2 d = other.center - center;
			if (other is BoxCollider2D box)
				return Math.Abs (d.x) < half.x + box.half.x && Math.Abs (d.y) < half.y + box.half.y;
			// The circle's centre against the nearest point of the box
			Vector2 near = new Vector2 (Math.Clamp (d.x, -half.x, half.x), Math.Clamp (d.y, -half.y, half.y));
			return (d - near).magnitude < ((CircleCollider2D)other).worldRadius;
		}

		internal override float cross (Vector2 origin, Vector2 direction, float distance)
		{
			float near = 0.0f, far = distance;
			float[] from = { origin.x - center.x, origin.y - center.y }, step = { direction.x, direction.y }, extent = { half.x, half.y };
			for (int axis = 0; axis < 2; axis++) {
				if (step [axis] == 0.0f) {
					if (Math.Abs (from [axis]) > extent [axis])
						return float.PositiveInfinity;
					continue;
				}
				float t1 = (-extent [axis] - from [axis]) / step [axis], t2 = (extent [axis] - from [axis]) / step [axis];
				near = Math.Max (near, Math.Min (t1, t2));
				far = Math.Min (far, Math.Max (t1, t2));
			}
			return near <= far ? near : float.PositiveInfinity;
		}
	}

	// A circle of radius times scale
	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		/// <summary>
		/// Only the x scale is used here; Unity scales a circle collider's radius by the larger of
		/// the absolute x and y scales.
		/// </summary>
		internal float worldRadius { get { return radius * Math.Abs (transform.lossyScale.x); } }

		internal override bool overlaps (Collider2D other)
		{
			if (other is BoxCollider2D)
				return other.overlaps (this);
			return (other.center - center).magnitude < worldRadius + ((CircleCollider2D)other).worldRadius;
		}

		internal override float cross (Vector2 origin, Vector2 direction, float distance)
		{
			Vector2 m = origin - center;
			float b = m.x * direction.x + m.y * direction.y, c = m.x * m.x + m.y * m.y - worldRadius * worldRadius;
			if (c <= 0.0f)
				return 0.0f;
			float disc = b * b - c;
			if (disc < 0.0f)
				return float.PositiveInfinity;
			float t = -b - (float)Math.Sqrt (disc);
			return t < 0.0f || t > distance ? float.PositiveInfinity : t;
		}
	}

	public class Collision2D
	{
		public GameObject gameObject { get; }

		internal Collision2D (GameObject other)
		{
			gameObject = other;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;

		public static implicit operator bool (RaycastHit2D hit)
		{
			return hit.collider != null;
		}
	}

	public static class Physics2D
	{
		internal static HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)> (), touching = new HashSet<(Collider2D, Collider2D)> ();

		public static void IgnoreCollision (Collider2D collider1, Collider2D collider2, bool ignore)
		{
			if (ignore) {
				ignored.Add ((collider1, collider2));
				ignored.Add ((collider2, collider1));
			} else {
				ignored.Remove ((collider1, collider2));
				ignored.Remove ((collider2, collider1));
			}
		}

		// The nearest collider on the segment whose layer is in the mask and whose z is not below minDepth
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance, int layerMask, float minDepth = float.NegativeInfinity)
		{
			direction = direction * (1.0f / direction.magnitude);
			RaycastHit2D hit = new RaycastHit2D ();
			float nearest = float.PositiveInfinity;
			foreach (Collider2D collider in colliders ()) {
				if ((layerMask & (1 << collider.gameObject.layer)) == 0 || collider.transform.position.z < minDepth)
					continue;
				float t = collider.cross (origin, direction, distance);
				if (t < nearest) {
					nearest = t;
					hit.collider = collider;
				}
			}
			return hit;
		}

		static List<Collider2D> colliders ()
		{
			return Engine.scene ().SelectMany (o => o.GetComponents<Collider2D> ()).Where (c => c.enabled).ToList ();
		}

		// Moves the bodies, stopped by solid colliders that have no body, then reports the pairs that began to overlap
		internal static void step ()
		{
			List<Collider2D> all = colliders ();
			bool[] moving = all.Select (c => c.GetComponent<Rigidbody2D> () != null).ToArray ();
			List<Collider2D> walls = all.Where ((c, i) => !c.isTrigger && !moving [i]).ToList ();
			foreach (Rigidbody2D body in Engine.scene ().Select (o => o.GetComponent<Rigidbody2D> ()).Where (b => b != null)) {
				Collider2D[] solid = body.gameObject.GetComponents<Collider2D> ().Where (c => c.enabled && !c.isTrigger).ToArray ();
				for (int axis = 0; axis < 2; axis++) {
					Vector3 before = body.transform.position;
					// Each axis moves on its own, and a move that ends inside a wall is undone
					// with that velocity component set to zero; Unity's solver instead pushes
					// bodies apart and does not work one axis at a time.
					body.transform.position = before + (Vector3)((axis == 0 ? new Vector2 (body.velocity.x, 0) : new Vector2 (0, body.velocity.y)) * Time.deltaTime);
					if (solid.Any (c => walls.Any (w => !ignored.Contains ((c, w)) && c.overlaps (w)))) {
						body.transform.position = before;
						body.velocity = axis == 0 ? new Vector2 (0, body.velocity.y) : new Vector2 (body.velocity.x, 0);
					}
				}
			}
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider2D a = all [i], b = all [j];
					if (a.gameObject == b.gameObject || !moving [i] && !moving [j] || ignored.Contains ((a, b)) || !a.overlaps (b))
						continue;
					now.Add ((a, b));
					now.Add ((b, a));
					if (touching.Contains ((a, b)))
						continue;
					if (a.isTrigger || b.isTrigger) {
						Engine.send (a.gameObject, "OnTriggerEnter2D", b);
						Engine.send (b.gameObject, "OnTriggerEnter2D", a);
					} else {
						Engine.send (a.gameObject, "OnCollisionEnter2D", new Collision2D (b.gameObject));
						Engine.send (b.gameObject, "OnCollisionEnter2D", new Collision2D (a.gameObject));
					}
				}
			// Pairs that stop overlapping just drop out of this set; this stub sends no
			// OnTriggerExit2D or OnCollisionExit2D, unlike Unity, which does.
			touching = now;
		}
	}
}
