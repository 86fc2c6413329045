// Stand-in for Unity's 3D Physics raycast, RaycastHit, Collider and BoxCollider: a ray is tested by plain
// geometry against the enabled box colliders of active objects (no simulation).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public float distance { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		// distance along the ray, or a negative number when it misses
		internal virtual float Intersect(Ray ray) { return -1f; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		// slab test in the box's local space
		internal override float Intersect(Ray ray)
		{
			Transform t = transform;
			Quaternion inv = Quaternion.Inverse(t.rotation);
			Vector3 s = t.lossyScale;
			Vector3 o = inv * (ray.origin - t.position), d = inv * ray.direction;
			// Because tMin starts at 0, a ray that begins inside the box hits it at distance 0,
			// unlike Unity, whose raycasts miss colliders that contain their origin.
			float tMin = 0f, tMax = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float sc = Math.Abs(s[i]);
				if (sc < 1e-9f) return -1f;
				float lo = (center[i] - size[i] / 2f) * sc, hi = (center[i] + size[i] / 2f) * sc;
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < lo || o[i] > hi) return -1f;
					continue;
				}
				float a = (lo - o[i]) / d[i], b = (hi - o[i]) / d[i];
				if (a > b) { float x = a; a = b; b = x; }
				tMin = Math.Max(tMin, a);
				tMax = Math.Min(tMax, b);
				if (tMin > tMax) return -1f;
			}
			return tMin;
		}
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit[] all = RaycastAll(ray, distance, layerMask);
			hitInfo = all.Length > 0 ? all[0] : new RaycastHit();
			return all.Length > 0;
		}

		public static RaycastHit[] RaycastAll(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
			{
				Collider c = o as Collider;
				if (c == null || !c.enabled || !c.gameObject.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t = c.Intersect(ray);
				if (t < 0f || t > distance) continue;
				hits.Add(new RaycastHit { collider = c, distance = t });
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}
	}
}
