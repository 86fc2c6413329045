/*
 * Holds build-wide settings as an asset loaded lazily from Resources: store product ids, pack and
 * level sizes, star thresholds and theme sets. Its level maths treats pack 5 as the challenge pack
 * and, in other packs, levels after normalLevelsPerPack as challenge levels. Counts without a
 * theme argument and all material lookups read the current theme through ThemeSelect, so they
 * follow whichever theme is selected.
 */
using UnityEngine;

public class BuildParameters : ScriptableObject {
	public string version;

	public ThemeSet[] themes;

	public string idThreeHints;
	public string idTenHints;
	public string idHundredHints;
	public string idUnlimitedHints;
	public string idPackToken;
	public string idEgyptPackUnlock;
	public string idAztecPackUnlock;
	public string idAztecThemeUnlock;

	public int levelsPerPack = 24;
	public int challengeLevelsPerPack = 4;
	public int normalLevelsPerPack { 
		// With the defaults, 24 - 4 gives 20 normal levels, so levels 21 to 24 of a normal pack
		// are challenge levels.
		get { return levelsPerPack - challengeLevelsPerPack; }	
	}

	public int starsToUnlockPack = 45;

	private static BuildParameters m_instance = null;

	public static BuildParameters instance {
		get {
			if ( BuildParameters.m_instance == null ) {
				// Resources.Load yields null when no BuildParameters asset is found, and the
				// getter then tries again on the next call.
				BuildParameters.m_instance = Resources.Load( "BuildParameters", typeof( BuildParameters ) ) as BuildParameters;
			}

			return BuildParameters.m_instance;
		}
	}
		
	public int totalLevels() {
		return ThemeSelect.GetThemeSet().totalPacks * levelsPerPack;
	}

	public int totalLevels( ThemeSelect.ThemeId theme ) {
		return totalPacks( theme ) * levelsPerPack;
	}

	public int normalTotalLevels() {
		return ThemeSelect.GetThemeSet().totalPacks * normalLevelsPerPack;
	}

	public int normalTotalLevels( ThemeSelect.ThemeId theme ) {
		return totalPacks( theme ) * normalLevelsPerPack;
	}

	public int totalPacks() {
		return ThemeSelect.GetThemeSet().totalPacks;
	}
	
	public int totalNormalPacks() {
		return ThemeSelect.GetThemeSet().totalNormalPacks;
	}
	
	public int futureTotalPacks() {
		return ThemeSelect.GetThemeSet().futureTotalPacks;
	}

	public int futureTotalNormalPacks() {
		return ThemeSelect.GetThemeSet().futureTotalNormalPacks;
	}
	
	public int totalPacks( ThemeSelect.ThemeId theme ) {
		// Theme ids past the end of the themes array count as having no packs.
		if ( (int)theme >= themes.Length ) return 0;
		return themes[(int)theme].totalPacks;
	}
	
	public int totalPackStars( bool includeNormalLevels = true ) {
		
		if ( includeNormalLevels ) {
			// Three stars per level: 72 with the defaults, or 60 for the normal levels only.
			return 3 * levelsPerPack;
		} else {
			return 3 * normalLevelsPerPack;
		}
	}

	public bool isChallengePack( int packIndex ) {
		return packIndex == 5;
	}

	public bool isChallengeLevel( int packIndex, int levelIndex ) {
		return ( isChallengePack ( packIndex ) ) ? true : ( levelIndex > normalLevelsPerPack );
	}

	public bool IsPlayingChallengeLevel() {

		// True only when the selected pack and level form a challenge level and the UI reports a
		// level in play.
		return ( isChallengeLevel( PackSelect.GetSelectedPackNumber(), LevelSelect.GetSelectedLevel() ) && UISwitchManager.instance.IsPlayingLevel() );
	}

	public int challengeLevelNumber( int packIndex, int levelIndex ) {

		// Challenge levels are numbered across packs, so pack 2 level 22 gives 1*4 + 22 - 20 = 6.
		// The challenge pack follows four packs of them, so its level 1 gives 17.
		if ( !isChallengePack( packIndex ) ) return ( packIndex - 1 ) * challengeLevelsPerPack + levelIndex - normalLevelsPerPack;
		else return 4 * challengeLevelsPerPack + levelIndex;
	}

	public int getStarsToUnlockChallengeLevel( int packIndex, int levelIndex ) {
		// Normal levels, the challenge pack and packs below 1 need no stars.
		if ( packIndex < 1 || isChallengePack( packIndex ) || levelIndex <= normalLevelsPerPack ) return 0;

		// Each challenge slot costs 18 stars, minus 3: pack 1 level 21 needs 18 - 3 = 15, and pack
		// 2 level 22 needs 72 + 36 - 3 = 105.
		return ( packIndex - 1 ) * challengeLevelsPerPack * 18 + ( levelIndex - normalLevelsPerPack ) * 18 - 3;
	}

	// Return true if the pack and level are defined valid in the game.
	public bool isValidLevelSelection( int pack, int level ) {
		ThemeSet set = ThemeSelect.GetThemeSet();
		// When the theme set has no challenge packs, the last pack's normal levels must have an
		// index below normalLevelsPerPack.
		if ( set.totalNormalPacks == set.totalPacks ) {
			if ( pack == set.totalPacks && !isChallengeLevel( pack, level ) )
				return level < normalLevelsPerPack;
		}

		// Otherwise the flat index must stay under totalLevels(): with 4 packs of 24 that limit is
		// 96, and pack 2 level 10 gives 24 + 10 = 34.
		return ( ( pack - 1 ) * levelsPerPack + level < totalLevels() );
	}


	public int IncrementWithClamp( ref int packIndex, ref int levelIndex ) {		
		
		if ( !isValidLevelSelection( packIndex, levelIndex ) ) return -1;

		// Normal levels and the challenge pack step forward one level. A normal pack rolls over
		// after its last normal level, so pack 1 level 20 becomes pack 2 level 1, while the
		// challenge pack keeps counting.
		if ( !isChallengeLevel( packIndex, levelIndex ) || isChallengePack( packIndex ) ) {
			
			// Overflow levelIndex onto packIndex
			levelIndex++;
			if ( levelIndex > normalLevelsPerPack ) {
				if ( !isChallengePack( packIndex ) ) {
					packIndex++;
					levelIndex = 1;
				}
			}
		} else {

			// skip incomplete challenge levels
			PlayerProfile pp = ProfileManager.instance.playerProfile;
			// From a challenge level in a normal pack, the pack stays the same. The level becomes
			// the first one from 1 whose best route is not -2 and which is not corrupt; if none up
			// to levelsPerPack qualifies, the method returns -1.
			levelIndex = 1;
			while ( levelIndex <= levelsPerPack && ( pp.GetLevelBestRoute( levelIndex ) == -2 || pp.IsLevelCorrupt( levelIndex ) ) ) {
				levelIndex++;
			}

			// We are totally finished with challengeLevels
			if ( levelIndex > levelsPerPack ) return -1;
		}		

		// A -1 from the validity check leaves both indices untouched, while a -1 from the
		// challenge scan has already changed levelIndex.
		return 0;
	}

	public Material getLevelLightMat( GameLight.LightColour light ) {
		int l = (int)light;
		// A colour with every Ghost bit set uses slot 10 and Absorber uses slot 9. Other colours
		// index the array by their own value, so these arrays need at least 11 entries.
		if ( ( l & (int)GameLight.LightColour.Ghost ) == (int)GameLight.LightColour.Ghost ) l = 10;
		if ( l == (int)GameLight.LightColour.Absorber ) l = 9;
		return ThemeSelect.GetColourMode().targetMaterials[l];
	}

	// We snap 16 to 9 bound by the array ThemeSet.targetMaterials and ThemeSet.lightParticles
	public Material getLightCavityMat( GameLight.LightColour light ) {
		int l = (int)light;
		if ( ( l & (int)GameLight.LightColour.Ghost ) == (int)GameLight.LightColour.Ghost ) l = 10;
		if ( l == (int)GameLight.LightColour.Absorber ) l = 9;
		return ThemeSelect.GetColourMode().lightParticles[l];
	}
	public Material getTintLensMat( GameLight.LightColour light ) {
		// Any colour without its own case returns null.
		switch ( light ) {
		case GameLight.LightColour.Ghost:
			return ThemeSelect.GetColourMode().tintLensGhost;
		case GameLight.LightColour.Red:
			return ThemeSelect.GetColourMode().tintLensRed;
		case GameLight.LightColour.Green:
			return ThemeSelect.GetColourMode().tintLensGreen;
		case GameLight.LightColour.Blue:
			return ThemeSelect.GetColourMode().tintLensBlue;
		case GameLight.LightColour.Absorber:
			return ThemeSelect.GetColourMode().tintLensAbsorber;
		}
		return null;
	}

	public Material getLevelTotemMat( GameLight.LightColour light ) {

		// Convert out of range light parameter handles
		int l = (int)light;
		if ( ( l & (int)GameLight.LightColour.Ghost ) == (int)GameLight.LightColour.Ghost ) l = 10;
		if ( l == (int)GameLight.LightColour.Absorber ) l = 9;

		return ThemeSelect.GetColourMode().totemMaterials[l];
	}

	public Texture2D getLevelLookup() {
		return ThemeSelect.GetColourMode().lookupTexture;
	}

	public Material getHeaderMaterial() {
		return ThemeSelect.GetThemeSet().fillLevelMaterial;
	}
}
