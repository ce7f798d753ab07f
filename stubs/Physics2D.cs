// Stand-in for Unity's 2D physics (Rigidbody2D, BoxCollider2D): gravity, forces applied over one
// fixed step to bodies of mass 1, bodies that come to rest on top of solid boxes, and the messages sent when a collision
// or a trigger overlap begins.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
		internal Vector2 force;

		public void AddForce(Vector2 force)
		{
			this.force = this.force + force;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		// The body that moves this collider: on its own object or on a parent.
		internal Rigidbody2D body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody2D found = t.GetComponent<Rigidbody2D>();
					if (found != null)
					{
						return found;
					}
				}
				return null;
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;

		internal Vector3 center
		{
			get { return transform.position + new Vector3(offset.x, offset.y); }
		}

		internal float bottom
		{
			get { return center.y - size.y / 2; }
		}

		internal float top
		{
			get { return center.y + size.y / 2; }
		}

		internal bool Overlaps(BoxCollider2D other)
		{
			Vector3 d = center - other.center;
			return System.Math.Abs(d.x) < (size.x + other.size.x) / 2 && System.Math.Abs(d.y) < (size.y + other.size.y) / 2;
		}
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	static class Physics2D
	{
		const float gravity = -9.81f;
		static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();
		static HashSet<(BoxCollider2D, BoxCollider2D)> overlaps = new HashSet<(BoxCollider2D, BoxCollider2D)>();

		internal static void Reset()
		{
			contacts.Clear();
			overlaps.Clear();
		}

		internal static void Step(float dt)
		{
			List<BoxCollider2D> boxes = Engine.objects.SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(Engine.Live).ToList();
			Dictionary<BoxCollider2D, Rigidbody2D> bodies = boxes.ToDictionary(b => b, b => b.body);
			HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			// Kinematic bodies are skipped, so their velocity never moves them in this stub,
			// unlike Unity, which moves a kinematic body by its velocity.
			foreach (Rigidbody2D body in bodies.Values.Where(b => b != null && !b.isKinematic).Distinct().ToList())
			{
				body.velocity = body.velocity + body.force * dt + new Vector2(0, gravity * dt);
				body.force = new Vector2(0, 0);
				body.transform.position += new Vector3(body.velocity.x, body.velocity.y) * dt;
				foreach (BoxCollider2D own in boxes.Where(b => !b.isTrigger && bodies[b] == body))
				{
					foreach (BoxCollider2D other in boxes.Where(b => !b.isTrigger && bodies[b] != body))
					{
						// A falling body whose bottom is in the upper half of a solid box rests on its top.
						if (body.velocity.y <= 0 && own.Overlaps(other) && own.bottom >= other.center.y)
						{
							body.transform.position += new Vector3(0, other.top - own.bottom);
							body.velocity.y = 0;
							touching.Add((own, other));
						}
					}
				}
			}
			foreach ((BoxCollider2D a, BoxCollider2D b) in touching.Where(p => !contacts.Contains(p)).ToList())
			{
				a.gameObject.Send("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
				b.gameObject.Send("OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
			}
			// Pairs that stop touching get no OnCollisionExit2D in this stub, and none get
			// OnCollisionStay2D, unlike Unity, which sends both.
			contacts = touching;

			HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < boxes.Count; i++)
			{
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider2D a = boxes[i], b = boxes[j];
					if ((a.isTrigger || b.isTrigger) && (bodies[a] != null || bodies[b] != null) && bodies[a] != bodies[b] && a.Overlaps(b))
					{
						now.Add((a, b));
						if (!overlaps.Contains((a, b)))
						{
							a.gameObject.Send("OnTriggerEnter2D", b);
							b.gameObject.Send("OnTriggerEnter2D", a);
						}
					}
				}
			}
			// Likewise no OnTriggerExit2D or OnTriggerStay2D is sent here, though Unity sends
			// them.
			overlaps = now;
		}
	}
}
