// Stand-in for Unity's ScriptableObject (CreateInstance; Awake and OnEnable are sent on creation).
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject o = (ScriptableObject)Serialization.New(type);
			Serialization.FillDefaults(o);
			Engine.AwakeAsset(o);
			return o;
		}
	}
}
