/*
 * Debug input: while the UI scene stack is empty, a left click pushes the end-of-level scene and a
 * right click pushes the pause menu.
 */
using UnityEngine;

public class DebugUI : MonoBehaviour 
{
	// Update is called once per frame
	void Update () 
	{	
		if(!UISwitchManager.instance.StackIsEmpty())
		{
			return;
		}
		
		if(Input.GetMouseButtonDown(0))
		{
			UISwitchManager.instance.PushScene(UISwitchManager.Scene.EndOfLevel);
		}
		else if(Input.GetMouseButtonDown(1))
		{
			UISwitchManager.instance.PushScene(UISwitchManager.Scene.PauseMenu);
		}
	}
}
