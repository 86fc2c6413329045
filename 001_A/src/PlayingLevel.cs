/*
 * Runs the in-level overlay. ShowHint freezes time and shows the hint popup, and Update closes the
 * popup after displayDuration real seconds. Update also hides the pause and hint buttons once the
 * level has fully ended, and the Escape key opens the pause menu only while the pause button is
 * visible.
 */
using UnityEngine;


/// <summary>
/// This script is attached to the screen with the pause button, hint button and hint popup.
/// This screen is displayed when playing a level.
/// </summary>
public class PlayingLevel : MonoBehaviour
{
	#region Public members.
	
	public UISprite hintPopup;
	
	public GameObject pauseButton;
	public GameObject hintButton;
	
	public float displayDuration = 3.5f;

	#endregion
	
	
	
	#region Private members.
	
	/// <summary>
	/// -1 marks that no hint is showing; Update only compares against it while the popup is active.
	/// </summary>
	private float displayEndTime = -1f;

	#endregion
	
	public void ShowHint()
	{
		Time.timeScale = 0f;
		
		// Real time is used because the time scale is zero during the hint; e.g. a hint shown at
		// 100 s closes after 103.5 s.
		displayEndTime = Time.realtimeSinceStartup + displayDuration;
		
		hintPopup.gameObject.SetActive(true);

		if (!string.IsNullOrEmpty(Bootstrap.internalNameStatic))
		{
			ShadowLabel[] hintLabels = hintPopup.GetComponentsInChildren<ShadowLabel>();
			foreach (ShadowLabel hintLabel in hintLabels)
				hintLabel.SetText(LocalizationSettings.GetText(Bootstrap.internalNameStatic, GameParameters.instance.GetThemeTextSheetName(Bootstrap.internalThemeStatic)));
		}
	}
	
	#region MonoBehaviour implementation.
	void Update()
	{
		if(hintPopup.gameObject.activeInHierarchy)
			if(Time.realtimeSinceStartup > displayEndTime)
				OnHintRemove();
		
		if(LevelManager.instance.levelEndedCompletely)
		{
			pauseButton.SetActive(false);
			hintButton.SetActive(false);
		}
		else if (!pauseButton.activeSelf || !hintButton.activeSelf)
		{
			pauseButton.SetActive(true);
			hintButton.SetActive(true);
		}

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (pauseButton.activeSelf)
				OnPause();
		}
	}
	
	#endregion

	public void OnPause()
	{
		UISwitchManager.instance.PushScene(UISwitchManager.Scene.PauseMenu);
	}

	public void OnHintRemove()
	{
		hintPopup.gameObject.SetActive(false);
		displayEndTime = -1f;
		Time.timeScale = 1f;
		// Dismissing restores normal time and tells the tutorial that the name hint was dismissed.
		TutorialManager.instance.TutorialNotifier(TutorialEvent.Type.NameDismissed,0);
	}
	
	public void OnHintButton()
	{
		UISwitchManager.instance.PushScene(UISwitchManager.Scene.HintMenu);
	}


}
