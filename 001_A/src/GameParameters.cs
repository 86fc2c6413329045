/*
 * Holds game-wide tuning values, prefabs, particle systems, sound clip data and text sheet names
 * in one asset. The asset is loaded once from Resources and cached, and every caller reads it
 * through the static instance property. It also builds level labels from pack and level numbers.
 * Challenge levels get a localized name plus their challenge number, other levels get "pack -
 * level", and the themed variant puts a localized theme name in front.
 */
using System.Linq;
using UnityEngine;

public class GameParameters : ScriptableObject {
	public enum ColourMode {
		MODE_NORMAL = 0,
		MODE_DEUTERANOPIA,
		MODE_PROTANOPIA,
		MODE_TRITANOPIA,
	}

	public int     interstitialAdEveryNLevels = 3;
	public GameObject lightMeshPrefab;
	public GameObject lightMeshPrefabAbsorber;
	public int     maxReflections = 3;
	public Light2D.LightDetailLevel lightDetail = Light2D.LightDetailLevel.Rays_500;

	public float   EndOfLevelSuccessDelay = 2;
	public float   EndOfLevelFailureDelay = 2;
	public float   EndOfLevelDisplayDelay = 3;

	public float   ChargingMobWakeDelay = 2;
	public float   ChargingMobStunDelay = 5;

	public float   SpongeChargeDelay = 1;
	public float   SpongeDeActivationDelay = 6;

	public float   GhostObjectFadeTime = 0.5f;
	public float   GhostObjectFadePoint = 0.5f;

    public float   PrismThreshold = 1.1f;

    public float   BalloonChargeDelay = 0.5f;
    public AnimationCurve BalloonChargeCurve;

    public float   WeepingAngelMobWakeDelay = 1;
    
    public float   WalkerMobWakeDelay = 1;
    public bool    WalkerPreventsWin = false;

    public float  MaxProjectionLength = 6f;

	public bool GhostDeactivatesTargets=true;
	public float positionGrid=0.05f;


	public UIAtlas emptyAtlas;
	public UIAtlas guiAtlas;

	public Color[] colourLookup;
	public Color congratulationsBackgroundTint;

	public ParticleSystem lightParticle;
	public ParticleSystem lightGhostParticle;
	public ParticleSystem ghostObjectParticle;
	public ParticleSystem snoring;
	public ParticleSystem switchActive;
	public ParticleSystem starIlluminated;
	public ParticleSystem debris;
	public ParticleSystem endOfLevelBarStar;

	public AudioClipData tutorialSlideIn;
	public AudioClipData uiPress;
	public AudioClipData uiRelease;
	public AudioClipData uiClick;
	public AudioClipData uiHoverOver;
	public AudioClipData uiHoverOut;

	public AudioClipData objectDragging;
	public AudioClipData objectCollision;
	public AudioClipData objectRotate;

	public AudioClipData	trackActivated;
	public AudioClipData	turntableActivated;

	public AudioClipData	starTrailStart;

	public AudioClipData	switchOff;
	public AudioClipData	switchOn;

	public AudioClipData	pressurePadDown;
	public AudioClipData	pressurePadUp;

	public AudioClipData	endOfLevelLoop;
	public AudioClipData	endOfLevelCut;

	public AudioClipData	targetActivate;
	public AudioClipData	targetDeactivate;

	public AudioClipData	achievementUnlocked;
	public AudioClipData	challengeLevelUnlocked;

	public AudioClipData	packUnlocked;

	public AudioClipData	wipeOpen;
	public AudioClipData	wipeCloseReload;
	public AudioClipData	wipeCloseLoseStart;
	public AudioClipData	wipeCloseLoseEnd;

	public AudioClipData	fireworkLaunch;
	public AudioClipData	fireworkExplode;

	public AudioClipData	bookOpen;
	public AudioClipData	bookClose;

	/// <summary>
	/// Has one curve per AudioClipData.AudioCategory value. Enumerable.Repeat yields the same
	/// reference each time, so in the default array every slot holds the same AnimationCurve
	/// object.
	/// </summary>
	public AnimationCurve[] sfxOverlapCurves = Enumerable.Repeat( new AnimationCurve(), System.Enum.GetValues( typeof( AudioClipData.AudioCategory ) ).Length ).ToArray();

	private static GameParameters _instance = null;
	/// <summary>
	/// Loads the asset at Resources path "GameParameters" on first access and reuses it after that;
	/// if no such asset exists, Resources.Load gives null and the property returns null.
	/// </summary>
	public static GameParameters instance {
		get {
			if( _instance == null )
				_instance = (GameParameters)Resources.Load( "GameParameters", typeof( GameParameters ) );
			return _instance;
		}
	}

	/// <summary>
	/// Example: pack 2, level 5 that is not a challenge level gives "2 - 5"; a challenge level
	/// instead gives the localized "Challenge_level_name" text, a space and BuildParameters'
	/// challenge number for that pack and level.
	/// </summary>
	public string GetLevelNumberString( int pack, int lvl ) { 
		if( BuildParameters.instance.isChallengeLevel(pack, lvl) )
			return string.Format( "{0} {1}", LocalizationSettings.GetText( "Challenge_level_name" ), BuildParameters.instance.challengeLevelNumber(pack, lvl));
		return string.Format("{0} - {1}", pack, lvl);
	}

	/// <summary>
	/// The theme's localized name is looked up under the key "Theme_" plus the enum member's name,
	/// and is joined to the level label with a space.
	/// </summary>
	public string GetLocalisedLevelNumberString( ThemeSelect.ThemeId themeName, int pack, int lvl ) { 
		string start =  LocalizationSettings.GetText( "Theme_" + themeName.ToString() );
		return start + " " + GetLevelNumberString(pack, lvl);
	}

	/// <summary>
	/// Example: with the default levelTextSheet, a theme member named X gives the sheet name
	/// "LevelText_X".
	/// </summary>
	public string GetThemeTextSheetName( ThemeSelect.ThemeId theme ) { 
		return levelTextSheet + "_" + theme.ToString();
	}

	public string miscSheet = "Misc";
	public string levelTextSheet = "LevelText";
	public string achievementSheet = "Achievements";
}
