/*
 * Shows the colour-blind notification with its options button five seconds after start, and hides
 * both when the level reaches an outcome or this component is disabled. status goes from -1
 * (waiting) to 0 (showing) to 1 (done), and only the showing state hides anything.
 */
using UnityEngine;

public class ColourBlindTutorial : MonoBehaviour {

	float animStartTime;
	float animDuration = 5.0f;
	int status = -1;

	// Use this for initialization
	void Start () {
		animStartTime = Time.time;	
		status = -1;
	}
	
	void OnDisable()
	{
		if (status == 0) {
			Globals.instance.notificationManager.HideTop();
			Globals.instance.notificationManager.notificationTop.optionsButton.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (animStartTime + animDuration < Time.time) {
			if (status == -1) {
				status = 0;
				Globals.instance.notificationManager.ShowTop(LocalizationSettings.GetText("Notification_ColourBlind"), 0.0f, null);
				Globals.instance.notificationManager.notificationTop.optionsButton.SetActive(true);
			}
		}
		
		if (status == 0) {
			if (LevelManager.instance.levelOutcomeReached()) {
				Globals.instance.notificationManager.HideTop();
				Globals.instance.notificationManager.notificationTop.optionsButton.SetActive(false);
				status = 1;
			}
		}
	}
}
