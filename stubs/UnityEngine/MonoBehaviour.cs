// Stand-in for Unity's MonoBehaviour (coroutines) and the coroutine types Coroutine, YieldInstruction,
// WaitForSeconds, WaitForEndOfFrame.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		// what it waits for: frame after which it may run, time, end of frame, another coroutine
		internal int afterFrame;
		internal float until;
		internal bool endOfFrame;
		internal Coroutine inner;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this); }
	}
}
