/*
 * Book button that opens a tutorial panel during play. A click plays the open sound, animates the
 * book shut, records the panel as seen in the profile and shows it. Panels already seen start shut
 * with no sound. The close sound waits on a frame counter.
 */
using UnityEngine;

public class SimpleTutorialButton : MonoBehaviour {
	
	public TutorialPanelManager.TutorialPanelID panelID;
	
	public GameObject glow;
	
	int animStage = 0;
	
	public Animator book;
	
	// Use this for initialization
	void OnEnable () {
		ProfileManager instance = ProfileManager.instance;
		
		if (instance == null)
			return;
		
		PlayerProfile profile = instance.playerProfile;
		
		if (profile.HasAlreadySeenPanel(panelID)) {
			SetOpened(true);
		}
	}
	
	void Update()
	{
		// Paused frames are skipped, so the counter does not advance while a shown TutorialPanel
		// has set timeScale to 0.
		if (Time.deltaTime <= 0) return;
		// SetOpened sets the stage to 1. The next running frame makes it 2, and the frame after
		// plays the close sound and sets -1 then 0, which stops the counter.
		if (animStage > 0) {
			if (animStage == 2) {
				AudioManager.instance.PlayOneShot(gameObject, GameParameters.instance.bookClose);
				animStage = -1;
			}
			animStage ++;
		}
	}
	
	public void OnClickTutorial()
	{
		if (UISwitchManager.instance.currentScene != UISwitchManager.Scene.PlayingLevel) return;
		if (LevelManager.instance.levelEndedCompletely) return;
		
		AudioManager.instance.PlayOneShot(gameObject, GameParameters.instance.bookOpen);
		SetOpened();
		PlayerProfile profile = ProfileManager.instance.playerProfile;
		
		profile.UpdateProfileSeenPanel(panelID);
				
		// The tutorials achievement unlocks once the profile reports it full after this panel is
		// recorded.
		if ( profile.IsProfileFilled() ) {
			AchievementManager.Unlock("tutorials_opened");
		}
		
		TutorialPanelManager.instance.ShowPanel(panelID);
	}
	
	void SetOpened(bool immediate = false)
	{
		TweenPosition tween = GetComponentInChildren<TweenPosition>();
		if (tween != null)
			tween.enabled = false;
		glow.SetActive(false);
		// immediate selects the shut state without the viewing animation and without starting the
		// sound counter.
		book.SetBool(immediate ? "TutorialImmediateClose" : "TutorialViewed", true);
		if (!immediate) animStage = 1;
	}	
}
