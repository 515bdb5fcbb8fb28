// Stand-in for Unity's Physics2D: one plain step a frame, called by the engine before Update.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Physics2D
	{
		// The game's setting: the scripts' speeds are pixels per frame turned into units per second.
		public static Vector2 gravity { get; set; } = new Vector2(0f, -1f);

		private const float Touch = 0.0001f;
		private static HashSet<Pair> collisions = new HashSet<Pair>();
		private static HashSet<Pair> triggers = new HashSet<Pair>();

		// Moves the bodies, stops them on static colliders, then sends the contact messages.
		public static bool Simulate(float step)
		{
			foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>())
			{
				if (rb.moving)
				{
					rb.Integrate(step, gravity);
				}
			}

			List<Collider2D> cols = new List<Collider2D>();
			foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
			{
				if (c.enabled && c.gameObject.activeInHierarchy)
				{
					cols.Add(c);
				}
			}

			HashSet<Pair> now_collisions = new HashSet<Pair>();
			List<Pair> stays = new List<Pair>();
			Rigidbody2D[] bodies = new Rigidbody2D[cols.Count];
			for (int i = 0; i < cols.Count; i++)
			{
				bodies[i] = cols[i].attachedRigidbody;
			}
			for (int i = 0; i < cols.Count; i++)
			{
				Collider2D a = cols[i];
				Rigidbody2D rb = bodies[i];
				if (a.isTrigger || rb == null || !rb.moving)
				{
					continue;
				}
				for (int j = 0; j < cols.Count; j++)
				{
					Collider2D b = cols[j];
					if (b.isTrigger || bodies[j] != null)
					{
						continue;
					}
					float nx, ny;
					float depth = Penetration(new Shape(a), new Shape(b), out nx, out ny);
					if (depth < -Touch)
					{
						continue;
					}
					if (depth > 0f)
					{
						Vector3 p = rb.transform.position;
						rb.transform.position = new Vector3(p.x + nx * depth, p.y + ny * depth, p.z);
					}
					Vector2 v = rb.velocity;
					float vn = v.x * nx + v.y * ny;
					if (vn < 0f)
					{
						rb.velocity = new Vector2(v.x - vn * nx, v.y - vn * ny);
					}
					Pair pr = new Pair(a, b);
					if (now_collisions.Add(pr))
					{
						stays.Add(pr);
					}
				}
			}

			HashSet<Pair> now_triggers = new HashSet<Pair>();
			List<Pair> enters = new List<Pair>();
			Shape[] shapes = new Shape[cols.Count];
			for (int i = 0; i < cols.Count; i++)
			{
				shapes[i] = new Shape(cols[i]);
			}
			for (int i = 0; i < cols.Count; i++)
			{
				Collider2D a = cols[i];
				Rigidbody2D ra = bodies[i];
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider2D b = cols[j];
					if (!a.isTrigger && !b.isTrigger)
					{
						continue;
					}
					Rigidbody2D rb = bodies[j];
					if ((ra == null && rb == null) || ra == rb || a.gameObject == b.gameObject)
					{
						continue;
					}
					float nx, ny;
					if (Penetration(shapes[i], shapes[j], out nx, out ny) <= 0f)
					{
						continue;
					}
					Pair pr = new Pair(a, b);
					now_triggers.Add(pr);
					if (!triggers.Contains(pr))
					{
						enters.Add(pr);
					}
				}
			}

			HashSet<Pair> pre_collisions = collisions;
			collisions = now_collisions;
			triggers = now_triggers;
			foreach (Pair pr in stays)
			{
				string msg = pre_collisions.Contains(pr) ? "OnCollisionStay2D" : "OnCollisionEnter2D";
				Send(pr.a, msg, new Collision2D(pr.b));
				Send(pr.b, msg, new Collision2D(pr.a));
			}
			foreach (Pair pr in enters)
			{
				Send(pr.a, "OnTriggerEnter2D", pr.b);
				Send(pr.b, "OnTriggerEnter2D", pr.a);
			}
			return true;
		}

		// To the collider's object, and to its body's object when that is another one.
		private static void Send(Collider2D c, string msg, object arg)
		{
			GameObject g = c.gameObject;
			Rigidbody2D rb = c.attachedRigidbody;
			g.SendMessage(msg, arg);
			if (rb != null && rb.gameObject != g)
			{
				rb.gameObject.SendMessage(msg, arg);
			}
		}

		// How deep a overlaps b (negative: the gap between them), and the unit normal that pushes a out of b.
		private static float Penetration(Shape a, Shape b, out float nx, out float ny)
		{
			bool ac = a.circle, bc = b.circle;
			float ax = a.x, ay = a.y, ahx = a.hx, ahy = a.hy, bx = b.x, by = b.y, bhx = b.hx, bhy = b.hy;
			if (ac && bc)
			{
				float dx = ax - bx, dy = ay - by;
				float d = (float)Math.Sqrt(dx * dx + dy * dy);
				if (d > 0f)
				{
					nx = dx / d;
					ny = dy / d;
				}
				else
				{
					nx = 0f;
					ny = 1f;
				}
				return ahx + bhx - d;
			}
			if (!ac && !bc)
			{
				float ox = ahx + bhx - Math.Abs(ax - bx);
				float oy = ahy + bhy - Math.Abs(ay - by);
				if (ox < oy)
				{
					nx = ax >= bx ? 1f : -1f;
					ny = 0f;
					return ox;
				}
				nx = 0f;
				ny = ay >= by ? 1f : -1f;
				return oy;
			}
			// A circle and a box; the normal points from the box towards the circle.
			float sign = ac ? 1f : -1f;
			float cx = ac ? ax : bx, cy = ac ? ay : by, r = ac ? ahx : bhx;
			float x = ac ? bx : ax, y = ac ? by : ay, hx = ac ? bhx : ahx, hy = ac ? bhy : ahy;
			float px = Math.Clamp(cx, x - hx, x + hx), py = Math.Clamp(cy, y - hy, y + hy);
			if (px == cx && py == cy)
			{
				// The centre is inside the box: out through the nearest side.
				float ox = hx - Math.Abs(cx - x), oy = hy - Math.Abs(cy - y);
				if (ox < oy)
				{
					nx = (cx >= x ? 1f : -1f) * sign;
					ny = 0f;
					return ox + r;
				}
				nx = 0f;
				ny = (cy >= y ? 1f : -1f) * sign;
				return oy + r;
			}
			float ex = cx - px, ey = cy - py;
			float e = (float)Math.Sqrt(ex * ex + ey * ey);
			nx = ex / e * sign;
			ny = ey / e * sign;
			return r - e;
		}

		// A collider's world shape at one moment.
		private struct Shape
		{
			public readonly bool circle;
			public readonly float x, y, hx, hy;

			public Shape(Collider2D c)
			{
				this.circle = c.GetShape(out this.x, out this.y, out this.hx, out this.hy);
			}
		}

		// Two colliders in either order.
		private struct Pair : IEquatable<Pair>
		{
			public readonly Collider2D a;
			public readonly Collider2D b;

			public Pair(Collider2D a, Collider2D b)
			{
				this.a = a;
				this.b = b;
			}

			public bool Equals(Pair o)
			{
				return (ReferenceEquals(this.a, o.a) && ReferenceEquals(this.b, o.b)) || (ReferenceEquals(this.a, o.b) && ReferenceEquals(this.b, o.a));
			}

			public override bool Equals(object o)
			{
				return o is Pair && this.Equals((Pair)o);
			}

			public override int GetHashCode()
			{
				return RuntimeHelpers.GetHashCode(this.a) ^ RuntimeHelpers.GetHashCode(this.b);
			}
		}
	}
}
