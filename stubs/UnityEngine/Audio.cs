// Stand-in for Unity's AudioSource, AudioClip, AudioListener and AudioRolloffMode: nothing is heard.
// A source plays from Play() until Stop() or, when not looping, until its clip's length has passed
// (in real time); each Play() is logged so a run shows which sounds are asked for.
namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic }

	public class AudioClip : Object
	{
		float len = 2f;

		// settable by the stand-in (2 s unless set)
		public float length { get { return len; } set { len = value; } }
		public int channels { get; set; } = 2;
		public int frequency { get; set; } = 44100;
		public int samples { get { return (int)(len * frequency); } }
	}

	public class AudioListener : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		bool playing, paused;
		float start, pausedAt;
		float vol = 1f;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float dopplerLevel { get; set; } = 1f;
		public float minDistance { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		public AudioRolloffMode rolloffMode { get; set; }
		public float volume { get { return vol; } set { vol = Mathf.Clamp01(value); } }

		static float Now { get { return Time.realtimeSinceStartup; } }
		float Length { get { return clip != null ? clip.length : 0f; } }

		public bool isPlaying
		{
			get
			{
				if (!enabled || !gameObject.activeInHierarchy) return false;
				if (!playing || paused || clip == null) return false;
				float t = Now - start;
				return t >= 0f && (loop || t < Length);
			}
		}

		public void Play()
		{
			Debug.Log("[audio] play " + (clip != null ? clip.name : "(no clip)") + " on " + name);
			if (paused && playing)
			{
				start += Now - pausedAt;
				paused = false;
				return;
			}
			playing = true;
			paused = false;
			start = Now;
		}

		public void Pause()
		{
			if (!playing || paused) return;
			paused = true;
			pausedAt = Now;
		}

		public void Stop()
		{
			playing = false;
			paused = false;
		}
	}
}
