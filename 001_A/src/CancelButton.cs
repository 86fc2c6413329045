using UnityEngine;

public class CancelButton : MonoBehaviour 
{
	//The click handler for the cancel button
	//It simply returns the player to the previous scene
	void OnClick()
	{
        LevelManager.instance.ShowPauseMenu();
	}
}
