/*
 * Asset listing clips with per-clip volumes under one category, from which a caller draws one clip
 * at random.
 */
using UnityEngine;

public class AudioClipData : ScriptableObject 
{
	[System.Serializable]
	public class AudioClipDatum
	{
		public AudioClip clip;
		public float volume = 1.0f;
	}
	
	public AudioClipDatum[] audioClips;
	
	public enum AudioCategory
	{
		None,
		AntiTargetAlert,
		ChargerAlert,
		GhostActivation,
		GhostDeactivation,
		Sponge,
		Switches,
		AlwaysOverlap,
	}
	
	public AudioCategory category;
	
	public AudioClipDatum GetRandom()
	{
		if (audioClips.Length <= 0)
			return null;
		// The upper bound is exclusive, so each index is equally likely; an empty list gives null.
		return audioClips[Random.Range(0, audioClips.Length)];
	}
}
