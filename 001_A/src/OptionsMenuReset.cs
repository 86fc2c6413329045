using UnityEngine;
using System.Collections.Generic;

public class OptionsMenuReset : MonoBehaviour {
	
	public ShadowLabel pageTitle;	
	public ShadowLabel resetTitle;
	public ShadowLabel resetButtonLabel;
	public ShadowLabel resetHint;

	private float lastResetPressTime;
	
	// Awake
	void Awake()
	{
		transform.localPosition = new Vector3(0, 0, transform.localPosition.z);

		pageTitle.SetText(LocalizationSettings.GetText("Options_Title_Reset"));
		resetTitle.SetText(LocalizationSettings.GetText("Options_Reset_Title"));
	}

	//update
	void Update()
	{
		UpdateResetTimer();
	}
	
	//OnEnable
	void OnEnable()
	{		
		resetButtonLabel.SetText(LocalizationSettings.GetText("Options_Button_Reset"));
		resetHint.SetText(LocalizationSettings.GetText("Options_Reset_Hint"));
		
		//reset states
		lastResetPressTime = -1f;
	}
	
	// Reset
	
	//reset update, update texts and check exit time
	void UpdateResetTimer()
	{
		if(lastResetPressTime < 0 )
		{
			resetHint.SetText(LocalizationSettings.GetText("Options_Reset_Hint"));
		}
		else
		{
			if((Time.realtimeSinceStartup - lastResetPressTime) > 3)
			{
				resetHint.SetText(LocalizationSettings.GetText("Options_Reset_Hint_Reset"));
			}
			else if((Time.realtimeSinceStartup - lastResetPressTime) > 2)
			{
				resetHint.SetText(LocalizationSettings.GetText("Options_Reset_Hint_One"));
			}
			else if((Time.realtimeSinceStartup - lastResetPressTime) > 1)
			{
				resetHint.SetText(LocalizationSettings.GetText("Options_Reset_Hint_Two"));
			}
			else if((Time.realtimeSinceStartup - lastResetPressTime) > 0)
			{
				resetHint.SetText(LocalizationSettings.GetText("Options_Reset_Hint_Three"));
			}
		}
	}
	
	//on reset touch start, start hold reset timer
	public void OnResetPress()
	{
		lastResetPressTime = Time.realtimeSinceStartup;
	}
	
	//on reset touch end, if held long enough reset the profile,
	//keeping hints and purchases
	public void OnResetRelease()
	{
		if(lastResetPressTime >= 0 && (Time.realtimeSinceStartup - lastResetPressTime) > 3)
		{
			//get stuff to persist after a reset
			int hints = ProfileManager.instance.playerProfile.availableHints;
			List<long> egUnlockPacks = ProfileManager.instance.playerProfile.egyptDB.unlockedPacks;
			List<long> azUnlockPacks = ProfileManager.instance.playerProfile.aztecDB.unlockedPacks;
			bool azUnlockTheme = ProfileManager.instance.playerProfile.themeAztecUnlocked;
			
			//cancel current requests
			Notifications.instance.CancelAllNotifications();
			
			//delete currently saved level and profile
			ProfileManager.instance.DeleteFile("autosave.LITDSavedGame");
			ProfileManager.instance.DeleteFile();
			
			//clear
			ThemeSelect.profileLoaded = false;
			ProfileManager.instance.Clear();
			
			//restore hints and purchases
			ProfileManager.instance.playerProfile.availableHints = Mathf.Max(3, hints);
			ProfileManager.instance.playerProfile.egyptDB.unlockedPacks = egUnlockPacks;
			ProfileManager.instance.playerProfile.aztecDB.unlockedPacks = azUnlockPacks;
			ProfileManager.instance.playerProfile.themeAztecUnlocked = azUnlockTheme;
			
			//validate purchase receipts
			Notifications.instance.ValidateReceipts();
			
			//reset theme select to the default theme
			ThemeSelect.SetTheme(ThemeSelect.defaultTheme);
			ThemeSelect.SetColourMode(ThemeSelect.GetTheme());
			
			//reset achievements
			AchievementManager.ResetAllAchievements();
			
			//reset uniRate
			UniRate.Instance.Reset();
			
			//save profile
			ProfileManager.instance.SaveAllPlayerProfiles();
			
			//return to theme select
			UISwitchManager.instance.ClearSceneStack();
			UISwitchManager.instance.PushScene(UISwitchManager.Scene.ThemeSelect, false);			
		}

		//reset reset timer
		lastResetPressTime = -1;
	}
}
