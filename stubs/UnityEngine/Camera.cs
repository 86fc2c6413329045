// Stand-in for Unity's Camera, Screen and Display: camera rays and projections (orthographic and
// perspective) from the camera's transform; the screen size is set by the host. Nothing is drawn.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		float? fixedAspect;

		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public int cullingMask { get; set; } = -1;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public RenderTexture targetTexture { get; set; }

		// the first enabled camera tagged "MainCamera"
		public static Camera main
		{
			get
			{
				foreach (Camera c in allCameras)
					if (c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				System.Collections.Generic.List<Camera> list = new System.Collections.Generic.List<Camera>();
				foreach (Object o in FindObjectsOfType(typeof(Camera)))
				{
					Camera c = o as Camera;
					if (c != null && c.enabled && c.gameObject.activeInHierarchy) list.Add(c);
				}
				return list.ToArray();
			}
		}

		// rect in pixels of the screen (or of the target texture)
		public Rect pixelRect
		{
			get
			{
				float w = targetTexture != null ? targetTexture.width : Screen.width, h = targetTexture != null ? targetTexture.height : Screen.height;
				Rect r = rect;
				float x0 = Mathf.Clamp01(r.xMin), y0 = Mathf.Clamp01(r.yMin), x1 = Mathf.Clamp01(r.xMax), y1 = Mathf.Clamp01(r.yMax);
				return new Rect(x0 * w, y0 * h, (x1 - x0) * w, (y1 - y0) * h);
			}
		}

		public float aspect
		{
			get
			{
				if (fixedAspect.HasValue) return fixedAspect.Value;
				Rect p = pixelRect;
				return p.height > 0f ? p.width / p.height : 1f;
			}
			set { fixedAspect = value; }
		}

		/// <summary>
		/// Draws nothing, unlike Unity, where Render renders the camera's view at once.
		/// </summary>
		public void Render() { }

		// half extents of the view at distance 1 (perspective) or at any distance (orthographic)
		Vector2 HalfExtent
		{
			get
			{
				float h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
				return new Vector2(h * aspect, h);
			}
		}

		// a point in the camera's own space (x right, y up, z forward)
		Vector3 CameraToWorld(Vector3 p) { return transform.position + transform.rotation * p; }
		Vector3 WorldToCamera(Vector3 p) { return Quaternion.Inverse(transform.rotation) * (p - transform.position); }

		public Ray ViewportPointToRay(Vector3 v)
		{
			Vector2 e = HalfExtent;
			float sx = (v.x * 2f - 1f) * e.x, sy = (v.y * 2f - 1f) * e.y;
			if (orthographic)
				return new Ray(CameraToWorld(new Vector3(sx, sy, nearClipPlane)), transform.rotation * Vector3.forward);
			Vector3 local = new Vector3(sx, sy, 1f);
			return new Ray(CameraToWorld(local * nearClipPlane), transform.rotation * local);
		}

		public Ray ScreenPointToRay(Vector3 p) { return ViewportPointToRay(ScreenToViewportPoint(p)); }

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 c = WorldToCamera(p);
			Vector2 e = HalfExtent;
			if (!orthographic && c.z != 0f) { c.x /= c.z; c.y /= c.z; }
			return new Vector3(c.x / e.x * 0.5f + 0.5f, c.y / e.y * 0.5f + 0.5f, c.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 p)
		{
			Rect r = pixelRect;
			return new Vector3(r.width > 0f ? (p.x - r.x) / r.width : 0f, r.height > 0f ? (p.y - r.y) / r.height : 0f, p.z);
		}

		public Vector3 ViewportToScreenPoint(Vector3 v)
		{
			Rect r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
	}

	public static class Screen
	{
		static int w = 1280, h = 720;

		public static int width { get { return w; } }
		public static int height { get { return h; } }

		/// <summary>
		/// The fullscreen argument is ignored and the new size is seen at once; Unity switches
		/// full-screen mode with it and applies the new resolution only when the current frame
		/// ends.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			w = width;
			h = height;
		}
	}

	public class Display
	{
		static readonly Display mainDisplay = new Display();

		public static Display main { get { return mainDisplay; } }

		/// <summary>
		/// Does nothing, unlike Unity, where it sets the display's rendering resolution.
		/// </summary>
		public void SetRenderingResolution(int w, int h) { }
	}
}
