/*
 * Draws one level icon on the level select grid and starts that level on click. UpdateContents
 * sets the label, the filled or empty star markers, and the locked, unlocked or challenge-locked
 * container from the star count it is given. It also unlocks a challenge level on the spot when
 * the star total passed in already meets the requirement. OnClick loads the level directly, or
 * loads the level's cutscene first when the cutscene manager names one.
 */
using UnityEngine;

///////////////////////////////////////////////////////////////////////////////
//
//	LevelIcon
//
///////////////////////////////////////////////////////////////////////////////

public class LevelIcon : MonoBehaviour 
{
// Public Properties _________________________________________________________

	public ShadowLabel levelLabel;
	
	/// <summary>
	/// Set per icon; LevelSelect reads it to fetch stars and the transition slot.
	/// </summary>
	public int levelNumber;
	
	public UISprite[] starSprites;
	
	public UISprite lockedContainer;
	
	public UISprite unlockedContainer;
	
	public ShadowLabel starsToUnlock;
	
	public UISprite challengeLockedContainer;
	
// Public Methods ____________________________________________________________

	public void UpdateContents (int numStars, int starsOverride = -1)
	{
		BuildParameters buildParametersRef = BuildParameters.instance;
		
		int packNumber = PackSelect.GetSelectedPackNumber();
		
		int challengeStarsNeeded = buildParametersRef.getStarsToUnlockChallengeLevel(packNumber, levelNumber);
		
		bool challenge = buildParametersRef.isChallengeLevel(packNumber, levelNumber);
		
		// A challenge level counts as unlockable only when it has a positive star requirement.
		bool challengeUnlockable = challenge && challengeStarsNeeded > 0;
		
		// Challenge levels show their challenge number instead of levelNumber.
		levelLabel.SetText((challenge ? buildParametersRef.challengeLevelNumber(packNumber, levelNumber) : levelNumber).ToString());
		
		int starIndex;
		
		// The first numStars markers are filled and the rest empty; a negative numStars fills
		// none.
		for (starIndex = 0; starIndex < numStars; starIndex++) 
		{
			starSprites[starIndex].spriteName = "star_small";
		}
		
		for (; starIndex < starSprites.Length; starIndex++) 
		{
			starSprites[starIndex].spriteName = challenge ? "star_challenge_empty_marker" : "star_empty_marker";
		}
		
		// A numStars of -2 marks the level locked; the starsOverride default of -1 never unlocks.
		bool locked = (numStars == -2);
		
		// A star total that meets the requirement, for example 42 against 30, unlocks the level in
		// the profile and shows it unlocked, with an error logged reporting the mismatch.
		if (locked && 
			challengeUnlockable && 
			starsOverride >= challengeStarsNeeded && 
			starsOverride >= 0)
		{
			// Unlock
			ProfileManager.instance.playerProfile.UnlockChallengeLevel(ThemeSelect.GetTheme(),packNumber, levelNumber);
			locked = false;
			Debug.LogError("LevelIcon: Level " + packNumber + "-" + levelNumber + " was locked although the player has " + starsOverride + "/" + challengeStarsNeeded + " stars");
		}
		
		// Aztec Special-case
		locked = locked || (levelNumber == 6 && !ThemeSelect.ThemeIsUnlocked());
		
		// Level 6 also stays locked while its theme is locked (Aztec unbought). A locked level that is an
		// unlockable challenge gets the challenge-locked container; any other locked level gets
		// the plain one.
		unlockedContainer.gameObject.SetActive(!locked);
		lockedContainer.gameObject.SetActive(locked && !challengeUnlockable);
		challengeLockedContainer.gameObject.SetActive(locked && challengeUnlockable);
		
		// GetComponentsInChildren lists the container's own sprite first, so index 1 is the first
		// sprite below it.
		lockedContainer.GetComponentsInChildren<UISprite>(true)[1].spriteName = challenge ? "lock_challenge" : "lock";
		
		string lvlContSprite = challenge ? "level_challenge_enabled" : "level_enabled";
		unlockedContainer.GetComponent<UISprite>().spriteName = lvlContSprite;
		unlockedContainer.GetComponent<UIButton>().normalSprite = lvlContSprite;
		unlockedContainer.GetComponentsInChildren<UISprite>(true)[1].spriteName = challenge ? "rating_challenge_levelselect_tab" : "rating_levelselect_tab";
		
		// The needed count is shown only for unlockable challenge levels, and only when the label
		// exists.
		if (starsToUnlock != null && challengeUnlockable)
		{			
			starsToUnlock.SetText(challengeStarsNeeded.ToString());
		}
	}

	/// <summary>
	/// When a cutscene exists it loads in place of the level, loadingCutscene is set, and
	/// backgrounds are deactivated.
	/// </summary>
	public void OnClick()
	{
		// Pass through info from parent to set up the right game loading.
		ThemeSelect.ThemeId theme = ThemeSelect.GetTheme();
		
		int packNumber = PackSelect.GetSelectedPackNumber();
		
		string levelName = LevelDatabase.instance.GetLevel(theme, packNumber, levelNumber);
		
		if (string.IsNullOrEmpty(levelName))
		{
			Debug.Log("Invalid level name: " + levelName);
		}
		else
		{
			Debug.Log("Loading level: " + levelName);
			
			LevelSelect.levelSelected = levelNumber;
		
			UISwitchManager.instance.ClearSceneStack();
			
			string cutscene = CutsceneManager.instance.GetCutsceneName(theme, packNumber, levelNumber);
			
			if (string.IsNullOrEmpty(cutscene))
			{
				LevelManager.instance.LoadLevel(levelName);
			}
			else
			{
				Debug.Log("Loading Cutscene: " + cutscene + " for level: " + levelName);
				
				LevelManager.instance.loadingCutscene = true;
				Application.LoadLevel(cutscene);
				
				UISwitchManager.instance.DeactivateBackgrounds();
			}
		}
	}
}
