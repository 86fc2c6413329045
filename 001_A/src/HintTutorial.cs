using UnityEngine;

public class HintTutorial : MonoBehaviour {

	//Activate when trying to unlock hints - STOP iPHONE BACK BUTTON
  public bool forceUsage = false;
  bool hintForcePushed = true;
  
	// Use this for initialization
	void Start () {
		
		TutorialManager.instance.notificationDelegate += TutorialNotification;
    	HintManager.instance.tutorialHints = true;
    	HintManager.instance.tutoriaForced = forceUsage;

	}
	
	void OnDisable()
	{
   	 	if (TutorialManager.instance != null) {
			TutorialManager.instance.notificationDelegate -= TutorialNotification;
		}
	}
	
	void TutorialNotification(TutorialEvent.Type type, int levelType) {
    //if hints are forced and the user is trying to close the panel
		if(!forceUsage)
			return;
    	
    int hintCount = HintManager.instance.getHintsUsed();
	if (type == TutorialEvent.Type.TutorialPanelClosed && hintForcePushed && hintCount > 0)
    {
      	hintForcePushed = false;
      	UISwitchManager.instance.ClearSceneStack();
      	UISwitchManager.instance.PushSceneNoDisplay(UISwitchManager.Scene.PlayingLevel);
      	UISwitchManager.instance.PushScene(UISwitchManager.Scene.HintMenu, false);
    }
	}
}
