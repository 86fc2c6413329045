using System;
using UnityEngine;


/// <summary>
/// Script for the replay button.
/// </summary>
public class ReplayButton : MonoBehaviour
{
	#region MonoBehaviour implementation.
	
	void OnClick()
	{
		LevelManager levelManager = LevelManager.instance;
		TimeSpan completeTime = levelManager.avu();
		A.YB.API.Design.F("restart:time", (float)completeTime.TotalSeconds);
		A.YB.API.Design.F("restart:stars", levelManager.G());
		MusicController.instance.musicState = MusicController.JH.MUSIC_GAME;
		UISwitchManager.instance.ClearSceneStack();
		levelManager.K();
	}
	
	#endregion
}
