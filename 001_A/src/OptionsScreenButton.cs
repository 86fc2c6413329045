using UnityEngine;

public class OptionsScreenButton : MonoBehaviour {

    //on click, pause the game timer when inside a world
    //and show the options menu
	void OnClick() {
	    
		//pause game
		if(UISwitchManager.instance.InWorld(UISwitchManager.instance.currentScene))
		{
			Extensions.Pause();
		}
	    
		//switch
		UISwitchManager.instance.SwitchScene(UISwitchManager.Scene.OptionsMenu, false);
	}
}
