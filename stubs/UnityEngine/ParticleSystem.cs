// Stand-in for Unity's ParticleSystem: state only, nothing is emitted or drawn. A system plays from Play()
// (looping until Stop(); otherwise for startDelay + duration) and is alive while playing and for
// `duration` more after it stops (its last particles), unless cleared. Time is the scaled game time.
// As in Unity, a ParticleSystem comes with its ParticleSystemRenderer (its `renderer`).
namespace UnityEngine
{
	public class ParticleSystemRenderer : Renderer { }

	[RequireComponent(typeof(ParticleSystemRenderer))]
	public class ParticleSystem : Component
	{
		bool playing, cleared = true;
		float start, stopAt;

		public bool loop { get; set; } = true;
		public float duration { get; set; } = 1f;
		public float startDelay { get; set; }

		static float Now { get { return Time.time; } }

		// when the running system stops by itself (never while looping)
		float EndOfRun { get { return loop ? float.MaxValue : start + startDelay + duration; } }

		public bool isPlaying { get { return playing && Now < EndOfRun; } }
		public bool isStopped { get { return !isPlaying; } }

		public float time
		{
			get
			{
				if (!playing) return 0f;
				float t = Now - start - startDelay;
				if (t < 0f) return 0f;
				return loop && duration > 0f ? t % duration : Mathf.Min(t, duration);
			}
			set { start = Now - startDelay - value; }
		}

		ParticleSystem[] Systems(bool withChildren)
		{
			return withChildren ? GetComponentsInChildren<ParticleSystem>() : new ParticleSystem[] { this };
		}

		public void Play() { Play(true); }
		public void Play(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) p.PlaySelf(); }

		void PlaySelf()
		{
			if (isPlaying) return;
			playing = true;
			cleared = false;
			start = Now;
		}

		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) p.StopSelf(); }

		void StopSelf()
		{
			if (!playing) return;
			stopAt = Mathf.Min(Now, EndOfRun);
			playing = false;
		}

		public void Clear(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) p.ClearSelf(); }

		void ClearSelf()
		{
			if (!playing) cleared = true;
		}

		public bool IsAlive() { return IsAlive(true); }

		public bool IsAlive(bool withChildren)
		{
			foreach (ParticleSystem p in Systems(withChildren))
				if (p.IsAliveSelf()) return true;
			return false;
		}

		bool IsAliveSelf()
		{
			if (playing && Now < EndOfRun) return true;
			if (cleared) return false;
			float end = playing ? EndOfRun : stopAt;
			return Now < end + duration;
		}
	}
}
