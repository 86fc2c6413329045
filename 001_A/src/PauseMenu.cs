/*
 * Pauses gameplay while the pause menu is shown and resumes it when the menu is hidden. It fills
 * in the theme and level labels, syncs the music and sound toggles with the audio volumes, and
 * passes toggle changes to OptionsMenu.
 */
using UnityEngine;


/// <summary>
/// Pause menu that shows up when the game is paused.
/// </summary>
public class PauseMenu : MonoBehaviour
{
	#region Public members.
	
	public GameObject adWindow;
	
	public ShadowLabel themeLabel;
	public ShadowLabel levelLabel;
	public UIButton soundButton;
	public UIButton musicButton;
	
	
	
	#endregion
	
	
	
	#region MonoBehaviour implementation.
	void OnEnable()
	{
		// A zero time scale halts scaled-time gameplay until OnDisable sets it back to 1.
		Time.timeScale = 0f;
		
		int packNumber = PackSelect.GetSelectedPackNumber();
		int levelNumber = LevelSelect.GetSelectedLevel();
		
		if (ThemeSelect.themeSelected!=ThemeSelect.ThemeId.None)
		{
			themeLabel.SetText(LocalizationSettings.GetText( "Theme_" + ThemeSelect.GetTheme().ToString()));
			levelLabel.SetText(GameParameters.instance.GetLevelNumberString(packNumber,levelNumber));
		}

		UIToggle music = musicButton.GetComponent<UIToggle>();
		// The toggle shows on only for a volume above half, e.g. 0.5 shows off.
		if (music != null)
			music.value = (AudioManager.instance.musicVolume > 0.5f);

		UIToggle sound = soundButton.GetComponent<UIToggle>();	
		if (sound != null)
			sound.value = (AudioManager.instance.sfxVolume > 0.5f);

	}
	
	void OnDisable()
	{
		Time.timeScale = 1f;
	}

	#endregion
	
	// added to use the buttons on pause menu that performs visual toggling
	public void OnMusicToggle()
	{
		OptionsMenu.SetMusic(musicButton.GetComponent<UIToggle>().value);
	}

	public void OnSoundToggle()
	{
		OptionsMenu.SetSound(soundButton.GetComponent<UIToggle>().value);
	}



	
}
