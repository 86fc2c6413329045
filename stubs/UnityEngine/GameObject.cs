// Stand-in for Unity's GameObject (components, active state, tag, layer, Find, SendMessage/BroadcastMessage)
// and the enums HideFlags, SendMessageOptions, PrimitiveType.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideAndDontSave = 61 }
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
	public enum PrimitiveType { Cube = 3 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool m_active = true;
		internal bool inScene;          // false for a prefab kept outside the scene
		internal bool dontDestroy;
		internal bool lastActive;       // activeInHierarchy as the behaviours were last told
		Transform m_transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool active)
		{
			this.name = name;
			m_active = active;
			inScene = !Engine.makingPrefab;
			m_transform = (Transform)AddComponentRaw(typeof(Transform), false);
			if (inScene)
				Engine.objects.Add(this);
			lastActive = inScene && activeInHierarchy;
		}

		/// <summary>
		/// Any string is accepted as a tag in this stub, unlike Unity, which throws for a tag not
		/// defined in the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any int is stored as the layer here, while Unity logs an error for a layer outside 0 to
		/// 31.
		/// </summary>
		public int layer { get; set; }
		public bool isStatic { get; set; }
		public Transform transform { get { return m_transform; } }

		public bool activeSelf { get { return m_active; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; t != null; t = t.parent)
					if (!t.gameObject.m_active)
						return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (m_active == value)
				return;
			m_active = value;
			Engine.ActiveChanged(this);
		}

		// ---- components ----
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		/// <summary>
		/// No DisallowMultipleComponent check is made here, while Unity refuses to add a second
		/// component of a type that carries that attribute.
		/// </summary>
		public Component AddComponent(Type type)
		{
			if (type == null || type.IsAbstract || !typeof(Component).IsAssignableFrom(type) || type == typeof(Transform))
			{
				Debug.LogError("AddComponent of " + type + " to '" + name + "' failed: not an addable component type");
				return null;
			}
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type need in new[] { r.m_Type0, r.m_Type1 })
					if (need != null && GetComponent(need) == null && !need.IsAbstract)
						AddComponent(need);
			return AddComponentRaw(type, true);
		}

		internal Component AddComponentRaw(Type type, bool fresh)
		{
			Component c;
			GameObject prev = Component.constructing;
			Component.constructing = this;
			try { c = (Component)Serialization.New(type); }
			finally { Component.constructing = prev; }
			c.m_gameObject = this;
			components.Add(c);
			if (fresh && type.Assembly != typeof(Object).Assembly)
				Serialization.FillDefaults(c);
			if (inScene)
				Engine.Added(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c))
					return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (!c.destroyed && c.GetType().Name == type)
					return c;
			return null;
		}
		public T[] GetComponents<T>() { return Typed<T>(Collect(typeof(T), false, false, false)); }

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			List<Component> l = Collect(type, true, false, includeInactive);
			return l.Count > 0 ? l[0] : null;
		}
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Typed<T>(Collect(typeof(T), true, false, includeInactive)); }

		public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }
		public T[] GetComponentsInParent<T>(bool includeInactive) { return Typed<T>(Collect(typeof(T), false, true, includeInactive)); }

		static T[] Typed<T>(List<Component> list)
		{
			T[] a = new T[list.Count];
			for (int i = 0; i < a.Length; i++)
				a[i] = (T)(object)list[i];
			return a;
		}

		// Prefabs count as active here (their root is active in the prefab); the scene does not see them anyway.
		internal List<Component> Collect(Type type, bool children, bool parents, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			if (children)
				CollectDown(m_transform, type, includeInactive, found);
			else if (parents)
			{
				for (Transform t = m_transform; t != null; t = t.parent)
					if (includeInactive || t.gameObject.activeInHierarchy)
						t.gameObject.CollectHere(type, found);
			}
			else
				CollectHere(type, found);
			return found;
		}
		void CollectHere(Type type, List<Component> found)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c))
					found.Add(c);
		}
		static void CollectDown(Transform t, Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy)
				return;
			t.gameObject.CollectHere(type, found);
			foreach (Transform child in t.children)
				CollectDown(child, type, includeInactive, found);
		}

		// Unity 4 shortcut properties.
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		// ---- messages ----
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy)
				return;
			if (!Engine.SendToObject(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			if (!activeInHierarchy)
				return;
			if (!Broadcast(m_transform, methodName, parameter) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
		static bool Broadcast(Transform t, string methodName, object parameter)
		{
			if (!t.gameObject.activeInHierarchy)
				return false;
			bool any = Engine.SendToObject(t.gameObject, methodName, parameter);
			foreach (Transform child in t.children.ToArray())
				any |= Broadcast(child, methodName, parameter);
			return any;
		}

		// ---- finding ----
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			bool rooted = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject g in Engine.objects.ToArray())
			{
				if (g.destroyed || g.name != parts[0] || !g.activeInHierarchy || (rooted && g.transform.parent != null))
					continue;
				Transform t = g.transform;
				for (int i = 1; i < parts.Length && t != null; i++)
					t = t.Find(parts[i]);
				if (t != null && t.gameObject.activeInHierarchy)
					return t.gameObject;
			}
			return null;
		}
		/// <summary>
		/// A tag with no match gives null here whether or not it is defined, unlike Unity, which
		/// throws for an undefined tag.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject g in Engine.objects)
				if (!g.destroyed && g.tag == tag && g.activeInHierarchy)
					return g;
			return null;
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject g = new GameObject(type.ToString());
			g.AddComponent<MeshFilter>();
			g.AddComponent<MeshRenderer>();
			if (type == PrimitiveType.Cube)
				g.AddComponent<BoxCollider>();
			return g;
		}
	}
}
