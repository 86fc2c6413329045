// Stand-in for Unity's 2D physics step, run after each FixedUpdate (no gravity, forces or drag of its own): a
// body that is not kinematic turns by its angular velocity, which the motor of a hinge joint on it sets (a
// positive motor speed turns clockwise), and moves by its velocity, unless the move would take its colliders into
// a solid (non-trigger) collider they were not already in; then it stays where it was, pressing on it. The
// two objects get OnCollisionEnter2D, OnCollisionStay2D each step the body still presses, and
// OnCollisionExit2D once it no longer does. Each is told the other collider and body, the contact on the other
// collider nearest the body with the normal pointing from itself to the other, and its velocity less the
// other's.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	internal static class Physics2DStep
	{
		// the solid colliders each body pressed on at the last step
		static readonly Dictionary<Rigidbody2D, List<Collider2D>> touching = new Dictionary<Rigidbody2D, List<Collider2D>>();

		internal static void Run(float dt)
		{
			foreach (Rigidbody2D gone in touching.Keys.Where(b => b.destroyed).ToArray())
				touching.Remove(gone);
			Rigidbody2D[] bodies = Engine.components.OfType<Rigidbody2D>().ToArray();
			if (bodies.Length == 0)
				return;
			List<Collider2D> solids = Physics2D.OverlapAreaAll(new Vector2(-1e5f, -1e5f), new Vector2(1e5f, 1e5f), ~0).Where(c => !c.isTrigger).ToList();
			foreach (Rigidbody2D body in bodies)
			{
				if (body.destroyed || !body.gameObject.activeInHierarchy)
					continue;
				HingeJoint2D hinge = body.GetComponent<HingeJoint2D>();
				if (!body.isKinematic && hinge != null && hinge.enabled && hinge.useMotor)
					body.angularVelocity = -hinge.motor.motorSpeed;
				if (!body.isKinematic && body.angularVelocity != 0f)
					body.transform.rotation = Quaternion.Euler(0f, 0f, body.transform.eulerAngles.z + body.angularVelocity * dt);
				List<Collider2D> own = solids.FindAll(c => c.gameObject == body.gameObject);
				List<Collider2D> others = solids.FindAll(c => c.gameObject != body.gameObject);
				List<Collider2D> now = new List<Collider2D>();
				if (!body.isKinematic && body.velocity != Vector2.zero)
				{
					Transform t = body.transform;
					Vector3 from = t.position;
					List<Collider2D> inside = others.FindAll(o => own.Any(c => Overlaps(c, o)));
					t.position = from + (Vector3)(body.velocity * dt);
					now = others.FindAll(o => !inside.Contains(o) && own.Any(c => Overlaps(c, o)));
					if (now.Count > 0)
						t.position = from;
				}
				List<Collider2D> before;
				if (!touching.TryGetValue(body, out before))
					before = new List<Collider2D>();
				touching[body] = now;
				foreach (Collider2D o in now)
					Tell(body, own[0], o, before.Contains(o) ? "OnCollisionStay2D" : "OnCollisionEnter2D");
				foreach (Collider2D o in before)
					if (!now.Contains(o) && !o.destroyed)
						Tell(body, own.Count > 0 ? own[0] : null, o, "OnCollisionExit2D");
			}
		}

		// The message to the body's object and to the other's.
		static void Tell(Rigidbody2D body, Collider2D own, Collider2D other, string message)
		{
			Rigidbody2D otherBody = other.GetComponent<Rigidbody2D>();
			Vector2 otherVelocity = otherBody != null ? otherBody.velocity : Vector2.zero;
			ContactPoint2D[] contacts = new ContactPoint2D[0], reversed = new ContactPoint2D[0];
			if (message != "OnCollisionExit2D")
			{
				Vector2 centre = own.WorldCenter, point = Closest(other, centre), normal = (point - centre).normalized;
				if (normal == Vector2.zero)
					normal = body.velocity.normalized;
				contacts = new[] { new ContactPoint2D { point = point, normal = normal } };
				reversed = new[] { new ContactPoint2D { point = point, normal = -normal } };
			}
			Engine.SendToObject(body.gameObject, message, new Collision2D { collider = other, rigidbody = otherBody, contacts = contacts, relativeVelocity = body.velocity - otherVelocity });
			Engine.SendToObject(other.gameObject, message, new Collision2D { collider = own, rigidbody = body, contacts = reversed, relativeVelocity = otherVelocity - body.velocity });
		}

		static bool Overlaps(Collider2D a, Collider2D b)
		{
			float ra = a.WorldRadius, rb = b.WorldRadius;
			if (ra >= 0f && rb >= 0f)
				return (a.WorldCenter - b.WorldCenter).sqrMagnitude <= (ra + rb) * (ra + rb);
			if (ra >= 0f || rb >= 0f)
			{
				Collider2D circle = ra >= 0f ? a : b, shape = ra >= 0f ? b : a;
				return Physics2D.Contains(shape, circle.WorldCenter) || (Closest(shape, circle.WorldCenter) - circle.WorldCenter).magnitude <= circle.WorldRadius;
			}
			Vector2[][] pa = a.WorldPaths(), pb = b.WorldPaths();
			if (a.worldMin.x > b.worldMax.x || a.worldMax.x < b.worldMin.x || a.worldMin.y > b.worldMax.y || a.worldMax.y < b.worldMin.y)
				return false;
			foreach (KeyValuePair<Vector2, Vector2> s in Physics2D.Segments(a, pa))
				foreach (KeyValuePair<Vector2, Vector2> u in Physics2D.Segments(b, pb))
					if (Physics2D.SegmentsCross(s.Key, s.Value, u.Key, u.Value))
						return true;
			return (a.Closed && pb.Any(v => v.Any(p => Physics2D.InsidePaths(pa, p)))) || (b.Closed && pa.Any(v => v.Any(p => Physics2D.InsidePaths(pb, p))));
		}

		// The point of a collider's outline nearest p.
		static Vector2 Closest(Collider2D c, Vector2 p)
		{
			float r = c.WorldRadius;
			if (r >= 0f)
				return c.WorldCenter + (p - c.WorldCenter).normalized * r;
			Vector2 best = p;
			float bestDistance = float.MaxValue;
			foreach (KeyValuePair<Vector2, Vector2> s in Physics2D.Segments(c, c.WorldPaths()))
			{
				Vector2 e = s.Value - s.Key;
				Vector2 q = s.Key + e * (e.sqrMagnitude > 0f ? Mathf.Clamp01(Vector2.Dot(p - s.Key, e) / e.sqrMagnitude) : 0f);
				if ((q - p).sqrMagnitude < bestDistance)
				{
					bestDistance = (q - p).sqrMagnitude;
					best = q;
				}
			}
			return best;
		}
	}
}
