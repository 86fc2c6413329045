/*
 * Restarts the current level: it logs the seconds played and stars earned, switches the music back
 * to gameplay, clears the scene stack and reloads the loaded scene by name.
 */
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
		TimeSpan completeTime = levelManager.TimeSinceLevelStart();
		Analytics.LogDesignEvent("restart:time", (float)completeTime.TotalSeconds);
		Analytics.LogDesignEvent("restart:stars", levelManager.StarsEarned());
		MusicController.instance.musicState = MusicController.MusicState.MUSIC_GAME;
		UISwitchManager.instance.ClearSceneStack();
		levelManager.LoadLevel(Application.loadedLevelName);
	}
	
	#endregion
}
