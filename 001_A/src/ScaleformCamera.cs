using UnityEngine;
using System.Collections;
using System;
using Scaleform;

// Interfaces with the scaleform cutscene
//
// The scaleform camera displays and controls cutscenes. This script loads and runs the cutscene,
// the script expects a cutscene movie in the flash root folder
public sealed class CutsceneMovie : Scaleform.Movie
{
	protected Scaleform.Value swfMovie;
	private ScaleformCamera ownerCamera;

	public CutsceneMovie(ScaleformCamera camera, Scaleform.SFManager manager, SFMovieCreationParams creationParams) : base(manager, creationParams)
	{
		this.ownerCamera = camera;
		SFMgr = manager;
		SetFocus(true);
	}

	public void OnRegisterSWFCallback(Value movie)
	{
		swfMovie = movie;
	}

	public void CutsceneFinished() 
	{
		ownerCamera.PlayScene();
	}

	public void CutsceneAudio()
	{
		ownerCamera.playAudio();
	}
}

public class ScaleformCamera : SFCamera 
{
	// Our movie instance. It gets created dynamically as we only need the movie in action when it's 
	// necessary for cutscenes.
	private CutsceneMovie _cscene;

	// Time the cutscene was created; input is ignored for a second afterwards.
	private float _lockOut = -1.0f;
	
	// The name of the cutscene currently playing 
	public string cutsceneName = string.Empty;
		
	public AudioClipData audioClipData;
	private AudioSource cutSound;
	
	public GameObject CutscenePanel;



	// Localize the skip prompt on loading this script
	new void Awake()
    {
		base.Awake();

		foreach ( ShadowLabel T in CutscenePanel.GetComponentsInChildren<ShadowLabel>(true) )
		{
			T.SetText( LocalizationSettings.GetText( "Cutscene_Tap_To_Skip" ) );
		}
		
	}



	public IEnumerator Start() 
	{	
		SFCamera.SF_SetTextureCount( 500 );
		
        return base.Start();
    }
	
	// During the update, attempt to create the cutscene and collect any input to pass to the cutscene
	new void Update()
	{
		CutsceneInput();
		CreateCutscene();
		
		base.Update();
	}
	
	// Create the cutscene movie
	private void CreateCutscene()
	{
		if ( _cscene == null ) 
		{
			if ( !string.IsNullOrEmpty( cutsceneName ) ) 
			{
				// Create the cutscene movie
				SFMovieCreationParams movieParams = SFCamera.CreateMovieCreationParams( cutsceneName, 1 );	
		        movieParams.TheScaleModeType = ScaleModeType.SM_ShowAll;
		        movieParams.IsInitFirstFrame = false;
				_cscene = (CutsceneMovie)Activator.CreateInstance( typeof( CutsceneMovie ), this, GetSFManager(), movieParams );

				// Ensure we don't try to create the cutscene again
				cutsceneName = string.Empty;

				_lockOut = Time.realtimeSinceStartup;
				
				CutscenePanel.SetActive(false);
			}
		}
	}

	// This avoids the lockup while loading cutscene
	private void CutsceneInput() {
		if ( _cscene == null ) return;
		if ( Time.realtimeSinceStartup - _lockOut < 1f ) return;

		// If we have any touches, skip the cutscene
		A.TouchInput.TouchInfo[] touches = A.TouchInput.GetTouches();
		if ( touches.Length > 0 && touches[0].phase == TouchPhase.Began ) 
		{
			if ( CutscenePanel.activeSelf )
			{
				PlayScene();
			}
			else
			{
				CutscenePanel.SetActive(true);
			}
		}
	}
	
	public void PlayScene()
	{			
		// We need to load the level manually as the swap method isn't used here as it loads
		// with a layer in the UI for the background container object - no good...

		ThemeSelect.ThemeId t = ThemeSelect.GetTheme();

		int p = PackSelect.GetSelectedPackNumber();
		int l = LevelSelect.GetSelectedLevel();

		string lv = LevelDatabase.instance.GetLevel( t, p, l );

		Debug.Log("Loading level: " + lv);		
		UISwitchManager.instance.ClearSceneStack();
		UISwitchManager.instance.SetStateCutscene( false );

		LevelManager.instance.loadingCutscene = false;

		// Stops the cutscene audio
		AudioManager.instance.RemoveAudioSource( cutSound );
		
		CutscenePanel.SetActive(false);
		
		_lockOut = -1.0f;
		
		
		// Destroy the current cutscene
		_cscene.Destroy();
		_cscene = null;
		
		LevelManager.instance.LoadLevel( lv );

	}
	
	public void playAudio()
	{
		cutSound = AudioManager.instance.PlayOneShot( gameObject, audioClipData );
	}
}
