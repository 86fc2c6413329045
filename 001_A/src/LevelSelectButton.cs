/*
 * Leaves the level for pack selection after logging remaining hints, choosing the challenge or
 * normal pack select from the current pack.
 */
using UnityEngine;

public class LevelSelectButton : MonoBehaviour 
{
	
	private void OnClick()
	{
		LevelManager.instance.PopulateHintsRemainingInAnalytics();
		
		// Probably back to the level select screen.
		UISwitchManager uiSwitchManagerRef = UISwitchManager.instance;
		
		uiSwitchManagerRef.ClearSceneStack();
		
		// A congratulations screen, when one is shown, takes the place of pack select.
		if (uiSwitchManagerRef.CheckCongratulationsScreens())
		{
			return;
		}

		
		UISwitchManager.Scene packSelectToPush = BuildParameters.instance.isChallengePack(PackSelect.GetSelectedPackNumber()) ?
													UISwitchManager.Scene.LevelSelectChallengePack :
													UISwitchManager.Scene.PackSelect;
		
		uiSwitchManagerRef.PushScene(packSelectToPush);
	}
}
