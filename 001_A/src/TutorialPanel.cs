/*
 * Freezes game time while a tutorial panel is active and restores normal speed when it is hidden.
 */
using UnityEngine;

public class TutorialPanel : MonoBehaviour {
	void OnEnable()
	{
		Time.timeScale = 0;
	}
	
	void OnDisable()
	{
		Time.timeScale = 1;
	}
}
