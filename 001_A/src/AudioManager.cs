using UnityEngine;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour
{

	protected static AudioManager so;

	public static AudioManager instance {
		get {
			// return if the game is shutting down, since we don't want to create a new AudioManager while the game is shutting down (and our SFXs are being destroyed)
			if ( Globals.isShuttingDown ) return null;
			
			if ( so == null ) {
				so = FindObjectOfType<AudioManager>();
				if ( so == null ) {
					GameObject go = new GameObject( "AudioManager" );
					so = go.AddComponent<AudioManager>();
					go.AddComponent<DontDestroyOnLoad>();
				}
			}
			return so;
		}
	}


	List<PlayingClip> audiomroot = new List<PlayingClip>();
	public float sfxVolume = 1;
	public float musicVolume = 1;

	void LateUpdate () {
		List<PlayingClip> delete = new List<PlayingClip>();

		foreach ( var clip in audiomroot ) {
			if ( !clip.source ) {
				delete.Add( clip );
			}
		}

		foreach ( var i in delete ) {
			// Coroutines destroy the audio source objects, if we don't pre-empt them then we can get dead objects in audiomroot
			audiomroot.Remove( i );
		}
	}

	public AudioSource PlayOneShot( GameObject owner, AudioClipData datum ) {
		if ( sfxVolume == 0 ) return null;

		if ( datum == null ) return null;

		// We don't want to play any more of this type of sound
		if ( !testCategoryOverlap( datum.category ) ) {
			return null;
		}
		
		// If we're not passed an owner then create one for the audio
		bool destroyOwnerWhenDone = false;
		if ( !owner ) {
			owner = new GameObject( "AudioOwner" );
			destroyOwnerWhenDone = true;
		}
		var source = owner.AddComponent<AudioSource>();
		var adatum = setupAudioSource( ref source, datum );

		source.Play();
		Destroy( source, source.clip.length );
		if ( destroyOwnerWhenDone ) {
			Destroy( owner, source.clip.length+1 );
		}

		audiomroot.Add( new PlayingClip {
								audioClipData = adatum,
								startTime = Time.realtimeSinceStartup,
								duration = source.clip.length,
								source = source,
								clipType = PlayingClip.ClipType.SFX,
								category = datum.category } );
		return source;
	}

	public AudioSource PlayOneShotLoop( GameObject owner, AudioClipData datum ) {
		if ( datum == null ) return null;

		// We don't want to play any more of this type of sound
		if ( !testCategoryOverlap( datum.category ) ) {
			return null;
		}

		var source = owner.AddComponent<AudioSource>();
		var adatum = setupAudioSource( ref source, datum );
		source.loop = true;

		source.Play();

		audiomroot.Add( new PlayingClip {
								audioClipData = adatum,
								startTime = Time.realtimeSinceStartup,
								duration = source.clip.length,
								source = source,
								clipType = PlayingClip.ClipType.SFX,
								category = datum.category } );

		return source;
	}

	public void StopAudioSource( AudioSource src ) {
		try {
			audiomroot.Find( O => O.source == src ).source.Pause();
		} catch {
			Debug.Log( "Error trying to stop audio source " + src );
		}
	}

	public void RemoveAudioSource( AudioSource src ) {
		if ( src == null ) return;

		try {
			Destroy( audiomroot.Find( O => O.source == src ).source );
		} catch {
			Debug.Log( "Error trying to stop audio source " + src );
        }
	}

	public void StopSfx() {
		foreach ( var clip in audiomroot ) {
			if ( clip.clipType == PlayingClip.ClipType.SFX ) {
				clip.source.Pause();
			}
		}
	}

	public void StartSfx() {
		foreach ( var clip in audiomroot ) {
			if ( !clip.source.isPlaying ) {
				clip.source.Play();
			}
		}
	}

	public void RemoveSfx() {
		foreach ( var clip in audiomroot ) {
			if ( clip.clipType == PlayingClip.ClipType.SFX ) {
				clip.source.Stop();
				Destroy( clip.source );
				clip.source = null;
			}
		}
	}

	private bool testCategoryOverlap( AudioClipData.AudioCategory category ) {		
		// if this is AlwaysOverlap then it's fine to play anytime
		if ( category == AudioClipData.AudioCategory.AlwaysOverlap ) {
			return true;
		}

		// Get the evaluation that determines how much of this will be played
		AnimationCurve curve = GameParameters.instance.sfxOverlapCurves[(int)category];

		// "contrib" for "contribution"
		float sum_contrib = curve.Evaluate( 0.0f );

		// Check for overlap of lines of the same category.

		foreach ( PlayingClip clip in audiomroot ) { 
			if ( clip.category == category ) {
				sum_contrib += curve.Evaluate( (Time.realtimeSinceStartup-clip.startTime) / clip.duration );
			}
		}

		// The sum of contributions must not exceed 1.0 for this to be played
		return sum_contrib < 1.0f;
	}

	private AudioClipData.AudioClipDatum setupAudioSource( ref AudioSource source, AudioClipData datum ) {
		source.playOnAwake = false;
		source.rolloffMode = AudioRolloffMode.Logarithmic;
		source.dopplerLevel = 0.2f;
		source.minDistance = 150;
		source.maxDistance = 1500; // ( game is so small at the moment )

		AudioClipData.AudioClipDatum adatum = datum.GetRandom();
		source.clip = adatum.clip;
		source.volume = adatum.volume * sfxVolume;
		return adatum;
    }

	public AudioSource playMusicOneShot( GameObject owner, AudioClipData datum, ref float musicLevel ) {
		if ( datum == null ) return null;

		var source = PlayOneShotLoop( owner, datum );
		if ( source == null ) return null;
		audiomroot[audiomroot.Count-1].clipType = PlayingClip.ClipType.MUSIC;

		musicLevel = audiomroot[audiomroot.Count-1].audioClipData.volume;
		source.volume = musicVolume * musicLevel;
		return source;
	}

	private sealed class PlayingClip {
		public AudioClipData.AudioClipDatum audioClipData;
		public AudioClipData.AudioCategory category;

		public float startTime { get; set; }
		public float duration { get; set; }
		public AudioSource source { get; set; }
		public enum ClipType {
			SFX,
			MUSIC,
		};
		
		public ClipType clipType { get; set; }
	}
}
