// Stand-in for Unity's rendering types: Renderer, MeshRenderer, SpriteRenderer, Material, Shader, Texture,
// Texture2D, RenderTexture, Sprite, Mesh, MeshFilter, Graphics, GUI, Gizmos, Font, QualitySettings, Profiler.
// They keep the values they are given and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Shader keywords and globalMaximumLOD are stored here but change nothing, unlike Unity, where
	/// they choose shader variants and the highest shader LOD used.
	/// </summary>
	public enum FilterMode { Point, Bilinear }
	public enum RenderTextureFormat { Default = 7 }

	public class Renderer : Component
	{
		Material[] shared = new Material[0];
		int instancedFor;	// the instance id that made its own copies (a clone makes its own again)
		bool instanced { get { return instancedFor != 0 && instancedFor == GetInstanceID(); } set { instancedFor = value ? GetInstanceID() : 0; } }

		public bool enabled { get; set; } = true;

		public Material sharedMaterial
		{
			get { return shared.Length > 0 ? shared[0] : null; }
			set { if (shared.Length == 0) shared = new Material[1]; shared[0] = value; instanced = false; }
		}

		// as in Unity: the first use makes this renderer its own copies of the shared materials
		public Material material
		{
			get { Instance(); return shared[0]; }
			set { sharedMaterial = value; instanced = true; }
		}

		void Instance()
		{
			if (shared.Length == 0) shared = new Material[] { new Material((Shader)null) { name = "Default-Material" } };
			if (instanced) return;
			for (int i = 0; i < shared.Length; i++)
			{
				Material m = shared[i] != null ? new Material(shared[i]) : new Material((Shader)null);
				m.name = (shared[i] != null ? shared[i].name : "Default-Material") + " (Instance)";
				shared[i] = m;
			}
			instanced = true;
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();

		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;

		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
		public Material(Material source) { CopyPropertiesFromMaterial(source); shader = source.shader; renderQueue = source.renderQueue; name = source.name; }

		public void CopyPropertiesFromMaterial(Material m)
		{
			foreach (var p in m.colors) colors[p.Key] = p.Value;
			foreach (var p in m.floats) floats[p.Key] = p.Value;
			foreach (var p in m.textures) textures[p.Key] = p.Value;
			foreach (var p in m.vectors) vectors[p.Key] = p.Value;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

		public void SetColor(string n, Color c) { colors[n] = c; }
		public Color GetColor(string n) { Color c; return colors.TryGetValue(n, out c) ? c : (n == "_Color" ? Color.white : new Color(0f, 0f, 0f, 0f)); }
		public void SetFloat(string n, float f) { floats[n] = f; }
		public void SetTexture(string n, Texture t) { textures[n] = t; }
		public void SetVector(string n, Vector4 v) { vectors[n] = v; }
		public void SetTextureOffset(string n, Vector2 o) { Vector4 v = ST(n); vectors[n + "_ST"] = new Vector4(v.x, v.y, o.x, o.y); }
		public Vector2 GetTextureOffset(string n) { Vector4 v = ST(n); return new Vector2(v.z, v.w); }
		Vector4 ST(string n) { Vector4 v; return vectors.TryGetValue(n + "_ST", out v) ? v : new Vector4(1f, 1f, 0f, 0f); }
	}

	public class Shader : Object
	{
		static readonly HashSet<string> globalKeywords = new HashSet<string>();

		public static int globalMaximumLOD { get; set; } = int.MaxValue;

		public static void EnableKeyword(string k) { globalKeywords.Add(k); }
		public static void DisableKeyword(string k) { globalKeywords.Remove(k); }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; } = 4;
		public virtual int height { get; set; } = 4;
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
	}

	public class Texture2D : Texture
	{
	}

	public class RenderTexture : Texture
	{
		public bool useMipMap { get; set; }

		public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }
		/// <summary>
		/// Ignores depth and format, unlike Unity, which keeps them on the texture.
		/// </summary>
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
	}

	public class Mesh : Object
	{
		Vector3[] verts = new Vector3[0], norms = new Vector3[0];
		Vector2[] uv0 = new Vector2[0];
		Color[] cols = new Color[0];
		int[] tris = new int[0];

		static T[] Copy<T>(T[] a) { return a == null ? new T[0] : (T[])a.Clone(); }

		public Vector3[] vertices { get { return Copy(verts); } set { verts = Copy(value); } }
		public Vector3[] normals { get { return Copy(norms); } set { norms = Copy(value); } }
		public Vector2[] uv { get { return Copy(uv0); } set { uv0 = Copy(value); } }
		public Color32[] colors32 { get { return Array.ConvertAll(cols, c => (Color32)c); } set { cols = value == null ? new Color[0] : Array.ConvertAll(value, c => (Color)c); } }
		public int[] triangles { get { return Copy(tris); } set { tris = Copy(value); } }
		public int vertexCount { get { return verts.Length; } }

		public void Clear() { Clear(true); }

		public void Clear(bool keepVertexLayout)
		{
			verts = new Vector3[0]; norms = new Vector3[0];
			uv0 = new Vector2[0]; cols = new Color[0];
			tris = new int[0];
		}

		/// <summary>
		/// Has an empty body and keeps no bounds, unlike Unity, which computes the bounding box
		/// from the vertices.
		/// </summary>
		public void RecalculateBounds() { }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }

		public Mesh mesh
		{
			// Returns the shared mesh itself, creating one only when none is set, unlike Unity,
			// whose mesh getter first replaces the shared mesh with a copy owned by this filter.
			get { if (sharedMesh == null) sharedMesh = new Mesh(); return sharedMesh; }
			set { sharedMesh = value; }
		}
	}

	public class Font : Object
	{
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
	}

	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		public static void DrawTexture(Rect position, Texture image) { }
	}

	public static class Gizmos
	{
		public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
	}

	public static class QualitySettings
	{
		/// <summary>
		/// Always 3, unlike Unity, which gives the index of the current quality level.
		/// </summary>
		public static int GetQualityLevel() { return 3; }
	}

	public static class Profiler
	{
		// a plausible size in bytes for the kind of object
		public static int GetRuntimeMemorySize(Object o)
		{
			Texture t = o as Texture;
			if (t != null) return t.width * t.height * 4;
			AudioClip a = o as AudioClip;
			if (a != null) return a.samples * a.channels * 2;
			Mesh m = o as Mesh;
			if (m != null) return 256 + m.vertexCount * 48;
			return o == null ? 0 : 512;
		}
	}
}
