// Stand-in for Unity's player loop, scene loading and message dispatch. EngineLoop is the host-facing API
// (not Unity API): the host registers scene builders and steps frames. Engine holds the scene and runs the
// messages (found by reflection, public or not, also inherited) in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		// index = registration order (Application.loadedLevel)
		public static void RegisterScene(string name, Action build)
		{
			int i = Engine.scenes.FindIndex(s => s.Key == name);
			if (i >= 0)
				Engine.scenes[i] = new KeyValuePair<string, Action>(name, build);
			else
				Engine.scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		// One frame: time, Start, FixedUpdate, Update, coroutines, LateUpdate, end-of-frame coroutines,
		// Destroy, pending level loads.
		public static void Step(float deltaTime = 1f / 30f) { Engine.Step(deltaTime); }

		// OnApplicationQuit to every behaviour (once), PlayerPrefs saved.
		public static void Quit()
		{
			if (Engine.quitDone)
				return;
			Engine.quitDone = true;
			Engine.SendAll("OnApplicationQuit", false, null);
			PlayerPrefs.Save();
		}

		// OnApplicationPause(paused) to every behaviour, as when the player leaves or returns to the app.
		public static void Pause(bool paused) { Engine.SendAll("OnApplicationPause", false, paused); }

		// For tests: destroys every object, forgets scenes, time/frame back to 0, Input cleared, pending loads
		// dropped, loaded assets forgotten, PlayerPrefs reloaded from the data folder.
		public static void Reset() { Engine.Reset(); }
	}

	internal static class Engine
	{
		internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static readonly List<GameObject> objects = new List<GameObject>();     // scene objects, creation order
		internal static readonly List<Component> components = new List<Component>();   // scene components, creation order
		internal static readonly List<KeyValuePair<string, bool>> pendingLoads = new List<KeyValuePair<string, bool>>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static List<Component> batch;
		internal static bool inFrame, loading, makingPrefab, quitDone;
		static float fixedAccumulator;

		// ---- frame ----
		internal static void Step(float dt)
		{
			if (inFrame)
				throw new InvalidOperationException("EngineLoop.Step called inside a frame");
			inFrame = true;
			try
			{
				Time.Advance(dt);
				Input.BeginFrame();
				RunStarts();
				fixedAccumulator += Time.m_deltaTime;
				while (Time.fixedDeltaTime > 0f && fixedAccumulator >= Time.fixedDeltaTime)
				{
					fixedAccumulator -= Time.fixedDeltaTime;
					Time.m_fixedTime += Time.fixedDeltaTime;
					Time.inFixed = true;
					try
					{
						SendAll("FixedUpdate", true, null);
						Physics2DStep.Run(Time.fixedDeltaTime);
					}
					finally { Time.inFixed = false; }
				}
				SendAll("Update", true, null);
				RunCoroutines(false);
				SendAll("LateUpdate", true, null);
				RunCoroutines(true);
				ProcessDestroys();
				KeyValuePair<string, bool>[] loads = pendingLoads.ToArray();
				pendingLoads.Clear();
				foreach (KeyValuePair<string, bool> l in loads)
					Load(l.Key, l.Value);
				if (Application.quitRequested)
					EngineLoop.Quit();
				Purge();
			}
			finally
			{
				inFrame = false;
			}
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				bool any = false;
				foreach (Component c in components.ToArray())
				{
					if (c.started || !c.awoken || c.destroyed || !(c is MonoBehaviour b) || !b.m_enabled || !c.m_gameObject.lastActive)
						continue;
					c.started = any = true;
					Call(c, "Start", null);
				}
				if (!any)
					break;
			}
		}

		internal static void SendAll(string message, bool startedOnly, object arg)
		{
			foreach (Component c in components.ToArray())
			{
				if (c.destroyed || !(c is MonoBehaviour b) || !c.m_gameObject.lastActive || (startedOnly && (!c.started || !b.m_enabled)) || (!startedOnly && !c.awoken))
					continue;
				Call(c, message, arg);
			}
		}

		static void Purge()
		{
			objects.RemoveAll(o => o.destroyed);
			components.RemoveAll(c => c.destroyed);
		}

		// ---- creation, activation ----
		internal static bool BeginBatch()
		{
			if (batch != null)
				return false;
			batch = new List<Component>();
			return true;
		}

		// Awake for every new component (creation order), then OnEnable.
		internal static void EndBatch()
		{
			List<Component> list = batch;
			batch = null;
			foreach (Component c in list)
				c.pending = false;
			foreach (Component c in list)
				if (!c.destroyed && !c.awoken && c.m_gameObject.lastActive)
				{
					c.awoken = true;
					Call(c, "Awake", null);
				}
			foreach (Component c in list)
				if (!c.destroyed && c.awoken && !c.enabledCalled && IsEnabled(c) && c.m_gameObject.lastActive)
				{
					c.enabledCalled = true;
					Call(c, "OnEnable", null);
				}
		}

		internal static void Added(Component c)
		{
			components.Add(c);
			if (batch != null)
			{
				c.pending = true;
				batch.Add(c);
			}
			else if (c.m_gameObject.lastActive)
				Activate(c);
		}

		static bool IsEnabled(Component c) { return !(c is Behaviour b) || b.m_enabled; }

		static void Activate(Component c)
		{
			if (c.pending || c.destroyed)
				return;
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake", null);
			}
			if (!c.destroyed && !c.enabledCalled && IsEnabled(c) && c.m_gameObject.lastActive)
			{
				c.enabledCalled = true;
				Call(c, "OnEnable", null);
			}
		}

		static void Deactivate(Component c)
		{
			if (c.enabledCalled)
			{
				c.enabledCalled = false;
				Call(c, "OnDisable", null);
			}
		}

		// After SetActive or a change of parent: tell the behaviours whose object became (in)active.
		internal static void ActiveChanged(GameObject g)
		{
			bool now = g.inScene && !g.destroyed && g.activeInHierarchy;
			if (now != g.lastActive)
			{
				g.lastActive = now;
				foreach (Component c in g.components.ToArray())
				{
					if (now)
						Activate(c);
					else
						Deactivate(c);
				}
				if (!now)
					StopCoroutines(g);
			}
			foreach (Transform child in g.transform.children.ToArray())
				ActiveChanged(child.gameObject);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.pending || b.destroyed || !b.awoken || !b.m_gameObject.lastActive)
				return;
			if (b.m_enabled)
				Activate(b);
			else
				Deactivate(b);
		}

		internal static void AwakeAsset(Object o)
		{
			Call(o, "Awake", null);
			Call(o, "OnEnable", null);
		}

		// ---- destroying ----
		internal static void QueueDestroy(Object o, float delay)
		{
			destroyQueue.Add(new KeyValuePair<Object, float>(o, Time.time + delay));
		}

		static void ProcessDestroys()
		{
			foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
				if (Time.time >= d.Value)
				{
					destroyQueue.Remove(d);
					DestroyNow(d.Key);
				}
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed)
				return;
			if (o is GameObject g)
			{
				List<GameObject> all = new List<GameObject>();
				Subtree(g.transform, all);
				foreach (GameObject x in all)
				{
					if (x.lastActive)
						foreach (Component c in x.components.ToArray())
							Deactivate(c);
					x.lastActive = false;
					StopCoroutines(x);
				}
				foreach (GameObject x in all)
					foreach (Component c in x.components.ToArray())
						if (c.awoken && !c.destroyed)
							Call(c, "OnDestroy", null);
				foreach (GameObject x in all)
				{
					foreach (Component c in x.components)
						c.destroyed = true;
					x.destroyed = true;
				}
				g.transform.SetParentRaw(null);
			}
			else if (o is Transform)
				Debug.LogError("Can't destroy Transform component of '" + o.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
			else if (o is Component c)
			{
				Deactivate(c);
				if (c.awoken)
					Call(c, "OnDestroy", null);
				c.destroyed = true;
				c.m_gameObject.components.Remove(c);
				if (c is MonoBehaviour mb)
					StopCoroutines(mb);
			}
			else
			{
				Call(o, "OnDisable", null);
				Call(o, "OnDestroy", null);
				o.destroyed = true;
			}
		}

		static void Subtree(Transform t, List<GameObject> all)
		{
			all.Add(t.gameObject);
			foreach (Transform c in t.children)
				Subtree(c, all);
		}

		// ---- scenes ----
		internal static void RequestLoad(string name, int index, bool additive)
		{
			if (name == null)
			{
				if (index < 0 || index >= scenes.Count)
				{
					Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
					return;
				}
				name = scenes[index].Key;
			}
			if (inFrame || loading)
				pendingLoads.Add(new KeyValuePair<string, bool>(name, additive));
			else
				Load(name, additive);
		}

		static void Load(string name, bool additive)
		{
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0)
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			loading = true;
			try
			{
				if (!additive)
				{
					foreach (GameObject g in objects.ToArray())
						if (!g.destroyed && g.transform.parent == null && !g.dontDestroy)
							DestroyNow(g);
					Purge();
					Application.m_loadedLevel = index;
					Application.m_loadedLevelName = name;
					Time.m_levelLoadTime = Time.m_time;
				}
				bool own = BeginBatch();
				try { scenes[index].Value(); }
				catch (Exception e) { Debug.LogException(e); }
				finally
				{
					if (own)
						EndBatch();
				}
				if (!additive)
					SendAll("OnLevelWasLoaded", false, index);
			}
			finally
			{
				loading = false;
			}
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null)
				return null;
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			if (owner.destroyed || !(owner.m_gameObject.inScene && owner.m_gameObject.activeInHierarchy)) // as Unity: a parent's OnEnable may start a child's
			{
				Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				co.done = true;
				return co;
			}
			coroutines.Add(co);
			Advance(co, false);
			return co;
		}

		static void Advance(Coroutine co, bool endPhase)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more)
			{
				co.done = true;
				foreach (Coroutine outer in coroutines.ToArray())
					if (outer.inner == co && !outer.done && !outer.owner.destroyed && outer.owner.m_gameObject.lastActive)
						Advance(outer, endPhase);
				return;
			}
			object y = co.routine.Current;
			co.afterFrame = Time.frameCount;
			co.until = float.MinValue;
			co.endOfFrame = false;
			co.inner = null;
			if (y is WaitForSeconds w)
				co.until = Time.time + w.seconds;
			else if (y is WaitForEndOfFrame)
			{
				co.endOfFrame = true;
				co.afterFrame = endPhase ? Time.frameCount : Time.frameCount - 1;
			}
			else if (y is Coroutine c)
				co.inner = c;
			else if (y is IEnumerator e)
				co.inner = StartCoroutine(co.owner, e);
		}

		static void RunCoroutines(bool endPhase)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done)
					continue;
				if (co.owner.destroyed || !co.owner.m_gameObject.lastActive)
				{
					co.done = true;
					continue;
				}
				bool ready = co.inner != null ? !endPhase && co.inner.done
					: co.endOfFrame ? endPhase && Time.frameCount > co.afterFrame
					: !endPhase && Time.frameCount > co.afterFrame && Time.time >= co.until;
				if (ready)
					Advance(co, endPhase);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner == (object)owner)
					co.done = true;
		}

		static void StopCoroutines(GameObject g)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner.m_gameObject == (object)g)
					co.done = true;
		}

		// ---- messages ----
		sealed class Message
		{
			public MethodInfo method;
			public Type parameter;
		}
		static readonly Dictionary<(Type, string), Message> messages = new Dictionary<(Type, string), Message>();

		static Message FindMessage(Type type, string name)
		{
			if (messages.TryGetValue((type, name), out Message m))
				return m;
			MethodInfo mi = FindMethod(type, name);
			if (mi != null)
			{
				ParameterInfo[] ps = mi.GetParameters();
				m = new Message { method = mi, parameter = ps.Length == 1 ? ps[0].ParameterType : null };
			}
			messages[(type, name)] = m;
			return m;
		}

		// The most derived method of that name with at most one parameter (one preferred), public or not,
		// declared in the game's classes (not in the engine's base classes).
		internal static MethodInfo FindMethod(Type type, string name)
		{
			for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
			{
				MethodInfo found = null;
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (mi.Name != name || mi.IsGenericMethodDefinition)
						continue;
					int n = mi.GetParameters().Length;
					if (n == 1 || (n == 0 && found == null))
						found = mi;
				}
				if (found != null)
					return found;
			}
			return null;
		}

		// Sends a message to one object; an IEnumerator result is started as a coroutine. False: no receiver.
		internal static bool Call(Object target, string name, object arg)
		{
			Message m = FindMessage(target.GetType(), name);
			if (m == null)
				return false;
			object[] args = null;
			if (m.parameter != null)
			{
				if (arg == null && m.parameter.IsValueType)
					arg = Activator.CreateInstance(m.parameter);
				args = new[] { arg };
			}
			try
			{
				object r = m.method.Invoke(target, args);
				if (r is IEnumerator e && target is MonoBehaviour mb)
					StartCoroutine(mb, e);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogError(name + " on " + target.name + ": " + e.Message); }
			return true;
		}

		internal static bool SendToObject(GameObject g, string name, object arg)
		{
			bool any = false;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed)
					any |= Call(c, name, arg);
			return any;
		}

		static readonly HashSet<string> traced = new HashSet<string>();

		internal static string Describe(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			string where = "";
			if (e.StackTrace != null)
				where = " " + e.StackTrace.Split('\n')[0].Trim();
			string line = e.GetType().Name + ": " + e.Message + where;
			if (traced.Add(line))
				Console.Error.WriteLine(e.ToString());   // the full trace once, on standard error
			return line;
		}

		// ---- finding ----
		internal static IEnumerable<Object> SceneObjectsOfType(Type type)
		{
			if (type == typeof(GameObject) || type == typeof(Object))
			{
				for (int i = 0; i < objects.Count; i++)
					if (!objects[i].destroyed && objects[i].lastActive)
						yield return objects[i];
				if (type == typeof(GameObject))
					yield break;
			}
			for (int i = 0; i < components.Count; i++)
			{
				Component c = components[i];
				if (!c.destroyed && c.m_gameObject.lastActive && type.IsInstanceOfType(c))
					yield return c;
			}
		}

		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		// A type by full or simple name in every loaded assembly (the game's classes live in "Game").
		internal static Type FindType(string name)
		{
			if (types.TryGetValue(name, out Type found))
				return found;
			Assembly[] all = AppDomain.CurrentDomain.GetAssemblies();
			foreach (Assembly a in all)
				if ((found = a.GetType(name)) != null)
					break;
			if (found == null)
				foreach (Assembly a in all)
				{
					string an = a.GetName().Name;
					if (an.StartsWith("System") || an.StartsWith("Microsoft") || an == "mscorlib" || an == "netstandard")
						continue;
					Type[] ts;
					try { ts = a.GetTypes(); }
					catch (ReflectionTypeLoadException e) { ts = e.Types; }
					foreach (Type t in ts)
						if (t != null && t.Name == name && typeof(Object).IsAssignableFrom(t) && (found == null || found.Assembly == typeof(Object).Assembly))
							found = t;
				}
			if (found != null)
				types[name] = found;
			return found;
		}

		// ---- reset (tests) ----
		internal static void Reset()
		{
			pendingLoads.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			batch = null;
			inFrame = loading = makingPrefab = false;
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.transform.parent == null)
					DestroyNow(g);
			objects.Clear();
			components.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			scenes.Clear();
			fixedAccumulator = 0f;
			Time.Reset();
			Input.Reset();
			Application.m_loadedLevel = 0;
			Application.m_loadedLevelName = "";
			Application.quitRequested = quitDone = false;
			Resources.Reset();
			Social.Reset();
			PlayerPrefs.Reload();
		}
	}
}
