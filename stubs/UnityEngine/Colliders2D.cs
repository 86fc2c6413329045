// Stand-in for Unity's 2D colliders (Collider2D, BoxCollider2D, CircleCollider2D, PolygonCollider2D,
// EdgeCollider2D) and the collision records Collision2D and ContactPoint2D. The shapes are kept in
// local space and handed to Physics2D in world space through the transform (position, rotation, lossyScale).
using System;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
		Vector2 off;
		public Vector2 offset { get { return off; } set { off = value; Changed(); } }

		// the last world shape, kept while the transform and the shape stay the same
		int version, cachedVersion = -1;
		Vector3 cachedPos, cachedScale;
		Quaternion cachedRot;
		Vector2[][] cached;
		protected void Changed() { version++; }
		internal Vector2 worldMin, worldMax;	// bounding box of the last WorldPaths()

		// the shape in world space: a circle (radius >= 0), or a closed polygon / open chain of points
		internal virtual float WorldRadius { get { return -1f; } }
		internal virtual bool Closed { get { return true; } }
		internal virtual Vector2[][] LocalPaths() { return new Vector2[0][]; }

		static Vector2 ToWorld(Vector3 pos, Quaternion rot, Vector3 s, Vector2 local)
		{
			Vector3 w = pos + rot * new Vector3(local.x * s.x, local.y * s.y, 0f);
			return new Vector2(w.x, w.y);
		}

		internal Vector2 ToWorld(Vector2 local) { Transform t = transform; return ToWorld(t.position, t.rotation, t.lossyScale, local); }

		static bool Same(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }

		internal Vector2[][] WorldPaths()
		{
			Transform t = transform;
			Vector3 pos = t.position, s = t.lossyScale;
			Quaternion rot = t.rotation;
			if (cached != null && cachedVersion == version && Same(pos, cachedPos) && Same(s, cachedScale)
				&& rot.x == cachedRot.x && rot.y == cachedRot.y && rot.z == cachedRot.z && rot.w == cachedRot.w)
				return cached;
			Vector2[][] paths = LocalPaths();
			Vector2[][] w = new Vector2[paths.Length][];
			for (int k = 0; k < paths.Length; k++)
			{
				w[k] = new Vector2[paths[k].Length];
				for (int i = 0; i < w[k].Length; i++) w[k][i] = ToWorld(pos, rot, s, paths[k][i] + off);
			}
			worldMin = worldMax = w.Length > 0 && w[0].Length > 0 ? w[0][0] : new Vector2(pos.x, pos.y);
			foreach (Vector2[] v in w)
				foreach (Vector2 p in v) { worldMin = Vector2.Min(worldMin, p); worldMax = Vector2.Max(worldMax, p); }
			cachedVersion = version;
			cachedPos = pos;
			cachedScale = s;
			cachedRot = rot;
			return cached = w;
		}

		internal Vector2 WorldCenter { get { return ToWorld(offset); } }

		public bool OverlapPoint(Vector2 point) { return Physics2D.Contains(this, point); }
	}

	public class BoxCollider2D : Collider2D
	{
		Vector2 sz = new Vector2(1f, 1f);
		public Vector2 size { get { return sz; } set { sz = value; Changed(); } }
		public Vector2 center { get { return offset; } set { offset = value; } }

		internal override Vector2[][] LocalPaths()
		{
			float x = size.x / 2f, y = size.y / 2f;
			return new Vector2[][] { new Vector2[] { new Vector2(-x, -y), new Vector2(x, -y), new Vector2(x, y), new Vector2(-x, y) } };
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;

		internal override float WorldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
			}
		}
	}

	public class PolygonCollider2D : Collider2D
	{
		Vector2[][] paths = { new Vector2[0] };

		public Vector2[] points
		{
			get { return (Vector2[])paths[0].Clone(); }
			set { paths[0] = value == null ? new Vector2[0] : (Vector2[])value.Clone(); Changed(); }
		}

		internal override Vector2[][] LocalPaths() { return paths; }
	}

	public class EdgeCollider2D : Collider2D
	{
		Vector2[] pts = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };

		public Vector2[] points
		{
			get { return (Vector2[])pts.Clone(); }
			set { pts = value == null || value.Length < 2 ? new Vector2[] { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) } : (Vector2[])value.Clone(); Changed(); }
		}

		internal override bool Closed { get { return false; } }
		internal override Vector2[][] LocalPaths() { return new Vector2[][] { pts }; }
	}

	public struct ContactPoint2D
	{
		/// <summary>
		/// Only the point and the normal are kept; Unity's ContactPoint2D also names the two
		/// colliders in contact.
		/// </summary>
		public Vector2 point { get; internal set; }
		public Vector2 normal { get; internal set; }
	}

	// Made by the physics step (Physics2DStep) for the collision messages.
	public class Collision2D
	{
		/// <summary>
		/// Only these four values are given; Unity's Collision2D also gives the other object's
		/// gameObject and transform.
		/// </summary>
		public Collider2D collider { get; internal set; }
		public Rigidbody2D rigidbody { get; internal set; }
		public ContactPoint2D[] contacts { get; internal set; } = new ContactPoint2D[0];
		public Vector2 relativeVelocity { get; internal set; }
	}
}
