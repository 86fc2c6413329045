/*
 * Maps the back action, from a click or the Escape key, to a scene change based on the current
 * scene. Submenus return to their parent menu, and level screens return to pack select. The final
 * congratulations go to credits. Theme select ignores it, and any other scene pops the scene
 * stack.
 */
using UnityEngine;

public class BackButton : MonoBehaviour {
	
	void OnClick()
	{
		UISwitchManager uism = UISwitchManager.instance;
		
		
		// The tutorial-closed event is sent before popping, while currentScene is still Tutorial,
		// so listeners see the close before the scene changes.
		if (uism.currentScene == UISwitchManager.Scene.Tutorial) {
			TutorialManager.instance.TutorialNotifier(TutorialEvent.Type.TutorialPanelClosed, 0);
		}
		
		switch (uism.currentScene) {
		case UISwitchManager.Scene.Tutorial:
			uism.PopScene ();
			break;
		case UISwitchManager.Scene.PackSelect:
		case UISwitchManager.Scene.LevelSelectLite:
		case UISwitchManager.Scene.OptionsMenu:
		case UISwitchManager.Scene.AchievementsMenu:
		case UISwitchManager.Scene.WhatsNew:
			uism.SwitchScene(UISwitchManager.Scene.ThemeSelect, false);
			break;
		case UISwitchManager.Scene.Credits:
		case UISwitchManager.Scene.OptionsMenuAdvanced:
		case UISwitchManager.Scene.OptionsMenuColorBlind:
		case UISwitchManager.Scene.OptionsMenuLanguage:
            uism.SwitchScene(UISwitchManager.Scene.OptionsMenu, false);
            break;
        case UISwitchManager.Scene.OptionsMenuReset:
            uism.SwitchScene(UISwitchManager.Scene.OptionsMenuAdvanced, false);
            break;
        case UISwitchManager.Scene.HintMenu:
            // The hint menu handles its own back navigation.
            uism.hintPanel.GetComponentInChildren<HintMenu>().OnBack();
            break;
		case UISwitchManager.Scene.LevelSelect:
		case UISwitchManager.Scene.LevelSelectChallengePack:
		case UISwitchManager.Scene.CongratulationsLevels:
		case UISwitchManager.Scene.CongratulationsUnlock:
			uism.SwitchScene(UISwitchManager.Scene.PackSelect, false);
			break;
		case UISwitchManager.Scene.CongratulationsChampion:
		case UISwitchManager.Scene.CongratulationsLite:
			uism.SwitchScene(UISwitchManager.Scene.Credits, false);
			// Leaving either final congratulations screen by back shows the credits and unlocks
			// the viewed-credits achievement.
			AchievementManager.Unlock("viewed_credits");
			break;

		case UISwitchManager.Scene.BuyFullGame:
			// If theme select is in the stack, popping returns to the screen the buy page was
			// opened from; otherwise the player goes to the Lite level select.
			if (uism.StackContainsScene(UISwitchManager.Scene.ThemeSelect))
				uism.PopScene(false);
			else
				uism.SwitchScene(UISwitchManager.Scene.LevelSelectLite, false);
			break;
		
		case UISwitchManager.Scene.BuyAztecRuins:
			uism.PopScene();
			break;
		
		case UISwitchManager.Scene.ThemeSelect:
			break;
		
		default:
			uism.PopScene ();
			break;
		
		}
	}
	
	void Update()
	{
		// In Unity the Escape key code also receives the Android back button.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			OnClick();
		}
	}
}
