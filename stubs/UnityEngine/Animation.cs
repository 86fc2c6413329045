// Stand-in for Unity's Animator, AnimatorStateInfo, RuntimeAnimatorController, Animation, AnimationState
// and AnimationClip: they keep their parameters and state and animate nothing. An Animator stays in its
// first state (nameHash 0).
using System.Collections.Generic;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object { }

	public class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
	}

	public struct AnimatorStateInfo
	{
		public int nameHash { get { return 0; } }
	}

	public class Animator : Behaviour
	{
		Dictionary<int, bool> bools = new Dictionary<int, bool>();	// Instantiate gives a clone copies of both
		Dictionary<int, int> ints = new Dictionary<int, int>();

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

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
		public bool GetBool(string name) { bool b; return bools.TryGetValue(StringToHash(name), out b) && b; }
		public void SetInteger(string name, int value) { ints[StringToHash(name)] = value; }
		public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
		public int GetInteger(int id) { int i; return ints.TryGetValue(id, out i) ? i : 0; }
		public void SetTrigger(string name) { SetBool(name, true); }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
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
					d[p.Key] = new AnimationState { name = p.Value.name, clip = p.Value.clip, enabled = p.Value.enabled, weight = p.Value.weight, speed = p.Value.speed, time = p.Value.time };
				return statesF = d;
			}
		}

		public AnimationClip clip { get; set; }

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
	}
}
