// Stand-in for Unity's Resources and TextAsset. Assets are read from <AppContext.BaseDirectory>/Resources/:
//
//   Load(name, typeof(TextAsset))  reads <name>.txt; TextAsset.text is its content.
//   Load(name[, type])             reads <name>.json, a JSON object:
//     "$type": "TypeName"          the class (looked up by name in all loaded assemblies); needed when Load has no
//                                  type; otherwise the type asked for. A ScriptableObject is created and filled
//                                  (Awake/OnEnable sent); an asset type (Material, Texture2D, ...) gives a blank
//                                  placeholder; a GameObject/Component type gives a prefab (see below).
//     "field": value               the object's public and [SerializeField] fields (its bases' too), by name:
//       numbers, strings, booleans as they are; enums by name ("Red", "A, B");
//       Vector3/Color/other structs as [1,2,3] (fields in declared order);
//       an AnimationCurve as the array of its keys, each [time, value, inTangent, outTangent];
//       arrays and List<T> as JSON arrays; [Serializable] classes as JSON objects;
//       a ScriptableObject-typed field as a nested JSON object (a new instance, filled) or a string (Load of that name);
//       a Material/Texture/AudioClip/Sprite/Mesh/Font/... field as a string: a blank placeholder of that name;
//       a GameObject- or Component-typed field as a prefab (below).
//     Fields left out keep Unity's serializer defaults ("" strings, empty arrays/lists, new [Serializable] objects);
//     an art field (Material, Texture, AudioClip, Sprite, ...) left out gets a blank placeholder named after
//     the field, and a GameObject/Component field left out an empty prefab named after the field: missing art is
//     a blank placeholder. A field written null stays null.
//   A prefab: {"name": "Arrow", "components": ["SpriteRenderer", {"$type": "LightTarget", "someField": 3}, ...]}
//     A prefab is a GameObject kept outside the scene (not found by Find/FindObjectOfType, gets no messages);
//     component types are looked up by name in all loaded assemblies; Instantiate puts a copy into the scene.
//   Without a file, an asset type (Material, Texture, AudioClip, Sprite, ...) gives a blank placeholder named
//   after the last part of the path; other types give null. Loaded assets are cached per name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		string m_text;
		public TextAsset() : this("") { }
		public TextAsset(string text) { m_text = text ?? ""; }
		public string text { get { return m_text; } }
		public override string ToString() { return m_text; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static readonly Dictionary<string, Object> blanks = new Dictionary<string, Object>();

		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			string key = path + "|" + type.FullName;
			if (cache.TryGetValue(key, out Object found) && found)
				return found;
			try { found = LoadNew(path, type); }
			catch (JsonException e)
			{
				Debug.LogError("Resources.Load " + path + ": bad JSON: " + e.Message);
				return null;
			}
			if (found != null)
				cache[key] = found;
			return found;
		}

		static Object LoadNew(string path, Type type)
		{
			string name = Path.GetFileName(path);
			if (typeof(TextAsset).IsAssignableFrom(type))
			{
				string text = Path.Combine(Root, path + ".txt");
				return File.Exists(text) ? new TextAsset(File.ReadAllText(text)) { name = name } : null;
			}
			string file = Path.Combine(Root, path + ".json");
			if (!File.Exists(file))
			{
				if (Placeholders.IsArt(type))
					return Blank(type, name);
				if (type == typeof(Object))
					Debug.LogWarning("Resources.Load: no Resources/" + path + ".json (a Load without a type needs one with \"$type\")");
				return null;
			}
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
			{
				JsonElement root = doc.RootElement;
				Type t = type;
				if (root.ValueKind == JsonValueKind.Object && root.TryGetProperty("$type", out JsonElement tn))
				{
					t = Engine.FindType(tn.GetString());
					if (t == null || !type.IsAssignableFrom(t))
					{
						Debug.LogError("Resources.Load " + path + ": type " + tn.GetString() + " not found or not a " + type.Name);
						return null;
					}
				}
				if (t == typeof(Object))
				{
					Debug.LogWarning("Resources.Load " + path + ": the file gives no \"$type\"");
					return null;
				}
				Object o = (Object)FromJson(root, t, name, path);
				if (o != null && !(o is GameObject) && !(o is Component) && o.name == "")
					o.name = name;
				return o;
			}
		}

		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			HashSet<Object> all = new HashSet<Object>();
			foreach (GameObject g in Engine.objects)
				if (!g.destroyed)
				{
					all.Add(g);
					foreach (Component c in g.components)
						all.Add(c);
				}
			foreach (Object o in cache.Values)
			{
				all.Add(o);
				if (o is GameObject g)
					foreach (Component c in g.GetComponentsInChildren<Component>(true))
						all.Add(c);
			}
			foreach (Object o in blanks.Values)
				all.Add(o);
			List<Object> found = new List<Object>();
			foreach (Object o in all)
				if (o && type.IsInstanceOfType(o))
					found.Add(o);
			Array a = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
				a.SetValue(found[i], i);
			return (Object[])a;
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (KeyValuePair<string, Object> kv in new List<KeyValuePair<string, Object>>(cache))
				if (kv.Value == (object)assetToUnload)
					cache.Remove(kv.Key);
		}

		// A new run: the assets loaded so far are gone (a script still holding one sees it as destroyed, and loads it anew).
		internal static void Reset()
		{
			foreach (Object o in cache.Values)
				o.destroyed = true;
			cache.Clear();
			blanks.Clear();
		}

		internal static Object Blank(Type type, string name)
		{
			string key = type.FullName + "|" + name;
			if (!blanks.TryGetValue(key, out Object o) || !o)
				blanks[key] = o = Placeholders.NewBlank(type, name);
			return o;
		}

		// ---- JSON ----
		static object FromJson(JsonElement v, Type t, string fieldName, string context)
		{
			if (v.ValueKind == JsonValueKind.Null)
				return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t == typeof(string))
				return v.GetString();
			if (t == typeof(bool))
				return v.GetBoolean();
			if (t.IsEnum)
				return Enum.Parse(t, v.GetString(), true);
			if (t.IsPrimitive)
				return Convert.ChangeType(v.GetDouble(), t, CultureInfo.InvariantCulture);
			if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
			{
				Type e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(e));
				foreach (JsonElement x in v.EnumerateArray())
					list.Add(FromJson(x, e, fieldName, context));
				if (!t.IsArray)
					return list;
				Array a = Array.CreateInstance(e, list.Count);
				list.CopyTo(a, 0);
				return a;
			}
			if (t == typeof(AnimationCurve))
				return new AnimationCurve((Keyframe[])FromJson(v, typeof(Keyframe[]), fieldName, context));
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				GameObject g = Prefab(v, fieldName, context);
				return t == typeof(GameObject) ? g : g.GetComponent(t) ?? g.AddComponent(t);
			}
			if (typeof(ScriptableObject).IsAssignableFrom(t) && v.ValueKind == JsonValueKind.String)
				return Load(v.GetString(), t);
			if (typeof(Object).IsAssignableFrom(t) && !typeof(ScriptableObject).IsAssignableFrom(t))
			{
				if (v.ValueKind == JsonValueKind.String)
					return Blank(t, v.GetString());
				if (v.ValueKind == JsonValueKind.Object && v.TryGetProperty("name", out JsonElement an))
					return Blank(t, an.GetString());
				return Blank(t, fieldName);
			}
			if (v.ValueKind == JsonValueKind.Object && v.TryGetProperty("$type", out JsonElement tn))
				t = Engine.FindType(tn.GetString()) ?? t;
			if (t.IsValueType)
			{
				object s = Activator.CreateInstance(t);
				FieldInfo[] fs = t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				int i = 0;
				foreach (JsonElement x in v.EnumerateArray())
					if (i < fs.Length)
					{
						fs[i].SetValue(s, FromJson(x, fs[i].FieldType, fs[i].Name, context));
						i++;
					}
				return s;
			}
			object o = Serialization.New(t);
			Serialization.FillDefaults(o);
			Fill(o, v, context, true);
			if (o is ScriptableObject so)
				Engine.AwakeAsset(so);
			return o;
		}

		// Sets the serialized fields named in the JSON object; with placeholders, missing art (and missing
		// prefabs) get blank ones.
		static void Fill(object o, JsonElement v, string context, bool prefabs)
		{
			Dictionary<string, FieldInfo> fields = new Dictionary<string, FieldInfo>();
			foreach (FieldInfo f in Serialization.SerializedFields(o.GetType()))
				if (!fields.ContainsKey(f.Name))
					fields[f.Name] = f;
			HashSet<string> given = new HashSet<string>();
			if (v.ValueKind == JsonValueKind.Object)
				foreach (JsonProperty p in v.EnumerateObject())
				{
					if (p.Name.StartsWith("$"))
						continue;
					if (!fields.TryGetValue(p.Name, out FieldInfo f))
					{
						Debug.LogWarning("Resources " + context + ": " + o.GetType().Name + " has no field '" + p.Name + "'");
						continue;
					}
					given.Add(p.Name);
					try { f.SetValue(o, FromJson(p.Value, f.FieldType, f.Name, context)); }
					catch (Exception e) { Debug.LogError("Resources " + context + ": field '" + p.Name + "': " + e.Message); }
				}
			foreach (FieldInfo f in fields.Values)
			{
				if (f.GetValue(o) as Object)
					continue;
				if (Placeholders.IsArt(f.FieldType) && !given.Contains(f.Name))
					f.SetValue(o, Blank(f.FieldType, f.Name));
				else if (prefabs && !given.Contains(f.Name) && (f.FieldType == typeof(GameObject) || (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract)))
				{
					GameObject g = Prefab(default(JsonElement), f.Name, context);
					f.SetValue(o, f.FieldType == typeof(GameObject) ? (object)g : g.GetComponent(f.FieldType) ?? g.AddComponent(f.FieldType));
				}
			}
		}

		// A GameObject kept outside the scene, built from its JSON description (v undefined: empty, named so).
		static GameObject Prefab(JsonElement v, string name, string context)
		{
			bool prev = Engine.makingPrefab;
			Engine.makingPrefab = true;
			try
			{
				bool described = v.ValueKind == JsonValueKind.Object;
				if (described && v.TryGetProperty("name", out JsonElement n))
					name = n.GetString();
				GameObject g = new GameObject(name);
				if (!described)
					return g;
				if (v.TryGetProperty("components", out JsonElement cs))
					foreach (JsonElement c in cs.EnumerateArray())
					{
						bool withFields = c.ValueKind == JsonValueKind.Object;
						string tn = withFields ? c.GetProperty("$type").GetString() : c.GetString();
						Type t = Engine.FindType(tn);
						if (t == null || !typeof(Component).IsAssignableFrom(t))
						{
							Debug.LogError("Resources " + context + ": prefab " + name + ": no component type " + tn);
							continue;
						}
						Component comp = g.GetComponent(t) ?? g.AddComponent(t);
						Fill(comp, c, context, false);
					}
				return g;
			}
			finally
			{
				Engine.makingPrefab = prev;
			}
		}
	}
}
