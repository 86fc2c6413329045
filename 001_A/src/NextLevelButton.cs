/*
 * Handles the next level button. After setting game music and clearing the scene stack, it either
 * shows the trial tutorial once, runs any pending congratulations screens, or plays the next
 * level.
 */
using UnityEngine;

public class NextLevelButton : MonoBehaviour 
{
	// Hack Bools For Showing Trial Message At Appropriate Times.
	private static bool triedFreeRockForFirstTime = false;
	
	void OnClick()
	{
		// Set music to game level
		MusicController.instance.musicState = MusicController.MusicState.MUSIC_GAME;
		
		UISwitchManager uiSwitchManagerRef = UISwitchManager.instance;
		
		uiSwitchManagerRef.ClearSceneStack ();

		// Check If we are at the end of a trial level.
		int starsToNextChallengeLevel = LevelManager.instance.starsToNextChallengeLevel;
		int nextChallengeLevelUnlocked = LevelManager.instance.nextChallengeLevelUnlocked;
		int nextChallengeLevelUnlockedInPack = LevelManager.instance.nextChallengeLevelUnlockedInPack;
		
		// Shows the trial tutorial over an undisplayed end-of-level screen when no stars remain,
		// the unlocked level is normalLevelsPerPack + 1, and its pack value is 1. The static flag
		// limits this to once per run.
		if (starsToNextChallengeLevel <= 0 
			&& nextChallengeLevelUnlocked == BuildParameters.instance.normalLevelsPerPack + 1
			&& nextChallengeLevelUnlockedInPack == 1
			&& !triedFreeRockForFirstTime)
		{
				// Back to the End of Level Screen because they've only just gotten here.
				UISwitchManager.instance.PushSceneNoDisplay(UISwitchManager.Scene.EndOfLevel);
				TutorialPanelManager.instance.ShowPanel (TutorialPanelManager.TutorialPanelID.Tut25Trial);
				triedFreeRockForFirstTime = true;
				
				return;	
		}
			
		PlayerProfile playerProfileRef = ProfileManager.instance.playerProfile;
		
		// Lite uses slot 0 of the congratulation arrays; other themes index by their enum value.
		int theme = ThemeSelect.GetTheme() == ThemeSelect.ThemeId.Lite ? 0 : (int)ThemeSelect.GetTheme();
		
		// Any congratulation flag still at zero sends the player to those screens instead of the
		// next level.
		if (playerProfileRef.displayCongratLevels[theme] == 0 || playerProfileRef.displayCongratUnlock[theme] == 0 || playerProfileRef.displayCongratChampion[theme] == 0)
		{
			LevelManager.instance.PopulateHintsRemainingInAnalytics();
			
			uiSwitchManagerRef.CheckCongratulationsScreens();
		}
		else
		{
			// Next / Loop The Game
			LevelManager.instance.GoToNextLevel();
		}
	}
}
