using UnityEngine;

public class SimpleTutorial : MonoBehaviour {

	public TutorialEvent.Type triggerID;
	public TutorialPanelManager.TutorialPanelID panelID;
	bool show = false;
	
	bool show_once = true;

	
	// Use this for initialization
	void Start () {
		TutorialManager.instance.notificationDelegate += TutorialNotification;
	}
	
	void OnDisable()
	{
		if (TutorialManager.instance != null)
			TutorialManager.instance.notificationDelegate -= TutorialNotification;
	}
	
	void TutorialNotification(TutorialEvent.Type type, int levelType) {
		if (type != triggerID)
			return;
		if (show_once) {
			show_once = false;
			//Precaution. Need hands off if we're doing the level name at the same time? Don't want to show two tutorials at once..
			if (UISwitchManager.instance.currentScene == UISwitchManager.Scene.Tutorial) {
				show = true;
			} else {
				TutorialPanelManager.instance.ShowPanel(panelID);
			}
		}
	}

	void Update () {
		if (show) {
			show = false;
			TutorialPanelManager.instance.ShowPanel(panelID);
		}
	}
}
