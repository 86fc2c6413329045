/*
 * Holds serializable data groups that Unity shows in the inspector. ColourSet stores label and
 * shadow colours for one A.ColourSetName. MusicSet and SFXSet group the audio clip data for menus,
 * game, win and lose music and various object sounds. ThemeSet bundles a theme's background,
 * atlas, colour sets, colour data, fill material, pack counts, music and effects.
 */
using System;
using UnityEngine;

[Serializable]
public class ColourSet {
	public A.ColourSetName setName;
	public Color labelColour;
	public Color labelOutline;
	public Color shadowColour;
	public Color shadowOutline;
}


[Serializable]
public class MusicSet {
	public AudioClipData menuMusic;
	public AudioClipData gameMusic;
	public AudioClipData winMusic;
	public AudioClipData winMusicTrial;
	public AudioClipData loseMusic;
	public AudioClipData chargerWinGiggle;
	public AudioClipData thrillerMusic;
}

[Serializable]
public class SFXSet {
	public AudioClipData antiActivateAlert;
	public AudioClipData antiChargeUp;
	public AudioClipData star1;
	public AudioClipData star2;
	public AudioClipData star3;
	public AudioClipData endOfLevelStart;
	public AudioClipData endOfLevelVictory;
	public AudioClipData[] trialButtonFill;
	public AudioClipData trialButtonUnlocked;
	public AudioClipData chargerWake;
	public AudioClipData chargerMove; 
	public AudioClipData chargerStun;
	public AudioClipData spongeBreathIn;
	public AudioClipData spongeBreathInShallow;
	public AudioClipData spongeBreathOut;
	public AudioClipData ghostObjectActivate;
	public AudioClipData ghostObjectDeactivate;

	public AudioClipData[] starsUI;
}


[Serializable]
public class ThemeSet {
	public string name;

	public GameObject background;

	public UIAtlas atlas;

	/// <summary>
	/// Each entry carries its own setName, so a lookup can match entries by name rather than by
	/// array position.
	/// </summary>
	public ColourSet[] colourSets;

	public ColourData[] colourModes;

	/// <summary>
	/// Stays null unless a material is assigned.
	/// </summary>
	public Material fillLevelMaterial = null;

	public int totalPacks;
	public int totalNormalPacks;

	public int futureTotalPacks;
	public int futureTotalNormalPacks;

	public MusicSet musicSet;
	public SFXSet sfxSet;
}
