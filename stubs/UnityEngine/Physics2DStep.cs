// Stand-in for Unity's 2D physics step, run after each FixedUpdate: no gravity, forces or drag of its own.
// A body that is not kinematic moves by its velocity, unless that takes one of its colliders into another
// collider it was not in before (triggers are passed through): then it stays where it was, touching it.
// A touching pair gets OnCollisionEnter2D, OnCollisionStay2D each step it still touches, then
// OnCollisionExit2D, on both objects; the contact normal points from the other collider to the one told,
// and relativeVelocity is the told body's velocity less the other's.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	internal static class Physics2DStep
	{
		static Dictionary<KeyValuePair<Collider2D, Collider2D>, Vector2> touching = new Dictionary<KeyValuePair<Collider2D, Collider2D>, Vector2>();

		internal static void Run(float dt)
		{
			Dictionary<KeyValuePair<Collider2D, Collider2D>, Vector2> now = new Dictionary<KeyValuePair<Collider2D, Collider2D>, Vector2>();
			foreach (Component c in Engine.components.ToArray())
			{
				Rigidbody2D body = c as Rigidbody2D;
				if (body == null || body.isKinematic || body.velocity == Vector2.zero || !body.gameObject.activeInHierarchy)
					continue;
				Collider2D[] own = body.GetComponents<Collider2D>().Where(x => x.enabled && !x.isTrigger).ToArray();
				Transform t = body.transform;
				Vector3 from = t.position;
				List<KeyValuePair<Collider2D, Collider2D>> before = Overlaps(own);
				t.position = from + (Vector3)(body.velocity * dt);
				List<KeyValuePair<Collider2D, Collider2D>> met = Overlaps(own).Where(p => !before.Contains(p)).ToList();
				if (met.Count == 0)
					continue;
				t.position = from;
				foreach (KeyValuePair<Collider2D, Collider2D> p in met)
					now[p] = body.velocity;
			}
			foreach (KeyValuePair<KeyValuePair<Collider2D, Collider2D>, Vector2> p in now)
				Tell(p.Key, p.Value, touching.ContainsKey(p.Key) ? "OnCollisionStay2D" : "OnCollisionEnter2D");
			foreach (KeyValuePair<KeyValuePair<Collider2D, Collider2D>, Vector2> p in touching)
				if (!now.ContainsKey(p.Key) && p.Key.Key != null && p.Key.Value != null)
					Tell(p.Key, p.Value, "OnCollisionExit2D");
			touching = now;
		}

		// The non-trigger colliders of other objects that each of these colliders overlaps.
		static List<KeyValuePair<Collider2D, Collider2D>> Overlaps(Collider2D[] own)
		{
			List<KeyValuePair<Collider2D, Collider2D>> found = new List<KeyValuePair<Collider2D, Collider2D>>();
			foreach (Collider2D mine in own)
			{
				Vector2 min, max;
				Bounds(mine, out min, out max);
				foreach (Collider2D other in Physics2D.OverlapAreaAll(min, max, ~0))
					if (other.gameObject != mine.gameObject && !other.isTrigger)
						found.Add(new KeyValuePair<Collider2D, Collider2D>(mine, other));
			}
			return found;
		}

		static void Bounds(Collider2D c, out Vector2 min, out Vector2 max)
		{
			float r = c.WorldRadius;
			if (r >= 0f)
			{
				min = c.WorldCenter - new Vector2(r, r);
				max = c.WorldCenter + new Vector2(r, r);
				return;
			}
			c.WorldPaths();
			min = c.worldMin;
			max = c.worldMax;
		}

		// Enter, stay or exit to the moving collider's object and to the other's.
		static void Tell(KeyValuePair<Collider2D, Collider2D> pair, Vector2 velocity, string message)
		{
			Collider2D mine = pair.Key, other = pair.Value;
			Vector2 centre, ignored;
			Bounds(mine, out centre, out ignored);
			centre = (centre + ignored) / 2f;
			Vector2 point = Closest(other, centre);
			Vector2 normal = (centre - point).normalized;
			Rigidbody2D otherBody = other.GetComponent<Rigidbody2D>();
			Vector2 relative = velocity - (otherBody != null ? otherBody.velocity : Vector2.zero);
			Engine.SendToObject(mine.gameObject, message, Contact(other, otherBody, point, normal, relative));
			Engine.SendToObject(other.gameObject, message, Contact(mine, mine.GetComponent<Rigidbody2D>(), point, -normal, -relative));
		}

		static Collision2D Contact(Collider2D collider, Rigidbody2D body, Vector2 point, Vector2 normal, Vector2 relative)
		{
			return new Collision2D { collider = collider, rigidbody = body, contacts = new[] { new ContactPoint2D { point = point, normal = normal } }, relativeVelocity = relative };
		}

		// The point of a collider's outline nearest to p.
		static Vector2 Closest(Collider2D c, Vector2 p)
		{
			float r = c.WorldRadius;
			if (r >= 0f)
				return c.WorldCenter + (p - c.WorldCenter).normalized * r;
			Vector2 best = p;
			float bestDistance = float.MaxValue;
			foreach (Vector2[] v in c.WorldPaths())
			{
				int n = c.Closed ? v.Length : v.Length - 1;
				for (int i = 0; i < n; i++)
				{
					Vector2 a = v[i], e = v[(i + 1) % v.Length] - a;
					Vector2 q = a + e * (e.sqrMagnitude > 0f ? Mathf.Clamp01(Vector2.Dot(p - a, e) / e.sqrMagnitude) : 0f);
					if ((q - p).sqrMagnitude < bestDistance)
					{
						bestDistance = (q - p).sqrMagnitude;
						best = q;
					}
				}
			}
			return best;
		}
	}
}
