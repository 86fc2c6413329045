using UnityEngine;

public class OptionsMenu : MonoBehaviour {

	public ShadowLabel titleLabel;

	//labels
	public UIButton langButton;
	public UIButton creditsButton;
	public UIButton advancedButton;
	public UIButton colourBlindButton;
	public UIButton emailButton;
	public UIButton signoutButton;
	public ShadowLabel langText;
	public ShadowLabel creditsText;
	public ShadowLabel advText;
	public ShadowLabel cbText;
	public ShadowLabel emailText;
	public ShadowLabel signoutText;

	//buttons
	public UIButton soundButton;
	public UIButton musicButton;
	
	// Awake
	void Awake()
	{
		transform.localPosition = new Vector3(0, 0, transform.localPosition.z);

		titleLabel.SetText(LocalizationSettings.GetText("Options_Title_Options"));
	
		AudioManager.instance.musicVolume = PlayerPrefs.GetFloat("musicVolume", 1f);
		AudioManager.instance.sfxVolume = PlayerPrefs.GetFloat("soundVolume", 1f);
		
		Globals.instance.languageCode = PlayerPrefs.GetString("languageCode", LocalizationSettings.DetectedLanguageCode().ToString());
		Globals.instance.colourMode = (GameParameters.ColourMode)PlayerPrefs.GetInt("colourMode", 0);

		//buttons
		langText.SetText(LocalizationSettings.GetText("Options_Button_Languages"));
		creditsText.SetText(LocalizationSettings.GetText("Options_Button_Credits"));
		advText.SetText(LocalizationSettings.GetText("Options_Button_Advanced"));
		cbText.SetText(LocalizationSettings.GetText("Options_Button_ColourBlind"));
		emailText.SetText(LocalizationSettings.GetText("Options_Button_Email"));	

		//setup signout button
		SetupSignOut(false, true);
		signoutButton.gameObject.SetActive(true);
	}

	//OnEnable
	void OnEnable()
	{
		UIToggle mToggle = musicButton.GetComponent<UIToggle>();
		if(mToggle != null)
		{
			mToggle.value = AudioManager.instance.musicVolume > 0.5f;
		}

		mToggle = soundButton.GetComponent<UIToggle>();
		if(mToggle != null)
		{
			mToggle.value = AudioManager.instance.sfxVolume > 0.5f;
		}
	}

	// Button Handlers

	//on touch the credits button..
	public void OnCredits()
	{
		UISwitchManager.instance.SwitchScene(UISwitchManager.Scene.Credits, false);	
		AchievementManager.Unlock("viewed_credits");
	}

	//on touch the reset button..
	public void OnReset()
	{
		UISwitchManager.instance.SwitchScene(UISwitchManager.Scene.OptionsMenuReset, false);	
	}

	//on touch the languages button..
	public void OnLanguages()
	{
		UISwitchManager.instance.SwitchScene(UISwitchManager.Scene.OptionsMenuLanguage, false);	
	}

	//on touch the advanced
	public void OnAdvanced()
	{
		UISwitchManager.instance.SwitchScene(UISwitchManager.Scene.OptionsMenuAdvanced, false);	
	}

	//setup the texts and buttons for signing out
	public void SetupSignOut(bool loggedIn, bool enabled)
	{
		signoutText.SetText(LocalizationSettings.GetText(loggedIn ? "Options_Button_Signout" : "Options_Button_Signin"));
		signoutButton.isEnabled = enabled;
	}

	//on touch the signout button..
	public void OnSignout()
	{		
		if(AchievementManager.IsAuthenticated())
		{
			Globals.instance.notificationManager.ShowTop(LocalizationSettings.GetText("Options_Notify_Signout"), 3f);
			
			//we have cancelled authentication
			ProfileManager.instance.playerProfile.cancelledAuthentication = true;
			
			//sign out
			((GooglePlayGames.PlayGamesPlatform)Social.Active).SignOut();
			SetupSignOut(false, true);	
			
			ProfileManager.instance.SaveAllPlayerProfiles();
		}
		else
		{		
			SetupSignOut(false, false);
			AchievementManager.instance.Authenticate();
		}
	}
	
	// Colour Blind
	
	//on touch on colour blind, go to colour blind options 
	public void OnColourBlind()
	{
		UISwitchManager.instance.SwitchScene(UISwitchManager.Scene.OptionsMenuColorBlind, false);
	}
	
	// Music / Sound

	//on music toggle callback
	public void OnMusicToggle()
	{
		SetMusic(musicButton.GetComponent<UIToggle>().value);
	}

	//toggle the level of AudioSource from 0 -> 1
	public static void SetMusic(bool state)
	{
		AudioManager em = AudioManager.instance;
		if(state == false)
		{
			MusicController.instance.PauseMusic();
			em.musicVolume = 0f;
		}
		else
		{
			if(em.musicVolume <= 0.5f)
			{
				em.musicVolume = 1f;
				MusicController.instance.ResumeMusic();
			}
		}

		//write, save
		PlayerPrefs.SetFloat("musicVolume", em.musicVolume);
		PlayerPrefs.Save();
	}

	//on check button callback
	public void OnSoundToggle()
	{
		SetSound(soundButton.GetComponent<UIToggle>().value);
	}

	//toggle the level of AudioSource from 0 -> 1
	public static void SetSound(bool state)
	{
		AudioManager em = AudioManager.instance;
		if(state == false)
		{
			em.sfxVolume = 0f;
			em.StopSfx();
		}
		else
		{
			em.sfxVolume = 1f;
		}
		
		//write, save
		PlayerPrefs.SetFloat("soundVolume", em.sfxVolume);
		PlayerPrefs.Save();
	}
}
