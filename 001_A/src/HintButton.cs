/*
 * Opens the hint menu by pushing it onto the scene stack.
 */
using UnityEngine;

public class HintButton : MonoBehaviour 
{
	public void OnClick()
	{
		UISwitchManager.instance.PushScene(UISwitchManager.Scene.HintMenu);
	}
}
