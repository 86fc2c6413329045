/*
 * Fades an AudioSource out and then removes it. Once clipFade is set, it waits until 0.5 s after
 * Start, lowers the volume linearly to zero over 0.3 s, and destroys both the source and itself.
 * Clearing clipFade restores the volume captured when the source was assigned.
 */
using UnityEngine;

public class AudioClipFade : MonoBehaviour 
{
	private float initialVolume;
	private float before_fade_time = -1.0f;
	private float before_fade_duration = 0.5f;
	
	private float after_fade_time = -1.0f;
	private float after_fade_duration = 0.3f;
	
	private AudioSource _clipSound = null;
	public AudioSource clipSound
	{
		get
		{
			return _clipSound;
		}
		set
		{
			_clipSound = value;
			if (_clipSound != null)
				initialVolume = _clipSound.volume;
		}
	}
	
	private bool _clipFade = false;
	public bool clipFade
	{
		get
		{
			return _clipFade;
		}
		set
		{
			_clipFade = value;
			if (!_clipFade)
				after_fade_time = -1.0f;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		before_fade_time = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!_clipFade)
		{
			after_fade_time = -1.0f;
			if (_clipSound)
				_clipSound.volume = initialVolume;
			return;
		}
		
		float elapsed = Time.realtimeSinceStartup - before_fade_time;
		if (elapsed < before_fade_duration)
		{
			// before fade happens	
		} else
		{
			if (after_fade_time < 0.0f)
				after_fade_time = Time.realtimeSinceStartup;
			
			else if (after_fade_time > 0.0f)
			{
				elapsed = Time.realtimeSinceStartup - after_fade_time;
				
				if (elapsed > after_fade_duration)
				{
					AudioManager.instance.RemoveAudioSource(_clipSound);
					_clipSound = null;
					Object.Destroy(this);
				} else
				{
					if (_clipSound)
						_clipSound.volume = initialVolume * (1.0f - (elapsed / after_fade_duration));
				}
			}
		}
	}
}
