// Stand-in for Unity's Physics2D: one plain step a frame, called by the engine before Update.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics2D
	{
		// The game's setting: the scripts' speeds are pixels per frame turned into units per second.
		private static readonly Vector2 gravity = new Vector2(0f, -1f);

		private const float Touch = 0.0001f;
		// The pairs in contact at the last step: (body, static) solids and overlaps with a trigger.
		private static HashSet<(Collider2D, Collider2D)> collisions = new HashSet<(Collider2D, Collider2D)>();
		private static HashSet<(Collider2D, Collider2D)> triggers = new HashSet<(Collider2D, Collider2D)>();

		// Moves the bodies, stops them on static colliders, then sends the contact messages.
		internal static void Simulate(float step)
		{
			foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>())
			{
				if (rb.moving)
				{
					rb.Integrate(step, gravity);
				}
			}

			List<Collider2D> cols = new List<Collider2D>();
			List<Rigidbody2D> bodies = new List<Rigidbody2D>();
			foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
			{
				if (c.enabled)
				{
					cols.Add(c);
					bodies.Add(c.GetComponent<Rigidbody2D>());
				}
			}

			List<(Collider2D, Collider2D)> touching = new List<(Collider2D, Collider2D)>();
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
					touching.Add((a, b));
				}
			}

			List<(Collider2D, Collider2D)> overlapping = new List<(Collider2D, Collider2D)>();
			Shape[] shapes = new Shape[cols.Count];
			for (int i = 0; i < cols.Count; i++)
			{
				shapes[i] = new Shape(cols[i]);
			}
			for (int i = 0; i < cols.Count; i++)
			{
				for (int j = i + 1; j < cols.Count; j++)
				{
					// Two static colliders, or two on one body, never meet.
					if ((!cols[i].isTrigger && !cols[j].isTrigger) || bodies[i] == bodies[j])
					{
						continue;
					}
					float nx, ny;
					if (Penetration(shapes[i], shapes[j], out nx, out ny) > 0f)
					{
						overlapping.Add((cols[i], cols[j]));
					}
				}
			}

			HashSet<(Collider2D, Collider2D)> pre_collisions = collisions;
			HashSet<(Collider2D, Collider2D)> pre_triggers = triggers;
			collisions = new HashSet<(Collider2D, Collider2D)>(touching);
			triggers = new HashSet<(Collider2D, Collider2D)>(overlapping);
			foreach ((Collider2D a, Collider2D b) in touching)
			{
				string msg = pre_collisions.Contains((a, b)) ? "OnCollisionStay2D" : "OnCollisionEnter2D";
				a.gameObject.SendMessage(msg, new Collision2D(b.gameObject));
				b.gameObject.SendMessage(msg, new Collision2D(a.gameObject));
			}
			foreach ((Collider2D a, Collider2D b) in overlapping)
			{
				if (!pre_triggers.Contains((a, b)))
				{
					a.gameObject.SendMessage("OnTriggerEnter2D", b);
					b.gameObject.SendMessage("OnTriggerEnter2D", a);
				}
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
	}
}
