/*
 * Posts a progress message with a store link and reports the outcome through notifications.
 * OnClick arms a single retry and calls PostMessage. PostMessage sets the shared
 * postingSocialSharing flag, builds text from messageType and the theme id, and posts with
 * OnPostCompleted as the callback. Plugin failure events, subscribed in Awake, all funnel into
 * OnShareFailed, which acts only while that flag is set. A post error logs out and reposts once,
 * and a second error is shown to the player.
 */
using System;
using Prime31;
using UnityEngine;

public class FacebookButton : MonoBehaviour
{
    /// <summary>
    /// Allows one retry: it is set by OnClick and cleared before the repost or on a login error.
    /// </summary>
    private bool postAfterLogin;
    public FacebookButton.MessageType messageType;

    public FacebookButton()
    {
    }

    private void Awake()
    {
        // Each instance starts logged out before it listens for failure events.
        FacebookCombo.logout();
        FacebookManager.loginFailedEvent += new Action<P31Error>(this.OnLoginFailed);
        FacebookManager.graphRequestFailedEvent += new Action<P31Error>(this.OnGraphRequestFailed);
        FacebookManager.reauthorizationFailedEvent += new Action<P31Error>(this.OnReauthorizationFailed);
    }

    private void UnsubscribeEvents()
    {
        // Fresh delegates for the same method and instance compare equal, so these remove the
        // handlers Awake added.
        FacebookManager.loginFailedEvent -= new Action<P31Error>(this.OnLoginFailed);
        FacebookManager.graphRequestFailedEvent -= new Action<P31Error>(this.OnGraphRequestFailed);
        FacebookManager.reauthorizationFailedEvent -= new Action<P31Error>(this.OnReauthorizationFailed);
    }

    private void OnLoginFailed(P31Error error)
    {
        this.OnShareFailed();
    }

    private void OnGraphRequestFailed(P31Error error)
    {
        this.OnShareFailed();
    }

    private void OnReauthorizationFailed(P31Error error)
    {
        this.OnShareFailed();
    }

    private void OnShareFailed()
    {
        // Failure events raised while no share is pending are ignored, so a stray plugin error
        // shows no message.
        if (!Globals.instance.postingSocialSharing)
        {
            return;
        }
        Globals.instance.postingSocialSharing = false;
        Globals.instance.notificationManager.HideTop();
        Globals.instance.notificationManager.ShowModal(LocalizationSettings.GetText("Share_failed"));
        FacebookCombo.logout();
    }

    private void OnPostCompleted(string error, object result)
    {
        Globals.instance.postingSocialSharing = false;
        Globals.instance.notificationManager.HideTop();
        if (!string.IsNullOrEmpty(error))
        {
            FacebookCombo.logout();
            // For example, a click sets the flag; the first error clears it and reposts; a second
            // error lands in the else branch and is shown.
            if (this.postAfterLogin)
            {
                this.postAfterLogin = false;
                this.PostMessage();
            }
            else
            {
                Globals.instance.notificationManager.ShowModal(error);
                Debug.LogError("Error " + error);
            }
        }
        else
        {
            Globals.instance.notificationManager.ShowTop(LocalizationSettings.GetText("Share_posted"), 1f, null);
            Debug.Log(result);
        }
    }

    private void OnLoginCompleted(string message, object error)
    {
        if (error != null)
        {
            this.postAfterLogin = false;
            Globals.instance.notificationManager.ShowModal(error.ToString());
            Debug.LogError("Login Error " + error);
        }
        else
        {
            this.PostMessage();
        }
    }

    public void OnClick()
    {
        // Blocks a second click while a post is in flight; the completion or failure paths clear
        // the flag.
        if (Globals.instance.postingSocialSharing)
        {
            return;
        }
        this.postAfterLogin = true;
        this.PostMessage();
    }

    private void PostMessage()
    {
        Globals.instance.postingSocialSharing = true;
        Globals.instance.notificationManager.ShowTop(LocalizationSettings.GetText("Share_login"), 0f, null);
        string text = string.Empty;
        PlayerProfile playerProfile = ProfileManager.instance.playerProfile;
        int currentStars = playerProfile.GetEarnedStarsTotal();
        string id = ThemeSelect.GetTheme().ToString();
        // Keys join a prefix with the theme id's string, so PACK_SCREEN reads Facebook_message_
        // followed by that id; a type matching no case posts empty text.
        switch (this.messageType)
        {
            case FacebookButton.MessageType.PACK_SCREEN:
                text = LocalizationSettings.GetText("Facebook_message_" + id);
                // STAR_COUNT is replaced by the number that playerProfile.GetEarnedStarsTotal() returned.
                text = text.Replace("STAR_COUNT", currentStars.ToString());
                break;
            case FacebookButton.MessageType.WIN_LEVELS_SCREEN:
                text = LocalizationSettings.GetText("Facebook_message_win_" + id);
                break;
            case FacebookButton.MessageType.WIN_UNLOCK_SCREEN:
                text = LocalizationSettings.GetText("Facebook_message_unlock_" + id);
                break;
            case FacebookButton.MessageType.WIN_CHAMPION_SCREEN:
                text = LocalizationSettings.GetText("Facebook_message_champion_" + id);
                break;
            case FacebookButton.MessageType.WHATS_NEW:
                text = LocalizationSettings.GetText("Facebook_whats_new");
                break;
            case FacebookButton.MessageType.SHARE_UNLOCK:
                if (ProfileManager.instance.playerProfile.shareLevelsUnlocked)
                {
                    text = LocalizationSettings.GetText("Facebook_share_unlocked");
                }
                else
                {
                    text = LocalizationSettings.GetText("Facebook_share_unlock");
                }
                break;
            case FacebookButton.MessageType.WIN_LITE:
                text = LocalizationSettings.GetText("Facebook_win_lite");
                break;
        }
        Facebook.instance.postMessageWithLink(text, "https://play.google.com/store/apps/details?id=com.rennovo.lightinthedark", LocalizationSettings.GetText("Facebook_link_name"), new Action<string, object>(this.OnPostCompleted));
        Analytics.LogDesignEvent("sharing:screenshot:facebook");
    }

    /// <summary>
    /// Unity stores messageType as the enum's integer, so reordering or inserting members changes
    /// what existing buttons post.
    /// </summary>
    public enum MessageType
    {
        PACK_SCREEN,
        WIN_LEVELS_SCREEN,
        WIN_UNLOCK_SCREEN,
        WIN_CHAMPION_SCREEN,
        WHATS_NEW,
        SHARE_UNLOCK,
        WIN_LITE
    }
}
