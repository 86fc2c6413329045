/*
 * Logs remaining hints to analytics, then replaces the whole scene stack with theme select.
 */
using UnityEngine;

public class HomeButton : MonoBehaviour 
{
	
	private void OnClick()
	{
		LevelManager.instance.PopulateHintsRemainingInAnalytics();
		
		UISwitchManager uiSwitchManagerRef = UISwitchManager.instance;
		
		uiSwitchManagerRef.ClearSceneStack();
		uiSwitchManagerRef.PushScene(UISwitchManager.Scene.ThemeSelect);
	}
}
