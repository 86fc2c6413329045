/*
 * Posts a localized Twitter status update for the current theme and screen when the button is
 * clicked. OnClick sets the shared Globals.postingSocialSharing flag to block repeat taps. It then
 * either opens the login dialog or calls LoginSucceeded directly if a session exists.
 * LoginSucceeded builds the message and posts it. The outcome arrives through the TwitterManager
 * events, whose handlers hide the progress notice, show the result, clear the flag and log out.
 */
using UnityEngine;

// Twitter sharing button


public class TwitterButton : MonoBehaviour
{
    /// <summary>
    /// Chooses which message family LoginSucceeded builds; the enum is shared with the Facebook
    /// button.
    /// </summary>
    public FacebookButton.MessageType messageType;

	
	// Subscribe to manager's events
	void OnEnable()
	{
		// The manager's events are static, so handlers are added here and removed in OnDisable;
		// without the removal, a disabled button would still react and each re-enable would stack
		// another handler.
		TwitterManager.loginSucceededEvent += LoginSucceeded;
		TwitterManager.loginFailedEvent += LoginFailed;
		TwitterManager.requestDidFinishEvent += RequestDidFinishEvent;
		TwitterManager.requestDidFailEvent += RequestDidFailEvent;
	}
	
	void OnDisable()
	{
		TwitterManager.loginSucceededEvent -= LoginSucceeded;
		TwitterManager.loginFailedEvent -= LoginFailed;
		TwitterManager.requestDidFinishEvent -= RequestDidFinishEvent;
		TwitterManager.requestDidFailEvent -= RequestDidFailEvent;
	}

    public void OnClick()
    { 
		// protect multi-tap.
		if (Globals.instance.postingSocialSharing == true)
			return;
		
		// Set before anything else so a second tap during login or posting returns at once; only
		// LoginFailed, RequestDidFailEvent and RequestDidFinishEvent clear it.
		Globals.instance.postingSocialSharing = true;
		
		// attempt to share
		Globals.instance.notificationManager.ShowTop(LocalizationSettings.GetText("Share_login"), 15f, null);		// 15 seconds.
		
		TwitterCombo.init("YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET");
		
		if (!TwitterCombo.isLoggedIn())
			TwitterCombo.showLoginDialog();
		else
			LoginSucceeded(TwitterCombo.loggedInUsername());
		
		
		Localytics.TagEvent("sharing:screenshot:twitter");
    }
	
	private void LoginSucceeded(string username)
	{    
		Globals.instance.notificationManager.HideTop();
		Globals.instance.notificationManager.ShowTop(LocalizationSettings.GetText("Share_posting"), 0f, null);
        string message = string.Empty;
        string platform = "_ANDROID";


        PlayerProfile profile = ProfileManager.instance.playerProfile;

        int starCount = profile.GetEarnedStarsTotal();
        string themeString = ThemeSelect.GetTheme().ToString();

        // Keys combine a prefix, the theme enum name and the platform suffix. A pack screen shared
        // under Egypt looks up "Twitter_message_Egypt_ANDROID", then replaces STAR_COUNT with the
        // earned star total. A message type with no case here leaves message empty.
        switch (messageType)
        {
            case FacebookButton.MessageType.PACK_SCREEN:
                message = LocalizationSettings.GetText("Twitter_message_" + themeString + platform);
                message = message.Replace("STAR_COUNT", starCount.ToString());
                break;
            case FacebookButton.MessageType.WIN_LEVELS_SCREEN:
                message = LocalizationSettings.GetText("Twitter_message_win_" + themeString + platform);
                break;
            case FacebookButton.MessageType.WIN_UNLOCK_SCREEN:
                message = LocalizationSettings.GetText("Twitter_message_unlock_" + themeString + platform);
                break;
            case FacebookButton.MessageType.WIN_CHAMPION_SCREEN:
                message = LocalizationSettings.GetText("Twitter_message_champion_" + themeString + platform);
                break;
            case FacebookButton.MessageType.WHATS_NEW:
                message = LocalizationSettings.GetText("Twitter_message_whats_new" + platform);
                break;
            case FacebookButton.MessageType.SHARE_UNLOCK:
                if (profile.shareLevelsUnlocked)
                    message = LocalizationSettings.GetText("Twitter_share_unlocked" + platform);
                else
                    message = LocalizationSettings.GetText("Twitter_share_unlock" + platform);
                break;
            case FacebookButton.MessageType.WIN_LITE:
                message = LocalizationSettings.GetText("Twitter_message_win_lite" + platform);
			break;
		}
		TwitterCombo.postStatusUpdate(message);
	}
	
	void LoginFailed(string error)
	{
		Globals.instance.notificationManager.HideTop();
		Globals.instance.notificationManager.ShowModal(LocalizationSettings.GetText("Share_failed"));
		Debug.LogWarning("Twitter login failed: " + error);
		Globals.instance.postingSocialSharing = false;
		// Logging out after every outcome means the next click shows the login dialog again rather
		// than reusing the session.
		TwitterCombo.logout();	
	}
	
	private void RequestDidFailEvent(string error)
	{
		Debug.LogWarning("Twitter requestDidFailEvent: " + error);
		Globals.instance.notificationManager.HideTop();
		Globals.instance.notificationManager.ShowModal(LocalizationSettings.GetText("Share_failed"));
		Globals.instance.postingSocialSharing = false;
		TwitterCombo.logout();
	}
	
	private void RequestDidFinishEvent(object result)
	{
		Globals.instance.notificationManager.HideTop();
		Globals.instance.notificationManager.ShowTop(LocalizationSettings.GetText("Share_posted"), 1f, null);
		Globals.instance.postingSocialSharing = false;
		TwitterCombo.logout();
		if (result != null)
		{
			Debug.Log("TwitterrequestDidFinishEvent");
		}
	}

}
