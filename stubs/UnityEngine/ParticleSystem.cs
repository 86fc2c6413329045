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
		bool playing, paused, cleared = true;
		float start, stopAt, pausedAt;

		public bool loop { get; set; } = true;
		public float duration { get; set; } = 1f;
		public float startDelay { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool enableEmission { get; set; } = true;
		public float emissionRate { get; set; } = 10f;
		public float startLifetime { get; set; } = 1f;
		public float startSize { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public int particleCount { get { return IsAliveSelf() ? 1 : 0; } }

		static float Now { get { return Time.time; } }

		// when the running system stops by itself (never while looping)
		float EndOfRun { get { return loop ? float.MaxValue : start + startDelay + duration; } }

		public bool isPlaying { get { return playing && !paused && Now < EndOfRun; } }
		public bool isPaused { get { return playing && paused; } }
		public bool isStopped { get { return !isPlaying && !isPaused; } }

		public float time
		{
			get
			{
				if (!playing) return 0f;
				float t = (paused ? pausedAt : Now) - start - startDelay;
				if (t < 0f) return 0f;
				return loop && duration > 0f ? t % duration : Mathf.Min(t, duration);
			}
			set { start = (paused ? pausedAt : Now) - startDelay - value; }
		}

		ParticleSystem[] Systems(bool withChildren)
		{
			return withChildren ? GetComponentsInChildren<ParticleSystem>() : new ParticleSystem[] { this };
		}

		public void Play() { Play(true); }
		public void Play(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) p.PlaySelf(); }

		void PlaySelf()
		{
			if (playing && paused) { start += Now - pausedAt; paused = false; return; }
			if (isPlaying) return;
			playing = true;
			paused = false;
			cleared = false;
			start = Now;
		}

		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) p.StopSelf(); }

		void StopSelf()
		{
			if (!playing) return;
			stopAt = Mathf.Min(paused ? pausedAt : Now, EndOfRun);
			playing = false;
			paused = false;
		}

		public void Pause() { Pause(true); }
		public void Pause(bool withChildren)
		{
			foreach (ParticleSystem p in Systems(withChildren))
				if (p.playing && !p.paused) { p.paused = true; p.pausedAt = Now; }
		}

		public void Clear() { Clear(true); }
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
			if (playing && (paused || Now < EndOfRun)) return true;
			if (cleared) return false;
			float end = playing ? EndOfRun : stopAt;
			return Now < end + duration;
		}

		public void Emit(int count) { cleared = false; if (!playing) stopAt = Now; }
		public void Simulate(float t, bool withChildren = true, bool restart = true) { }
	}
}
