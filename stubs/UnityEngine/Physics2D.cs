// Stand-in for Unity's Physics2D queries and RaycastHit2D: plain geometry against the enabled 2D colliders
// of active objects in the scene (the bodies move in Physics2DStep). Rays starting inside a closed shape hit it at fraction 0.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Vector2 point { get; set; }
		public float distance { get; set; }
		public float fraction { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics2D
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		const float Far = 100000f;
		const float Skin = 0.01f;

		public static bool raycastsHitTriggers = true;

		// ---- rays ----

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, float minDepth = Mathf.NegativeInfinity, float maxDepth = Mathf.Infinity)
		{
			RaycastHit2D[] all = RaycastAll(origin, direction, distance, layerMask, minDepth, maxDepth);
			return all.Length > 0 ? all[0] : new RaycastHit2D();
		}

		public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, float minDepth = Mathf.NegativeInfinity, float maxDepth = Mathf.Infinity)
		{
			return Copy(RaycastAll(origin, direction, distance, layerMask, minDepth, maxDepth), results);
		}

		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, float minDepth = Mathf.NegativeInfinity, float maxDepth = Mathf.Infinity)
		{
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			Vector2 d = direction.normalized;
			if (d.sqrMagnitude == 0f) return hits.ToArray();
			float maxT = float.IsInfinity(distance) ? Far : Math.Max(0f, distance);
			foreach (Collider2D c in Colliders(layerMask, minDepth, maxDepth))
			{
				if (c.isTrigger && !raycastsHitTriggers) continue;
				float t;
				if (!RayShape(c, origin, d, maxT, out t)) continue;
				hits.Add(new RaycastHit2D { collider = c, point = origin + d * t, distance = t, fraction = maxT > 0f ? t / maxT : 0f });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		// A 3D ray against the 2D colliders: each collider is met where the ray crosses its z plane.
		public static RaycastHit2D GetRayIntersection(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit2D[] all = GetRayIntersectionAll(ray, distance, layerMask);
			return all.Length > 0 ? all[0] : new RaycastHit2D();
		}

		public static RaycastHit2D[] GetRayIntersectionAll(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			Vector3 d = ray.direction;
			if (Math.Abs(d.z) < 1e-6f) return hits.ToArray();
			float maxT = float.IsInfinity(distance) ? Far : distance;
			foreach (Collider2D c in Colliders(layerMask, Mathf.NegativeInfinity, Mathf.Infinity))
			{
				if (c.isTrigger && !raycastsHitTriggers) continue;
				float t = (c.transform.position.z - ray.origin.z) / d.z;
				if (t < 0f || t > maxT) continue;
				Vector3 p = ray.GetPoint(t);
				if (!Contains(c, p)) continue;
				hits.Add(new RaycastHit2D { collider = c, point = p, distance = t, fraction = maxT > 0f ? t / maxT : 0f });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		// ---- overlaps ----

		public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB, int layerMask = DefaultRaycastLayers, float minDepth = Mathf.NegativeInfinity, float maxDepth = Mathf.Infinity)
		{
			Vector2 min = Vector2.Min(pointA, pointB), max = Vector2.Max(pointA, pointB);
			return Colliders(layerMask, minDepth, maxDepth).Where(c => OverlapsBox(c, min, max)).ToArray();
		}

		public static int OverlapAreaNonAlloc(Vector2 pointA, Vector2 pointB, Collider2D[] results, int layerMask = DefaultRaycastLayers, float minDepth = Mathf.NegativeInfinity, float maxDepth = Mathf.Infinity)
		{
			return Copy(OverlapAreaAll(pointA, pointB, layerMask, minDepth, maxDepth), results);
		}

		// ---- geometry ----

		static int Copy<T>(T[] all, T[] results)
		{
			int n = Math.Min(all.Length, results.Length);
			Array.Copy(all, results, n);
			return n;
		}

		// the scene's 2D colliders, gathered again when the frame or the scene's component list changes
		static readonly List<Collider2D> scene = new List<Collider2D>();
		static int sceneFrame = -1, sceneCount = -1;
		static Component sceneLast;

		static List<Collider2D> Colliders(int layerMask, float minDepth, float maxDepth)
		{
			List<Component> all = Engine.components;
			Component last = all.Count > 0 ? all[all.Count - 1] : null;
			if (sceneFrame != Time.frameCount || sceneCount != all.Count || !ReferenceEquals(sceneLast, last))
			{
				scene.Clear();
				foreach (Component o in all)
					if (o is Collider2D) scene.Add((Collider2D)o);
				sceneFrame = Time.frameCount;
				sceneCount = all.Count;
				sceneLast = last;
			}
			List<Collider2D> list = new List<Collider2D>();
			foreach (Collider2D c in scene)
			{
				if (c == null || !c.enabled || !c.gameObject.activeInHierarchy) continue;
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float z = c.transform.position.z;
				if (z < minDepth || z > maxDepth) continue;
				list.Add(c);
			}
			return list;
		}

		static float Cross(Vector2 a, Vector2 b) { return a.x * b.y - a.y * b.x; }

		// ray o + d*t (d unit) against segment a-b
		static bool RaySegment(Vector2 o, Vector2 d, Vector2 a, Vector2 b, out float t)
		{
			t = 0f;
			Vector2 e = b - a;
			float den = Cross(d, e);
			if (Math.Abs(den) < 1e-9f) return false;
			Vector2 ao = a - o;
			t = Cross(ao, e) / den;
			float u = Cross(ao, d) / den;
			return t >= 0f && u >= -1e-6f && u <= 1f + 1e-6f;
		}

		// slab test of the ray against an axis-aligned box (slightly grown)
		static bool RayMeetsBox(Vector2 o, Vector2 d, float maxT, Vector2 min, Vector2 max)
		{
			float t0 = 0f, t1 = maxT;
			for (int i = 0; i < 2; i++)
			{
				float oi = i == 0 ? o.x : o.y, di = i == 0 ? d.x : d.y, lo = (i == 0 ? min.x : min.y) - Skin, hi = (i == 0 ? max.x : max.y) + Skin;
				if (Math.Abs(di) < 1e-9f) { if (oi < lo || oi > hi) return false; continue; }
				float a = (lo - oi) / di, b = (hi - oi) / di;
				t0 = Math.Max(t0, Math.Min(a, b));
				t1 = Math.Min(t1, Math.Max(a, b));
				if (t0 > t1) return false;
			}
			return true;
		}

		static bool SegmentsCross(Vector2 a, Vector2 b, Vector2 c, Vector2 d)
		{
			Vector2 r = b - a, s = d - c;
			float den = Cross(r, s);
			if (Math.Abs(den) < 1e-9f) return false;
			float t = Cross(c - a, s) / den, u = Cross(c - a, r) / den;
			return t >= 0f && t <= 1f && u >= 0f && u <= 1f;
		}

		static float SegmentDistance(Vector2 p, Vector2 a, Vector2 b)
		{
			Vector2 e = b - a;
			float l = e.sqrMagnitude;
			float t = l > 0f ? Mathf.Clamp01(Vector2.Dot(p - a, e) / l) : 0f;
			return (p - (a + e * t)).magnitude;
		}

		// even-odd rule over all paths
		static bool InsidePaths(Vector2[][] paths, Vector2 p)
		{
			bool inside = false;
			foreach (Vector2[] v in paths)
				for (int i = 0, j = v.Length - 1; i < v.Length; j = i++)
					if ((v[i].y > p.y) != (v[j].y > p.y) && p.x < (v[j].x - v[i].x) * (p.y - v[i].y) / (v[j].y - v[i].y) + v[i].x)
						inside = !inside;
			return inside;
		}

		static IEnumerable<KeyValuePair<Vector2, Vector2>> Segments(Collider2D c, Vector2[][] paths)
		{
			foreach (Vector2[] v in paths)
			{
				int n = c.Closed ? v.Length : v.Length - 1;
				if (v.Length < 2) continue;
				for (int i = 0; i < n; i++) yield return new KeyValuePair<Vector2, Vector2>(v[i], v[(i + 1) % v.Length]);
			}
		}

		internal static bool Contains(Collider2D c, Vector2 p)
		{
			float r = c.WorldRadius;
			if (r >= 0f) return (p - c.WorldCenter).sqrMagnitude <= r * r;
			Vector2[][] paths = c.WorldPaths();
			if (c.Closed) return InsidePaths(paths, p);
			return Segments(c, paths).Any(s => SegmentDistance(p, s.Key, s.Value) <= Skin);
		}

		static bool RayShape(Collider2D c, Vector2 o, Vector2 d, float maxT, out float t)
		{
			t = float.MaxValue;
			float r = c.WorldRadius;
			if (r >= 0f)
			{
				Vector2 m = o - c.WorldCenter;
				float cc = m.sqrMagnitude - r * r;
				if (cc <= 0f) { t = 0f; return true; }
				float b = Vector2.Dot(m, d), disc = b * b - cc;
				if (b > 0f || disc < 0f) return false;
				t = -b - (float)Math.Sqrt(disc);
				return t <= maxT;
			}
			Vector2[][] paths = c.WorldPaths();
			if (!RayMeetsBox(o, d, maxT, c.worldMin, c.worldMax)) return false;
			if (c.Closed && InsidePaths(paths, o)) { t = 0f; return true; }
			bool hit = false;
			foreach (KeyValuePair<Vector2, Vector2> s in Segments(c, paths))
			{
				float st;
				if (!RaySegment(o, d, s.Key, s.Value, out st) || st > maxT || st >= t) continue;
				t = st;
				hit = true;
			}
			return hit;
		}

		static bool OverlapsBox(Collider2D c, Vector2 min, Vector2 max)
		{
			float r = c.WorldRadius;
			if (r >= 0f)
			{
				Vector2 ctr = c.WorldCenter;
				Vector2 q = new Vector2(Mathf.Clamp(ctr.x, min.x, max.x), Mathf.Clamp(ctr.y, min.y, max.y));
				return (q - ctr).sqrMagnitude <= r * r;
			}
			Vector2[][] paths = c.WorldPaths();
			if (c.worldMin.x > max.x || c.worldMax.x < min.x || c.worldMin.y > max.y || c.worldMax.y < min.y) return false;
			Vector2[] box = { min, new Vector2(max.x, min.y), max, new Vector2(min.x, max.y) };
			foreach (Vector2[] v in paths)
				foreach (Vector2 p in v)
					if (p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y) return true;
			if (c.Closed && box.Any(p => InsidePaths(paths, p))) return true;
			foreach (KeyValuePair<Vector2, Vector2> s in Segments(c, paths))
				for (int i = 0; i < 4; i++)
					if (SegmentsCross(s.Key, s.Value, box[i], box[(i + 1) % 4])) return true;
			return false;
		}
	}
}
