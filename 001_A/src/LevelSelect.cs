/*
 * Prepares the level select grid each time it is enabled. It titles the pack, refreshes every
 * child LevelIcon from the player's stars, staggers each icon's transition tween by its slot,
 * updates the stars-unlocked display, and shows or hides the Aztec purchase overlay. levelSelected
 * is the static record of the chosen level, which icons and buttons set before loading.
 * NormalLevelToTransitionLevel gives each level its slot in the transition order.
 */
using UnityEngine;

///////////////////////////////////////////////////////////////////////////////
//
//	LevelSelect
//
///////////////////////////////////////////////////////////////////////////////

public class LevelSelect : MonoBehaviour 
{
// Public Properties _________________________________________________________

	public ShadowLabel packLabel;
	
	public StarsUnlocked starsUnlocked;
	
	public UISprite tryBackground;
	
	public UISprite tryForeground;
	
	// Public Methods ____________________________________________________________

	static public int levelSelected = -1;
	
	protected virtual void OnEnable()
	{
		transform.localPosition = Vector3.zero; 
	
		// With no theme selected, only the position is reset.
		if (ThemeSelect.themeSelected == ThemeSelect.ThemeId.None)
			return;
	
		// The title key is the theme name, an underscore and the pack key, for example
		// Aztec_Pack_02.
		if(!string.IsNullOrEmpty(PackSelect.packKeySelected))
			packLabel.SetText(LocalizationSettings.GetText(ThemeSelect.GetTheme() + "_" + PackSelect.packKeySelected));
		
		PlayerProfile playerProfileRef = ProfileManager.instance.playerProfile;
		
		int packNumber = PackSelect.GetSelectedPackNumber();	
		
		bool transInTransitions = Application.loadedLevel > 2;	// The first time you show this screen, don't not transition in
		
		int transPerStagger = BuildParameters.instance.levelsPerPack;
		
		
		
		// The profile's total earned stars goes to every icon as the override, so any challenge
		// level that total qualifies for is unlocked while drawing.
		int starsEarned = playerProfileRef.GetEarnedStarsTotal();
		foreach (LevelIcon levelIcon in GetComponentsInChildren<LevelIcon>())
		{
			int normalLevelNumber = levelIcon.levelNumber;
			int transNumber = NormalLevelToTransitionLevel(packNumber, normalLevelNumber);
			
			levelIcon.UpdateContents(playerProfileRef.NumStarsLevel(normalLevelNumber), starsEarned);
			
			// Figure out the state transition.
			TransitionTween treeTransition = levelIcon.GetComponent<TransitionTween>();
			
			// Icons enter 0.025 s apart in slot order and leave 0.01 s apart in reverse. With 24
			// levels per pack, slot 7 waits 0.175 s (plus 0.4 when transitioning in) and 0.17 s on
			// the way out.
			treeTransition.delayIn = (transNumber * 0.025f) + (transInTransitions ? 0.4f : 0.0f);
			treeTransition.delayOut = (transPerStagger - transNumber) * 0.01f;
		}
		
		starsUnlocked.SetStars(starsEarned, PlayerProfile.GetNumStarsToUnlockChallengeMode());
		
		// A null tryBackground skips the overlay. In the Aztec theme without the unlock, both
		// parts show with the buy text; otherwise both are hidden.
		if (tryBackground != null)
		{
			// Check to see if we are in aztec theme. If we are then check to see if aztec
			// theme is unlocked. If it is not unlocked hide the first four levels.
			// If it it is unlocked make sure the levels are not hidden.
			if (ThemeSelect.GetTheme () == ThemeSelect.ThemeId.Aztec && !playerProfileRef.themeAztecUnlocked)
			{
				// Aztec Isn't Unlocked. Get The Try Labels Set Correctly And Display The Lock.
				tryBackground.gameObject.SetActive(true);
				tryForeground.gameObject.SetActive(true);
				
				// Buy The Theme Text.
				tryForeground.GetComponentsInChildren<ShadowLabel>()[0].SetText(LocalizationSettings.GetText("Menu_BuyToUnlockLevels"));
			}
			else
			{
				tryBackground.gameObject.SetActive(false);
				tryForeground.gameObject.SetActive(false);
			}
		}
	}
	
	static public int GetSelectedLevel()
	{
		return levelSelected;	
	}
	
	/// <summary>
	/// Challenge packs keep their order. Elsewhere, levels 1 to 20 fill slots in groups of five,
	/// skipping 6, 12, 18 and 24, which go to levels 21 to 24; any other number gives -1.
	/// </summary>
	static public int NormalLevelToTransitionLevel (int packNum, int normalLevelNum)
	{
		if (BuildParameters.instance.isChallengePack(packNum))
			return normalLevelNum;
		
		switch(normalLevelNum)
		{
		case 1:
			return 1;
		case 2:
			return 2; 
		case 3:
			return 3;
		case 4:
			return 4;
		case 5:
			return 5;
		case 6:
			return 7;
		case 7:
			return 8;
		case 8:
			return 9;
		case 9:
			return 10;
		case 10:
			 return 11;
		case 11:
			return 13;
		case 12:
			return 14;
		case 13:
			return 15;
		case 14:
			return 16;
		case 15:
			return 17;
		case 16:
			return 19;
		case 17:
			return 20;
		case 18:
			return 21;
		case 19:
			return 22;
		case 20:
			return 23;
		case 21:
			return 6;
		case 22:
			return 12;
		case 23:
			return 18;
		case 24:
			return 24;
		default:
			return -1;
		}
	}
	
	public void OnBuyToUnlock()
	{
		UISwitchManager.instance.PushScene(UISwitchManager.Scene.BuyAztecRuins);
	}
	
	public static int firstPayedLevel = 0; // the level that has the rock that forces the user to pay for aztec to continue, the one designer want you to buy before playing aztec theme.
}
