/*
 * Connects the game to Google Play Games. On Start it activates the platform, maps each
 * achievement id to its Google id, and signs in unless the player earlier cancelled. A successful
 * sign-in loads server achievements into AchievementDatabase. Success and failure both end by
 * firing onAchievementsLoaded and marking the profile loaded. Unlock marks an achievement
 * completed locally, shows an in-game notice when the player is not signed in, and reports the
 * achievement, flagging it for a retry if the report fails.
 */
using UnityEngine;


using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class AchievementManager : MonoBehaviour 
{
	public delegate void AuthenticatedCallback();
	/// <summary>
	/// Fired once per sign-in attempt, either after achievements are merged or after sign-in fails.
	/// </summary>
	public static AuthenticatedCallback onAchievementsLoaded;
	
	
	private static AchievementManager _instance;
	
	
	public static AchievementManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = GeneralUtils.FindOrCreateInstance<AchievementManager>();
			}
			return _instance;			
		}
	}
	
	void Start()
	{
		PlayGamesPlatform.Activate();

		// update my achievement IDs with the ones from Google
		foreach (AchievementDatabase.AchievementData ad in AchievementDatabase.instance.achievements)
		{
			if (ad.ignore)
				continue;
			// The mapping key is the composed id, including any pack and level suffix, so Unlock
			// must be called with that same id.
			PlayGamesPlatform.Instance.AddIdMapping(ad.id, ad.google_id);
		}
		
		// Sign-in is always tried on a first session. After that, it is tried only if the saved
		// profile does not record a cancelled sign-in.
		if (ProfileManager.instance.isFirstSession || !ProfileManager.instance.playerProfile.cancelledAuthentication)
			Authenticate();
	}

	public void Authenticate()
	{
		// Cleared up front; ProcessAuthentication sets it again if this attempt fails.
		ProfileManager.instance.playerProfile.cancelledAuthentication = false;
		Social.localUser.Authenticate(ProcessAuthentication);
	}

	// This function gets called when Authenticate completes
	// Note that if the operation is successful, Social.localUser will contain data from the server. 
	public void ProcessAuthentication (bool success) 
	{
		// Syncs the options toggle with the outcome, using the first OptionsMenu under the panel,
		// including inactive ones.
		UISwitchManager.instance.
			optionsMenuPanel.GetComponentsInChildren<OptionsMenu>(true)[0].
			SetupSignOut(success, true);
		
		if (success) 
		{
			Debug.Log ("Authenticated, checking achievements");
			Social.LoadAchievements(ProcessLoadedAchievements);
		} else 
		{
			ProfileManager.instance.playerProfile.cancelledAuthentication = true;
			Debug.Log ("Failed to authenticate");
			if (onAchievementsLoaded != null)
				onAchievementsLoaded();
			ProfileManager.instance.MarkPlayerProfileAsLoaded();
		}
	}
	
	// This function gets called when the LoadAchievement call completes
	void ProcessLoadedAchievements (IAchievement[] serverAchievements) 
	{
		if (serverAchievements.Length > 0)
			Debug.Log ("Got " + serverAchievements.Length + " achievements");
		
		AchievementDatabase.instance.UpdateAchievementStatus(serverAchievements);
		if (onAchievementsLoaded != null)
			onAchievementsLoaded();
		ProfileManager.instance.MarkPlayerProfileAsLoaded();
	}
	
	
	
	
	public static bool IsAuthenticated()
	{
		// The cast relies on PlayGamesPlatform.Activate having run in Start.
		return ((PlayGamesPlatform)Social.Active).IsAuthenticated();
	}
	
	public static bool CancelledAuthentication()
	{
		return ProfileManager.instance.playerProfile.cancelledAuthentication;
	}
	
	// The list can be shown once the sign-in attempt has ended: signed in, or failed or cancelled.
	public static bool IsAchievementManagerReady()
	{
		return IsAuthenticated() || CancelledAuthentication();
	}
	
	// Game Center is Apple's service; this Google Play build has none.
	public static bool GameCenterAvailable()
	{
		return false;
	}
	
	
	public static void Unlock(string achievementId)
	{
		// Unknown ids and Lite-theme ids are ignored.
		if (!AchievementDatabase.instance.id2data.ContainsKey(achievementId))
			return;
			
		AchievementDatabase.AchievementData ad = AchievementDatabase.instance.id2data[achievementId];
		// Theme None unlocks under any theme; otherwise only the current theme's achievements
		// unlock.
		if ((ad.theme == ThemeSelect.ThemeId.None) || (ad.theme == ThemeSelect.GetTheme()))
		{
			if (!ad.completed)
			{
				ad.completed = true;
				// The in-game notice, which plays its sound through OnAchievementDisplay, is
				// queued only when the player is not signed in.
				if (!IsAuthenticated())
				{
					GameParameters gp = GameParameters.instance;
					
					Globals.instance.notificationManager.AddNotificationTop(LocalizationSettings.GetText("Achievement_Unlocked")+"\n"+LocalizationSettings.GetText(achievementId, gp.achievementSheet), 3.0f, OnAchievementDisplay);
				}
				Social.ReportProgress (achievementId, 100.0f, delegate(bool success) 
					{
						if (success)
						{
							Debug.Log ("Successfully reported achievement progress: "+achievementId);
						} else
						{
							// Picked up by UpdateAchievementStatus on the next successful
							// achievement load.
							ad.notReportedToGoogle = true;
							Debug.Log ("Failed to report achievement: "+achievementId);
						}
					});
			}
		}
	}
	
	public static void OnAchievementDisplay()
	{
		GameParameters gp = GameParameters.instance;
		AudioManager.instance.PlayOneShot(null, gp.achievementUnlocked);
	}
	
	public static void ResetAllAchievements()
	{
		// Clears only the local completion flags; nothing is sent to the service.
		AchievementDatabase.instance.Reset();
	}
}
