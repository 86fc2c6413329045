// Stand-in for Unity's Animator, AnimatorStateInfo, RuntimeAnimatorController, Animation, AnimationState
// and AnimationClip: they keep their parameters and state and animate nothing. An Animator's current
// state is the one last given to Play/CrossFade (nameHash 0 before that).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class RuntimeAnimatorController : Object { }

	public class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
		public float frameRate { get; set; } = 60f;
		public WrapMode wrapMode { get; set; }
	}

	public struct AnimatorStateInfo
	{
		internal int hash;
		internal float normTime;
		internal float len;

		public int nameHash { get { return hash; } }
		public int tagHash { get { return 0; } }
		public float normalizedTime { get { return normTime; } }
		public float length { get { return len; } }
		public bool loop { get { return false; } }

		public bool IsName(string name) { return Animator.StringToHash(name) == hash || Animator.StringToHash("Base Layer." + name) == hash; }
		public bool IsTag(string tag) { return false; }
	}

	public class Animator : Behaviour
	{
		Dictionary<int, bool> boolsF = new Dictionary<int, bool>();
		Dictionary<int, int> intsF = new Dictionary<int, int>();
		Dictionary<int, float> floatsF = new Dictionary<int, float>();
		int owner;

		// a clone made by Instantiate shares the collections at first; it takes its own on first use
		void Own()
		{
			if (owner == GetInstanceID()) return;
			owner = GetInstanceID();
			boolsF = new Dictionary<int, bool>(boolsF);
			intsF = new Dictionary<int, int>(intsF);
			floatsF = new Dictionary<int, float>(floatsF);
		}

		Dictionary<int, bool> bools { get { Own(); return boolsF; } }
		Dictionary<int, int> ints { get { Own(); return intsF; } }
		Dictionary<int, float> floats { get { Own(); return floatsF; } }
		int stateHash;
		float stateStart;

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public float speed { get; set; } = 1f;
		public int layerCount { get { return 1; } }

		// FNV-1a: the same name always gives the same number
		public static int StringToHash(string name)
		{
			unchecked
			{
				uint h = 2166136261;
				foreach (char c in name ?? "") { h ^= c; h *= 16777619; }
				return (int)h;
			}
		}

		public void SetBool(string name, bool value) { bools[StringToHash(name)] = value; }
		public void SetBool(int id, bool value) { bools[id] = value; }
		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
		public bool GetBool(int id) { bool b; return bools.TryGetValue(id, out b) && b; }
		public void SetInteger(string name, int value) { ints[StringToHash(name)] = value; }
		public void SetInteger(int id, int value) { ints[id] = value; }
		public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
		public int GetInteger(int id) { int i; return ints.TryGetValue(id, out i) ? i : 0; }
		public void SetFloat(string name, float value) { floats[StringToHash(name)] = value; }
		public void SetFloat(int id, float value) { floats[id] = value; }
		public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(name, value); }
		public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
		public float GetFloat(int id) { float f; return floats.TryGetValue(id, out f) ? f : 0f; }
		public void SetTrigger(string name) { SetBool(name, true); }
		public void SetTrigger(int id) { SetBool(id, true); }
		public void ResetTrigger(string name) { SetBool(name, false); }
		public void ResetTrigger(int id) { SetBool(id, false); }

		public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
		{
			Play(StringToHash(stateName.Contains(".") ? stateName : "Base Layer." + stateName), layer, normalizedTime);
		}

		public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f)
		{
			stateHash = stateNameHash;
			stateStart = Time.time - normalizedTime;
		}

		public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = 0f) { Play(stateName, layer, normalizedTime); }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { hash = stateHash, normTime = (Time.time - stateStart) * speed, len = 1f };
		}

		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
		public bool IsInTransition(int layerIndex) { return false; }
	}

	public class AnimationState
	{
		public string name { get; set; }
		public AnimationClip clip { get; internal set; }
		public bool enabled { get; set; }
		public float weight { get; set; }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public WrapMode wrapMode { get; set; }
		public float length { get { return clip != null ? clip.length : 1f; } }
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> statesF = new Dictionary<string, AnimationState>();
		int owner;

		// a clone made by Instantiate takes its own copies of the states on first use
		Dictionary<string, AnimationState> states
		{
			get
			{
				if (owner == GetInstanceID()) return statesF;
				owner = GetInstanceID();
				Dictionary<string, AnimationState> d = new Dictionary<string, AnimationState>();
				foreach (KeyValuePair<string, AnimationState> p in statesF)
					d[p.Key] = new AnimationState { name = p.Value.name, clip = p.Value.clip, enabled = p.Value.enabled, weight = p.Value.weight, speed = p.Value.speed, time = p.Value.time, wrapMode = p.Value.wrapMode };
				return statesF = d;
			}
		}

		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }

		// a state for any name asked for (its clip is made when the name is new)
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name ?? "", out s))
				{
					AnimationClip c = clip != null && clip.name == name ? clip : new AnimationClip { name = name };
					states[name ?? ""] = s = new AnimationState { name = name, clip = c };
				}
				return s;
			}
		}

		public void AddClip(AnimationClip c, string newName) { states[newName] = new AnimationState { name = newName, clip = c }; }

		public bool isPlaying { get { foreach (AnimationState s in states.Values) if (s.enabled) return true; return false; } }
		public bool IsPlaying(string name) { AnimationState s; return states.TryGetValue(name, out s) && s.enabled; }

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string name, PlayMode mode = PlayMode.StopSameLayer)
		{
			foreach (AnimationState s in states.Values) s.enabled = false;
			AnimationState st = this[name];
			st.enabled = true;
			st.weight = 1f;
			st.time = 0f;
			return true;
		}

		public void Stop() { foreach (AnimationState s in states.Values) { s.enabled = false; s.time = 0f; } }
		public void Stop(string name) { AnimationState s; if (states.TryGetValue(name, out s)) { s.enabled = false; s.time = 0f; } }
	}
}
