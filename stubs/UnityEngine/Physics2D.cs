// Stand-in for the engine's 2D physics (UnityEngine.Physics2D, Rigidbody2D, Collider2D and its kinds,
// Collision2D, RaycastHit2D): every collider is a circle at its object's world position; contacts
// send the enter/stay/exit messages, bodies take forces and gravity. No collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		/// <summary>The circle's radius before the object's scale.</summary>
		public float radius = 0.5f;
		public bool isTrigger;
		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody2D>() is Rigidbody2D rb) return rb;
				return null;
			}
		}
		internal Vector2 Centre => transform.position;
		internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
		internal bool Live => enabled && gameObject.Live && gameObject.activeInHierarchy;
	}

	public class CircleCollider2D : Collider2D { }
	/// <summary>
	/// A polygon collider is tested here as a circle of radius times scale, like every other
	/// collider, unlike Unity, which uses the polygon's outline.
	/// </summary>
	public class PolygonCollider2D : Collider2D { }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1;
		public float gravityScale = 1;
		/// <summary>
		/// Velocity changes at once here, by force × fixedDeltaTime / mass; in Unity the force is
		/// applied during the next physics step.
		/// </summary>
		public void AddForce(Vector2 force) => velocity = velocity + force * (Time.fixedDeltaTime / mass);
	}

	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Transform transform => collider?.transform;
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
		const int IgnoreRaycastLayer = 2;

		static List<Collider2D> Colliders() => GameObject.Findable.SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.Live).ToList();

		internal static void Step(float dt)
		{
			foreach (GameObject go in GameObject.Findable.ToList())
				if (go.GetComponent<Rigidbody2D>() is Rigidbody2D rb)
				{
					rb.velocity = rb.velocity + gravity * (rb.gravityScale * dt);
					go.transform.position = go.transform.position + (Vector3)(rb.velocity * dt);
				}
			List<Collider2D> all = Colliders();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider2D a = all[i], b = all[j];
					if (a.id > b.id) (a, b) = (b, a);
					if ((a.Centre - b.Centre).magnitude < a.WorldRadius + b.WorldRadius) now.Add((a, b));
				}
			foreach (var pair in now.OrderBy(p => p.Item1.id).ThenBy(p => p.Item2.id).ToList())
			{
				var (a, b) = pair;
				if (!a.Live || !b.Live) continue;
				bool trigger = a.isTrigger || b.isTrigger;
				if (contacts.Contains(pair))
				{
					if (trigger) { Engine.SendToAll(a.gameObject, "OnTriggerStay2D", b); Engine.SendToAll(b.gameObject, "OnTriggerStay2D", a); }
				}
				else if (trigger) { Engine.SendToAll(a.gameObject, "OnTriggerEnter2D", b); Engine.SendToAll(b.gameObject, "OnTriggerEnter2D", a); }
				else
				{
					// Solid contacts get only OnCollisionEnter2D in this stub; Unity also sends
					// OnCollisionStay2D while they touch and OnCollisionExit2D when they part.
					Engine.SendToAll(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b });
					Engine.SendToAll(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a });
				}
			}
			foreach (var (a, b) in contacts.Where(p => !now.Contains(p)).ToList())
				if (!a.destroyed && !b.destroyed && (a.isTrigger || b.isTrigger))
				{
					Engine.SendToAll(a.gameObject, "OnTriggerExit2D", b);
					Engine.SendToAll(b.gameObject, "OnTriggerExit2D", a);
				}
			contacts.Clear();
			contacts.UnionWith(now);
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
			=> Colliders().Where(c => c.gameObject.layer != IgnoreRaycastLayer && (c.Centre - point).magnitude < radius + c.WorldRadius).ToArray();

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
		{
			Vector2 d = direction.normalized;
			var best = new RaycastHit2D();
			float bestT = distance;
			foreach (Collider2D c in Colliders())
			{
				if (c.gameObject.layer == IgnoreRaycastLayer) continue;
				Vector2 m = origin - c.Centre;
				float r = c.WorldRadius, b = m.x * d.x + m.y * d.y, cc = m.x * m.x + m.y * m.y - r * r;
				float t;
				if (cc <= 0) t = 0;
				else
				{
					float disc = b * b - cc;
					if (b > 0 || disc < 0) continue;
					t = -b - (float)Math.Sqrt(disc);
				}
				if (t <= bestT && (best.collider is null || t < bestT)) { bestT = t; best = new RaycastHit2D { collider = c }; }
			}
			return best;
		}
	}
}
