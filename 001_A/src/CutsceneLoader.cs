using UnityEngine;

// Load a scaleform cutscene
//
// This is used when swapping to a scaleform cutscene, this class will be added to a GameObject in the hierarchy
public class CutsceneLoader : MonoBehaviour 
{
	public AudioClipData audioClipData;
	// The cutscene to play
	public string cutsceneName = string.Empty;
	
	private void Start()
	{
		// Disable UI Cameras
		//
		UISwitchManager.instance.SetStateCutscene(true);
		
		// Get the scaleform camera, give it the cutscene to play
		//
		GameObject uiCameraObject = GameObject.FindWithTag("ScaleformCamera");
	 	ScaleformCamera scaleformCamera = uiCameraObject.GetComponent<ScaleformCamera>();
		scaleformCamera.cutsceneName = cutsceneName;
		scaleformCamera.audioClipData = audioClipData;
	}
}
