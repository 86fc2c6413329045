// Stand-in for Unity's rendering types: Renderer, MeshRenderer, SpriteRenderer, Material, Shader, Texture,
// Texture2D, RenderTexture, Sprite, Mesh, MeshFilter, Graphics, GUI, Gizmos, Font, QualitySettings, Profiler.
// They keep the values they are given and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }
	public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Default = 7 }

	public class Renderer : Component
	{
		Material[] shared = new Material[0];
		int instancedFor;	// the instance id that made its own copies (a clone makes its own again)
		bool instanced { get { return instancedFor != 0 && instancedFor == GetInstanceID(); } set { instancedFor = value ? GetInstanceID() : 0; } }

		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public int sortingLayerID { get; set; }
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		public Material sharedMaterial
		{
			get { return shared.Length > 0 ? shared[0] : null; }
			set { if (shared.Length == 0) shared = new Material[1]; shared[0] = value; instanced = false; }
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])shared.Clone(); }
			set { shared = value == null ? new Material[0] : (Material[])value.Clone(); instanced = false; }
		}

		// as in Unity: the first use makes this renderer its own copies of the shared materials
		public Material material
		{
			get { Instance(); return shared[0]; }
			set { sharedMaterial = value; instanced = true; }
		}

		public Material[] materials
		{
			get { Instance(); return (Material[])shared.Clone(); }
			set { sharedMaterials = value; instanced = true; }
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
		Dictionary<string, Color> colorsF = new Dictionary<string, Color>();
		Dictionary<string, float> floatsF = new Dictionary<string, float>();
		Dictionary<string, Texture> texturesF = new Dictionary<string, Texture>();
		Dictionary<string, Vector4> vectorsF = new Dictionary<string, Vector4>();
		HashSet<string> keywordsF = new HashSet<string>();
		int owner;

		// a copy made by Instantiate shares the collections at first; it takes its own on first use
		void Own()
		{
			if (owner == GetInstanceID()) return;
			owner = GetInstanceID();
			colorsF = new Dictionary<string, Color>(colorsF);
			floatsF = new Dictionary<string, float>(floatsF);
			texturesF = new Dictionary<string, Texture>(texturesF);
			vectorsF = new Dictionary<string, Vector4>(vectorsF);
			keywordsF = new HashSet<string>(keywordsF);
		}

		Dictionary<string, Color> colors { get { Own(); return colorsF; } }
		Dictionary<string, float> floats { get { Own(); return floatsF; } }
		Dictionary<string, Texture> textures { get { Own(); return texturesF; } }
		Dictionary<string, Vector4> vectors { get { Own(); return vectorsF; } }
		HashSet<string> keywords { get { Own(); return keywordsF; } }

		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;

		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
		public Material(string contents) { shader = new Shader(); }
		public Material(Material source) { CopyPropertiesFromMaterial(source); shader = source.shader; renderQueue = source.renderQueue; name = source.name; }

		public void CopyPropertiesFromMaterial(Material m)
		{
			foreach (var p in m.colors) colors[p.Key] = p.Value;
			foreach (var p in m.floats) floats[p.Key] = p.Value;
			foreach (var p in m.textures) textures[p.Key] = p.Value;
			foreach (var p in m.vectors) vectors[p.Key] = p.Value;
			keywords.UnionWith(m.keywords);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public string[] shaderKeywords { get { return new List<string>(keywords).ToArray(); } set { keywords.Clear(); keywords.UnionWith(value); } }

		public bool HasProperty(string n) { return colors.ContainsKey(n) || floats.ContainsKey(n) || textures.ContainsKey(n) || vectors.ContainsKey(n) || n == "_Color" || n == "_MainTex"; }
		public void SetColor(string n, Color c) { colors[n] = c; }
		public Color GetColor(string n) { Color c; return colors.TryGetValue(n, out c) ? c : (n == "_Color" ? Color.white : new Color(0f, 0f, 0f, 0f)); }
		public void SetFloat(string n, float f) { floats[n] = f; }
		public float GetFloat(string n) { float f; return floats.TryGetValue(n, out f) ? f : 0f; }
		public void SetInt(string n, int i) { floats[n] = i; }
		public int GetInt(string n) { return (int)GetFloat(n); }
		public void SetTexture(string n, Texture t) { textures[n] = t; }
		public Texture GetTexture(string n) { Texture t; return textures.TryGetValue(n, out t) ? t : null; }
		public void SetVector(string n, Vector4 v) { vectors[n] = v; }
		public Vector4 GetVector(string n) { Vector4 v; return vectors.TryGetValue(n, out v) ? v : Vector4.zero; }
		public void SetTextureOffset(string n, Vector2 o) { Vector4 v = ST(n); vectors[n + "_ST"] = new Vector4(v.x, v.y, o.x, o.y); }
		public Vector2 GetTextureOffset(string n) { Vector4 v = ST(n); return new Vector2(v.z, v.w); }
		Vector4 ST(string n) { Vector4 v; return vectors.TryGetValue(n + "_ST", out v) ? v : new Vector4(1f, 1f, 0f, 0f); }
		public void EnableKeyword(string k) { keywords.Add(k); }
		public void DisableKeyword(string k) { keywords.Remove(k); }
		public bool IsKeywordEnabled(string k) { return keywords.Contains(k); }
		public bool SetPass(int pass) { return true; }
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
		static readonly HashSet<string> globalKeywords = new HashSet<string>();

		public static int globalMaximumLOD { get; set; } = int.MaxValue;
		public int maximumLOD { get; set; } = int.MaxValue;
		public bool isSupported { get { return true; } }
		public int renderQueue { get { return 2000; } }

		// any name is found: a blank shader of that name
		public static Shader Find(string name)
		{
			Shader s;
			if (!found.TryGetValue(name ?? "", out s) || s == null) found[name ?? ""] = s = new Shader { name = name };
			return s;
		}

		public static void EnableKeyword(string k) { globalKeywords.Add(k); }
		public static void DisableKeyword(string k) { globalKeywords.Remove(k); }
		public static bool IsKeywordEnabled(string k) { return globalKeywords.Contains(k); }
		public static int PropertyToID(string n) { return n == null ? 0 : n.GetHashCode(); }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; } = 4;
		public virtual int height { get; set; } = 4;
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; }
		public Vector2 texelSize { get { return new Vector2(1f / width, 1f / height); } }
	}

	public class Texture2D : Texture
	{
		public TextureFormat format { get; private set; } = TextureFormat.ARGB32;

		public Texture2D() { }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; this.format = format; }

		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
	}

	public class RenderTexture : Texture
	{
		bool created;

		public int depth { get; set; }
		public RenderTextureFormat format { get; set; }
		public bool useMipMap { get; set; }
		public bool isPowerOfTwo { get; set; }
		public static RenderTexture active { get; set; }

		public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			this.width = width;
			this.height = height;
			this.depth = depth;
			this.format = format;
		}

		public bool Create() { created = true; return true; }
		public void Release() { created = false; }
		public bool IsCreated() { return created; }
		public void DiscardContents() { }

	}

	public class Sprite : Object
	{
		public Texture2D texture { get; set; }
		public Rect rect { get; set; } = new Rect(0f, 0f, 4f, 4f);
		public Rect textureRect { get { return rect; } }
		public Vector2 pivot { get; set; } = new Vector2(2f, 2f);
		public float pixelsPerUnit { get; set; } = 100f;
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f)); } }
	}

	public class Mesh : Object
	{
		Vector3[] verts = new Vector3[0], norms = new Vector3[0];
		Vector4[] tans = new Vector4[0];
		Vector2[] uv0 = new Vector2[0], uv1_ = new Vector2[0];
		Color[] cols = new Color[0];
		int[] tris = new int[0];

		public Bounds bounds { get; set; }

		static T[] Copy<T>(T[] a) { return a == null ? new T[0] : (T[])a.Clone(); }

		public Vector3[] vertices { get { return Copy(verts); } set { verts = Copy(value); } }
		public Vector3[] normals { get { return Copy(norms); } set { norms = Copy(value); } }
		public Vector4[] tangents { get { return Copy(tans); } set { tans = Copy(value); } }
		public Vector2[] uv { get { return Copy(uv0); } set { uv0 = Copy(value); } }
		public Vector2[] uv1 { get { return Copy(uv1_); } set { uv1_ = Copy(value); } }
		public Vector2[] uv2 { get { return uv1; } set { uv1 = value; } }
		public Color[] colors { get { return Copy(cols); } set { cols = Copy(value); } }
		public Color32[] colors32 { get { return Array.ConvertAll(cols, c => (Color32)c); } set { cols = value == null ? new Color[0] : Array.ConvertAll(value, c => (Color)c); } }
		public int[] triangles { get { return Copy(tris); } set { tris = Copy(value); } }
		public int vertexCount { get { return verts.Length; } }

		public void Clear() { Clear(true); }

		public void Clear(bool keepVertexLayout)
		{
			verts = new Vector3[0]; norms = new Vector3[0]; tans = new Vector4[0];
			uv0 = new Vector2[0]; uv1_ = new Vector2[0]; cols = new Color[0];
			tris = new int[0];
			bounds = new Bounds();
		}

		public void RecalculateBounds()
		{
			if (verts.Length == 0) { bounds = new Bounds(); return; }
			Bounds b = new Bounds(verts[0], Vector3.zero);
			foreach (Vector3 v in verts) b.Encapsulate(v);
			bounds = b;
		}

		// area-weighted face normals summed at the vertices
		public void RecalculateNormals()
		{
			Vector3[] n = new Vector3[verts.Length];
			int[] t = tris;
			for (int i = 0; i + 2 < t.Length; i += 3)
			{
				if (t[i] >= n.Length || t[i + 1] >= n.Length || t[i + 2] >= n.Length) continue;
				Vector3 f = Vector3.Cross(verts[t[i + 1]] - verts[t[i]], verts[t[i + 2]] - verts[t[i]]);
				n[t[i]] += f; n[t[i + 1]] += f; n[t[i + 2]] += f;
			}
			for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
			norms = n;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }

		public Mesh mesh
		{
			get { if (sharedMesh == null) sharedMesh = new Mesh(); return sharedMesh; }
			set { sharedMesh = value; }
		}
	}

	public class Font : Object
	{
		public Material material { get; set; }
		public bool dynamic { get { return true; } }
		public int fontSize { get; set; } = 16;
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, Material mat) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
		public static void DrawTexture(Rect screenRect, Texture texture) { }
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static int depth { get; set; }
		public static bool enabled { get; set; } = true;

		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		public static void DrawIcon(Vector3 center, string name) { }
		public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public static class QualitySettings
	{
		public static string[] names { get { return new string[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; } }
		static int level = 3;

		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = Mathf.Clamp(index, 0, names.Length - 1); }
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
