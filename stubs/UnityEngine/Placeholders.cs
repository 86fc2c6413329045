// Stand-in helper (not Unity API) for what a scene file would have set: Placeholders.Fill(c) gives every null
// serialized field (public or [SerializeField]) of c a blank placeholder: a GameObject or Component field a new
// child object named after the field (with that component), an art field (Material, Texture, AudioClip,
// Sprite, Mesh, Font, RuntimeAnimatorController, ...) a blank asset named after the field. Arrays and lists
// stay as they are. Missing art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Placeholders
	{
		public static void Fill(Component c)
		{
			foreach (FieldInfo f in Serialization.SerializedFields(c.GetType()))
			{
				if (f.GetValue(c) as Object)
					continue;
				Type t = f.FieldType;
				if (IsArt(t))
					f.SetValue(c, Resources.Blank(t, f.Name));
				else if (t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract))
				{
					GameObject g = new GameObject(f.Name);
					g.transform.SetParent(c.transform, false);
					f.SetValue(c, t == typeof(GameObject) ? (object)g : g.GetComponent(t) ?? g.AddComponent(t));
				}
			}
		}

		// Fill for every component under root (active or not), not for the placeholders it creates.
		public static void FillTree(GameObject root)
		{
			foreach (Component c in root.GetComponentsInChildren<Component>(true))
				Fill(c);
		}

		// Assets other than scene objects and ScriptableObjects: the things a blank stands in for.
		internal static bool IsArt(Type t)
		{
			return typeof(Object).IsAssignableFrom(t) && t != typeof(Object) && t != typeof(GameObject)
				&& !typeof(Component).IsAssignableFrom(t) && !typeof(ScriptableObject).IsAssignableFrom(t);
		}

		internal static Object NewBlank(Type t, string name)
		{
			if (t.IsAbstract)
				foreach (Type s in typeof(Object).Assembly.GetTypes())
					if (!s.IsAbstract && t.IsAssignableFrom(s))
					{
						t = s;
						break;
					}
			Object o = null;
			List<ConstructorInfo> ctors = new List<ConstructorInfo>(t.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic));
			ctors.Sort((a, b) => a.GetParameters().Length - b.GetParameters().Length);
			foreach (ConstructorInfo ci in ctors)
			{
				ParameterInfo[] ps = ci.GetParameters();
				object[] args = Array.ConvertAll(ps, p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null);
				try { o = (Object)ci.Invoke(args); break; }
				catch (TargetInvocationException) { }
			}
			o = o ?? (Object)Serialization.New(t);
			o.name = name;
			return o;
		}
	}
}
