// Stand-in for Unity's UnityEngine.Object: name, instance id, "destroyed equals null", Destroy at frame end,
// Instantiate (clones a GameObject tree with its components' serialized fields, re-pointing references that
// point inside the clone), FindObjectOfType(s).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		int id;
		string m_name = "";
		internal bool destroyed;

		public HideFlags hideFlags { get; set; }

		public string name { get { return GetName(); } set { SetName(value); } }
		internal virtual string GetName() { return m_name; }
		internal virtual void SetName(string value) { m_name = value ?? ""; }

		public int GetInstanceID()
		{
			if (id == 0)
				id = -(++nextId);
			return id;
		}

		public override int GetHashCode() { return GetInstanceID(); }
		public override bool Equals(object other)
		{
			if (other == null)
				return destroyed;
			return ReferenceEquals(this, other);
		}
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn)
				return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		// ---- Destroy ----
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
				return;
			Engine.QueueDestroy(obj, t);
		}
		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
		/// <summary>
		/// The allowDestroyingAssets argument is ignored here, while Unity refuses to destroy an
		/// asset unless it is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if (!IsNull(obj))
				Engine.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.gameObject;
			if (g != null)
				g.transform.root.gameObject.dontDestroy = true;
		}

		// ---- Find ----
		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Engine.SceneObjectsOfType(type))
				return o;
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>(Engine.SceneObjectsOfType(type));
			Array a = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
				a.SetValue(found[i], i);
			return (Object[])a;
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }

		// ---- Instantiate ----
		public static Object Instantiate(Object original)
		{
			if (IsNull(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject g = original as GameObject ?? (original as Component)?.gameObject;
			if (g == null)
			{
				// A non-scene object is copied through a constructor taking its own type, or else
				// member by member, so reference fields such as lists stay shared with the
				// original. Unity instead copies the serialized fields.
				ConstructorInfo ci = original.GetType().GetConstructor(new[] { original.GetType() });
				Object copy = ci != null ? (Object)ci.Invoke(new object[] { original }) : original.ShallowClone();
				copy.name = original.name + "(Clone)";
				if (copy is ScriptableObject)
					Engine.AwakeAsset(copy);
				return copy;
			}
			Transform t = g.transform;
			return CloneTree(original, t.position, t.rotation);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (IsNull(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			if (!(original is GameObject) && !(original is Component))
				return Instantiate(original);
			return CloneTree(original, position, rotation);
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		internal Object ShallowClone()
		{
			Object copy = (Object)MemberwiseClone();
			copy.id = 0;
			copy.destroyed = false;
			return copy;
		}

		static Object CloneTree(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> pairs = new List<Component>();
			GameObject copy;
			bool own = Engine.BeginBatch();
			try
			{
				copy = CloneObject(src, null, map, pairs);
				copy.name = src.name + "(Clone)";
				copy.transform.position = position;
				copy.transform.rotation = rotation;
				for (int i = 0; i < pairs.Count; i += 2)
					CopyFields(pairs[i], pairs[i + 1], map);
			}
			finally
			{
				if (own)
					Engine.EndBatch();
			}
			return map[original];
		}

		static GameObject CloneObject(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> pairs)
		{
			GameObject g = new GameObject(src.name, src.activeSelf);
			g.tag = src.tag;
			g.layer = src.layer;
			g.isStatic = src.isStatic;
			Transform st = src.transform, t = g.transform;
			t.SetParentRaw(parent);
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			map[src] = g;
			map[st] = t;
			foreach (Component c in src.components.ToArray())
			{
				if (c is Transform || c.destroyed)
					continue;
				Component c2 = g.AddComponentRaw(c.GetType(), false);
				map[c] = c2;
				pairs.Add(c);
				pairs.Add(c2);
			}
			for (int i = 0; i < st.childCount; i++)
				CloneObject(st.GetChild(i).gameObject, t, map, pairs);
			return g;
		}

		// Copies what Unity's serializer would carry over: for the game's classes the serialized fields, for
		// the stand-ins' own classes (assemblies UnityEngine and Plugins) every field. Arrays, lists and
		// [Serializable] objects are copied; references to objects inside the clone are re-pointed.
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour b)
				((Behaviour)dst).m_enabled = b.m_enabled;
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				string asm = t.Assembly.GetName().Name;
				bool standIn = asm == "UnityEngine" || asm == "Plugins";
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (standIn || Serialization.IsSerialized(f))
						f.SetValue(dst, CloneValue(f.GetValue(src), map, 0));
			}
		}

		static object CloneValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null)
				return null;
			if (v is Object o)
				return map.TryGetValue(o, out Object m) ? m : o;
			Type t = v.GetType();
			if (t.IsValueType || v is string)
				return v;
			if (v is Array a)
			{
				Array r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					r.SetValue(CloneValue(a.GetValue(i), map, depth + 1), i);
				return r;
			}
			if (v is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList r = (IList)Activator.CreateInstance(t);
				foreach (object e in list)
					r.Add(CloneValue(e, map, depth + 1));
				return r;
			}
			if (v is IDictionary dict && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
			{
				IDictionary r = (IDictionary)Activator.CreateInstance(t);
				foreach (DictionaryEntry e in dict)
					r[CloneValue(e.Key, map, depth + 1)] = CloneValue(e.Value, map, depth + 1);
				return r;
			}
			if (depth > 7 || !Serialization.IsSerializableClass(t))
				return v;
			object copy = Serialization.New(t);
			foreach (FieldInfo f in Serialization.SerializedFields(t))
				f.SetValue(copy, CloneValue(f.GetValue(v), map, depth + 1));
			return copy;
		}
	}

	// Which fields Unity's serializer keeps, and the defaults it gives a fresh object.
	internal static class Serialization
	{
		public static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
				return false;
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
				return false;
			return IsSerializableType(f.FieldType, 0);
		}

		static bool IsSerializableType(Type t, int depth)
		{
			// Every struct counts as serializable here, while Unity keeps only its own built-in
			// structs and those marked [Serializable].
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t))
				return !t.IsPointer;
			if (depth == 0 && t.IsArray)
				return IsSerializableType(t.GetElementType(), 1);
			if (depth == 0 && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return IsSerializableType(t.GetGenericArguments()[0], 1);
			return IsSerializableClass(t);
		}

		public static bool IsSerializableClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && !t.IsArray && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
				&& t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && t.Assembly != typeof(object).Assembly;
		}

		public static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(object) && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (IsSerialized(f))
						yield return f;
		}

		public static object New(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
		}

		// "" for strings, empty arrays and lists, new instances of [Serializable] classes.
		public static void FillDefaults(object o, int depth = 0)
		{
			if (depth > 7)
				return;
			foreach (FieldInfo f in SerializedFields(o.GetType()))
			{
				if (f.GetValue(o) != null)
					continue;
				Type t = f.FieldType;
				if (t == typeof(string))
					f.SetValue(o, "");
				else if (t.IsArray)
					f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
					f.SetValue(o, Activator.CreateInstance(t));
				else if (IsSerializableClass(t))
				{
					object v = New(t);
					FillDefaults(v, depth + 1);
					f.SetValue(o, v);
				}
			}
		}
	}
}
