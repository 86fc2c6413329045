/*
 * Drives the UI as a stack of Scene values whose top entry is the visible scene. PushScene,
 * PopScene and SwitchScene show and hide the mapped panels and call SceneActivated and
 * SceneDeactivated for per-scene side effects. They also set transitionEndTime, so further
 * requests are dropped or queued until that time passes. Update fires the push or pop completion
 * hook once the time is reached, then replays at most one queued request per frame. Themed
 * backgrounds are instantiated once per theme and cached.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class UISwitchManager : MonoBehaviour
{
	
	private static UISwitchManager _instance;
	
	/// <summary>
	/// Scene.None is what currentScene returns for an empty stack, and as poppedScene it marks that
	/// the last transition was a push.
	/// </summary>
	public enum Scene
	{
		None,
		ThemeSelect,
		PackSelect,
		LevelSelect,
		LevelSelectChallengePack,
		LevelSelectLite,
		Credits,
		OptionsMenu,
		OptionsMenuAdvanced,
		OptionsMenuColorBlind,
		OptionsMenuLanguage,
		OptionsMenuReset,
		AchievementsMenu,
		EndOfLevel,
		PlayingLevel,
		PauseMenu,
		PackUnlock,
		Tutorial,
		InterstitialAd,
		HintMenu,
		HintSelect,
		CongratulationsLevels,
		CongratulationsUnlock,
		CongratulationsChampion,
		CongratulationsLite,
		WhatsNew,
		BuyFullGame,
		BuyAztecRuins,
	}
	
	private GameObject worldCamera;
	private GameObject overlayCamera;

	public GameObject NGUICamera;

	public GameObject themeSelectPanel;
	public GameObject packSelectPanel;
	public GameObject levelSelectPanel;
	public GameObject levelSelectChallengePackPanel;
	public GameObject levelSelectLitePanel;
	public GameObject creditsPanel;
	public GameObject optionsMenuPanel;
	public GameObject optionsMenuAdvancedPanel;
	public GameObject optionsMenuColorBlindPanel;
	public GameObject optionsMenuLanguagePanel;
	public GameObject optionsMenuResetPanel;
    public GameObject achievementsMenuPanel;
	public GameObject endOfLevelPanel;
	public GameObject playingLevelPanel;
	public GameObject pauseMenuPanel;
	public GameObject packUnlockPanel;
	public GameObject tutorialPanel;
	public GameObject tutorialAnimaticPanel;
	public GameObject interstitialAdPanel;
	public GameObject hintPanel;
	public GameObject hintSelectPanel;
	public GameObject congratulationsLevelsPanel;
	public GameObject congratulationsUnlockPanel;
	public GameObject congratulationsChampionPanel;
    public GameObject congratulationsLitePanel;
	public GameObject whatsNewPanel;
	public GameObject buyFullGamePanel;
	public GameObject buyAztecRuinsPanel;

	private List<GameObject> themeSceneObjects;

	private Stack<Scene> sceneStack = new Stack<Scene>();

	private bool isTransitioning = false;
	/// <summary>
	/// Holds deferred requests that Update replays in order. A Scene value means push that scene
	/// and a null means pop.
	/// </summary>
	private Queue<Scene?> sceneTransitionQueue = new Queue<Scene?>();
	
	private Dictionary<ThemeSelect.ThemeId, BackgroundSwitch> backgrounds = new Dictionary<ThemeSelect.ThemeId, BackgroundSwitch>();
	private ThemeSelect.ThemeId currentTheme = ThemeSelect.ThemeId.None;
	
	/// <summary>
	/// Holds the Time.time at which the running transition ends, or -1 when none is pending. Any
	/// positive value makes IsTransitioning return true.
	/// </summary>
	private float transitionEndTime = -1f;
	/// <summary>
	/// Holds Scene.None after a push and the popped scene after a pop. CheckSceneTransitionComplete
	/// uses it to choose the push or the pop completion hook.
	/// </summary>
	private Scene poppedScene;

	public bool displayWhatsNew = false;

	public static UISwitchManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = (UISwitchManager) FindObjectOfType(typeof(UISwitchManager));
			}
			return _instance;
		}
	}
	
	public Camera currentCamera
	{
		// Stack.Peek throws on an empty stack, so unlike currentScene this getter needs at least
		// one pushed scene.
		get { return CameraForScene(sceneStack.Peek()); }
	}
	
	public Scene currentScene
	{
		get
		{
			if (sceneStack.Count > 0)
				return sceneStack.Peek();
			return Scene.None;
		}
	}

	public GameObject mainCamera 
	{ 
		get; 
		private set; 
	}

    // Use this for initialization
    void Awake ()
    {
		worldCamera = GameObject.Find ("Main Camera");
		BlendController.instance.requiresRender = true;

		overlayCamera = GameObject.Find ("OverlayCamera");
        
		backgrounds = new Dictionary<ThemeSelect.ThemeId, BackgroundSwitch>();

		themeSceneObjects = new List<GameObject>();
	    // Collects the SceneTransition objects under the theme-select panel so
	    // SceneObjectsForScene can return them for ThemeSelect. GetComponentsInChildren is called
	    // without includeInactive, so only children active at Awake are found.
	    foreach (SceneTransition trans in PanelForScene(Scene.ThemeSelect).GetComponentsInChildren<SceneTransition>())
		{
			themeSceneObjects.Add(trans.gameObject);
		}
    }

	// Update is called once per frame
	void Update ()
	{
		// Checking for completion first lets a transition that ended this frame free the queue at
		// once instead of one frame later.
		CheckSceneTransitionComplete();

		if (sceneTransitionQueue.Count > 0)
		{
			if (! IsTransitioning())
			{
				// Only one request is dequeued per frame, because each push or pop starts a new
				// transition that the next entry must wait for.
				Scene? scene = sceneTransitionQueue.Dequeue();
				if (scene != null)
				{
					PushScene((Scene)scene, false);
				}
				else
				{
					PopScene(false);
				}
			}
		}
	}

	public bool IsTransitioning()
	{
		if (isTransitioning)
			return true;

		if (transitionEndTime > 0f)
			return true;

		return false;
	}

	public bool IsPlayingLevel()
	{
		return sceneStack.Contains(Scene.PlayingLevel);
	}
	
	/// <summary>
	/// Fires once per transition. For example, a pop at Time.time 10 with a 0.5 s fade sets the end
	/// to 10.5. The first Update at or after 10.5 then calls ScenePopComplete and resets the end to
	/// -1.
	/// </summary>
	private void CheckSceneTransitionComplete()
	{
		if (Time.time >= transitionEndTime)
		{
			if (transitionEndTime > 0)
			{
				if (poppedScene == Scene.None)
					ScenePushComplete( currentScene );
				else
					ScenePopComplete( poppedScene );

				transitionEndTime = -1f;
			}
		}
	}
	
	private Camera CameraForScene(Scene scene)
	{
	    // No scene is mapped to a camera here, so this returns null and the camera-based branches
	    // in push, pop and SceneDeactivated are skipped.
	    switch (scene)
		{
		default:
			return null;
		}
	}
	
	private GameObject PanelForScene(Scene scene)
	{
		switch (scene)
		{
		case (Scene.ThemeSelect): return themeSelectPanel;
		case (Scene.PackSelect): return packSelectPanel;
		case (Scene.LevelSelect): return levelSelectPanel;
		case (Scene.LevelSelectChallengePack): return levelSelectChallengePackPanel;
		case (Scene.LevelSelectLite): return levelSelectLitePanel;
		case (Scene.Credits): return creditsPanel;
		case (Scene.OptionsMenu): return optionsMenuPanel;
		case (Scene.OptionsMenuAdvanced): return optionsMenuAdvancedPanel;
		case (Scene.OptionsMenuColorBlind): return optionsMenuColorBlindPanel;
		case (Scene.OptionsMenuLanguage): return optionsMenuLanguagePanel;
		case (Scene.OptionsMenuReset): return optionsMenuResetPanel;
		case (Scene.AchievementsMenu): return achievementsMenuPanel;
		case (Scene.EndOfLevel): return endOfLevelPanel;
		case (Scene.PlayingLevel): return playingLevelPanel;
		case (Scene.PauseMenu): return pauseMenuPanel;
		case (Scene.PackUnlock): return packUnlockPanel;
		case (Scene.Tutorial): return tutorialPanel;
		case (Scene.InterstitialAd): return interstitialAdPanel;
		case (Scene.HintMenu): return hintPanel;
		case (Scene.HintSelect): return hintSelectPanel;
		case (Scene.CongratulationsLevels): return congratulationsLevelsPanel;
		case (Scene.CongratulationsUnlock): return congratulationsUnlockPanel;
		case (Scene.CongratulationsChampion): return congratulationsChampionPanel;
		case (Scene.CongratulationsLite): return congratulationsLitePanel;
		case (Scene.WhatsNew): return whatsNewPanel;
		case (Scene.BuyFullGame): return buyFullGamePanel;
		case (Scene.BuyAztecRuins): return buyAztecRuinsPanel;
		default: return null;
		}
	}
	
	public bool InWorld(Scene scene)
	{
		// Scene.None counts as in-world, so an empty stack is treated like gameplay rather than a
		// menu.
		switch (scene)
		{
		case Scene.EndOfLevel:
		case Scene.PlayingLevel:
		case Scene.PauseMenu:
		case Scene.Tutorial:
		case Scene.HintMenu:
		case Scene.HintSelect:
		case Scene.None:
			return true;
			
		default:
			return false;
		}
	}
	
	private IEnumerable<GameObject> SceneObjectsForScene(Scene scene)
	{
		switch (scene)
		{
		// Only ThemeSelect has associated objects. Every other scene gets an empty array, so
		// callers can iterate without a null check.
		case Scene.ThemeSelect: return themeSceneObjects;
		}
		
		return new GameObject[0];
	}

	private void EnablePanelForScene(Scene scene)
	{
		GameObject panel = PanelForScene(scene);
		if (panel != null)
		{
			NGUITools.SetActive(panel, true);
			if (panel.GetComponent<AudioListener>() != null)
			{
				panel.GetComponent<AudioListener>().enabled = true;
			}
		}
	}
	
	/// <summary>
	/// Runs the side effects of a scene becoming visible. The Congratulations cases index
	/// backgrounds directly, so a background for currentTheme must already exist or the lookup
	/// throws KeyNotFoundException.
	/// </summary>
	private void SceneActivated(Scene scene)
	{
	    switch (scene)
		{
		case Scene.HintSelect:
			HintManager.instance.CreateArrows();
			break;
		case Scene.PlayingLevel:
			DeactivateBackgrounds();
			break;
		case Scene.ThemeSelect:
			if (ThemeSelect.GetTheme() == ThemeSelect.ThemeId.None)
			{
				ThemeSelect.SetTheme(ThemeSelect.defaultTheme);
			}
			SwitchBackground();
			break;
		case Scene.PackSelect:
		case Scene.LevelSelect:
		case Scene.LevelSelectChallengePack:
		case Scene.LevelSelectLite:
		case Scene.OptionsMenu:
			ActivateCurrentBackground();
			break;
		case Scene.BuyFullGame:
		case Scene.BuyAztecRuins:
			SwitchBackground();
			TransitionInBuy();
			break;
		case Scene.CongratulationsLevels:
		case Scene.CongratulationsUnlock:
		case Scene.CongratulationsChampion:
		case Scene.CongratulationsLite:
			ActivateCurrentBackground();
			backgrounds[currentTheme].ApplyCongratulationsPanelTint();
			break;
		}
	}
	
	private void SceneDeactivated(Scene scene)
	{
	    Camera camera = CameraForScene(scene);
		if (camera != null)
		{
			if (camera.GetComponent<AudioListener>() != null)
			{
				camera.GetComponent<AudioListener>().enabled = false;
			}
		}
		
		GameObject panel = PanelForScene(scene);
		if (panel != null)
		{
			if (panel.GetComponent<AudioListener>() != null)
			{
				panel.GetComponent<AudioListener>().enabled = false;
			}
		}
		
		switch (scene)
		{
		case Scene.HintSelect:
			HintManager.instance.FadeArrows();
			break;
		case Scene.CongratulationsLevels:
		case Scene.CongratulationsUnlock:
		case Scene.CongratulationsChampion:
		case Scene.CongratulationsLite:
			backgrounds[currentTheme].ApplyDefaultTint();
			break;
		case Scene.ThemeSelect:
			SwitchBackground();
			break;
		case Scene.BuyFullGame:
		case Scene.BuyAztecRuins:
			TransitionOutBuy();
			break;
		}
	}
	
	private void ScenePushed(Scene scene)
	{
	}
	
	private void ScenePushComplete(Scene scene)
	{
	    switch (scene)
		{
		case Scene.PlayingLevel:
			{
				// The search includes inactive children and takes the first match, so the panel
				// must contain a PlayingLevel component somewhere below it.
				PlayingLevel playingLevel = playingLevelPanel.GetComponentsInChildren<PlayingLevel>(true)[0];
				playingLevel.ShowHint();
			}
			break;
		}
	}
	
	private void ScenePopped(Scene scene)
	{
	}
	
	private void ScenePopComplete(Scene scene)
	{
	}
	
	/// <summary>
	/// While a transition is running the request is dropped, or queued if
	/// queueIfCurrentlyTransitioning is set. Otherwise the new scene is pushed and its panel shown,
	/// and the previous top scene is deactivated and hidden.
	/// </summary>
	public void PushScene(Scene scene, bool queueIfCurrentlyTransitioning = false)
	{
		if (IsTransitioning())
		{
			if (queueIfCurrentlyTransitioning)
				sceneTransitionQueue.Enqueue(scene);
			return;
		}
		
		// With an empty stack, ThemeSelect stands in as the outgoing scene for the coroutine. It
		// is not deactivated, because the count check below then fails.
		Scene currentScene = Scene.ThemeSelect;
		if (sceneStack.Count > 0)
			currentScene = sceneStack.Peek();
		
		sceneStack.Push(scene);
		
		GameObject panel = PanelForScene(scene);
		NGUITools.SetActive(panel, true);
		
		float transitionTime = 0f;
		
		Camera cam = currentCamera;
		if (cam != null)
		{
			SceneTransition[] transitions = cam.GetComponents<SceneTransition>();
			foreach(SceneTransition transition in transitions)
			{
			    transitionTime = Mathf.Max(transitionTime, transition.TimeIn());
			}
		}
		
		// Even a zero-length transition sets the end to the current time, so IsTransitioning stays
		// true until the next Update clears it.
		transitionEndTime = Time.time + transitionTime;
		poppedScene = Scene.None;
		
		// The count is checked after the push, so a count of 2 or more means there was a real
		// previous scene to hide.
		if (sceneStack.Count >= 2)
		{
			SceneDeactivated(currentScene);

			GameObject currentPanel = PanelForScene(currentScene);
			if (currentPanel != null)
				NGUITools.SetActive(currentPanel, false);
		}
		
		StartCoroutine(ToggleObjectStateForTransition(currentScene, scene, transitionTime, false));

		ScenePushed(scene);
		SceneActivated(scene);
	}
	
	/// <summary>
	/// Pops the top scene and starts the out-transitions on its panel, then hands the scene below
	/// (or newScene, if given) to the transition coroutine. Stack.Pop throws on an empty stack, so
	/// a non-transitioning call needs at least one scene.
	/// </summary>
	public void PopScene(bool queueIfCurrentlyTransitioning = false, Scene newScene = Scene.None)
	{
		if (IsTransitioning())
		{
			if (queueIfCurrentlyTransitioning)
				sceneTransitionQueue.Enqueue(null);
			return;
		}
		
		Scene currentScene = sceneStack.Pop();
		poppedScene = currentScene;
		
		float transitionTime = 0f;
		
		Camera cameraForScene = CameraForScene(currentScene);
		if (cameraForScene != null)
		{
			SceneTransition[] transitions = cameraForScene.GetComponents<SceneTransition>();
			foreach(SceneTransition transition in transitions)
			{
			    transitionTime = Mathf.Max(transitionTime, transition.TimeOut());
			    transition.TransitionOut();
			}
		}
		
		// The pop lasts as long as the longest TimeOut among the panel's transitions, so fades of
		// 0.3 s and 0.5 s give 0.5 s.
		foreach (SceneTransition transition in PanelForScene(currentScene).GetComponentsInChildren<SceneTransition>())
		{
			transitionTime = Mathf.Max(transitionTime, transition.TimeOut());
		    transition.TransitionOut();
		}
		
		SceneDeactivated(currentScene);
		ScenePopped(currentScene);
		
		transitionEndTime = Time.time + transitionTime;
		
		// Without an explicit target the uncovered scene becomes the destination, and if the stack
		// is now empty newScene stays None.
		if (newScene == Scene.None)
		{
			if (sceneStack.Count > 0)
				newScene = sceneStack.Peek();
		}
		
		StartCoroutine(ToggleObjectStateForTransition(currentScene, newScene, transitionTime, true));

		// Only the scene the pop uncovers; a scene switched to is activated as it is pushed.
		if (newScene != Scene.None && sceneStack.Count > 0 && sceneStack.Peek() == newScene)
		{
			SceneActivated(newScene);
		}
	}

	/// <summary>
	/// Pops and then pushes. Once PopScene sets a positive end time, PushScene sees a transition in
	/// progress and, since it is called with true, queues the scene for Update to push after the
	/// pop. If a transition is already running and queueing is allowed, a null and then the scene
	/// are enqueued in that order.
	/// </summary>
	public void SwitchScene(Scene scene, bool queueIfCurrentlyTransitioning = false)
	{
		if (IsTransitioning() && !queueIfCurrentlyTransitioning)
			return;
		PopScene (queueIfCurrentlyTransitioning, scene);
		PushScene (scene, true);
	}

	/// <summary>
	/// Only the top scene goes through DisableScene. Every entry, top first, then gets
	/// SceneDeactivated and ScenePopped without any transition timing.
	/// </summary>
	public void ClearSceneStack()
	{
		if (sceneStack.Count > 0)
		{
			Scene currentScene = sceneStack.Peek();
			DisableScene(currentScene);
		}
		while (sceneStack.Count > 0)
		{
			Scene scene = sceneStack.Pop();
			SceneDeactivated(scene);
			ScenePopped(scene);
		}
	}

	public bool StackContainsScene(Scene scene)
	{
		return sceneStack.Contains(scene);
	}

	public bool StackIsEmpty()
	{
		return (sceneStack.Count == 0);
	}

	public void PushSceneNoDisplay(Scene scene)
	{
		//push scene, but keep hidden, and do not call show stuff
		sceneStack.Push(scene);
	}

	
	/// <summary>
	/// Toggles the camera, its audio listener if it has one, and every SceneTransition on it
	/// together, so a disabled camera runs no transitions.
	/// </summary>
	private void SetCameraEnabled(Camera cam, bool enable)
	{
		cam.enabled = enable;

		if (cam.GetComponent<AudioListener>() != null)
		{
		    cam.GetComponent<AudioListener>().enabled = enable;
		}

		SceneTransition[] transitions = cam.GetComponents<SceneTransition>();
		foreach (SceneTransition transition in transitions)
		{
			transition.enabled = enable;
		}
	}
	
	public bool IsSceneCameraActive(Scene scene)
	{
	    Camera camera = CameraForScene(scene);
		if (camera != null)
			return camera.enabled;
		return false;
	}

	public void SetStateCutscene (bool enterCutscene)
	{
		worldCamera.SetActive (true);
		overlayCamera.SetActive (!enterCutscene);
	}

	public void TransitionInBuy()
	{
		// Does nothing until a background exists for the current theme; otherwise it sets the
		// animator's BuyScreen flag.
		if (backgrounds.ContainsKey (currentTheme))
			backgrounds [currentTheme].animator.SetBool ("BuyScreen", true);
	}

	public void TransitionOutBuy()
	{
		if (backgrounds.ContainsKey (currentTheme))
			backgrounds [currentTheme].animator.SetBool ("BuyScreen", false);
	}

	public void ActivateCurrentBackground()
	{
		if (backgrounds.ContainsKey (currentTheme))
		{
			backgrounds [currentTheme].gameObject.SetActive (true);
			backgrounds [currentTheme].canSubAnimatiorPlay = true;
		}
	}

	public void DeactivateBackgrounds()
	{
		foreach (BackgroundSwitch bg in backgrounds.Values)
		{
			bg.gameObject.SetActive (false);
		}
	}

	public void TransitionOutCurrentBackground()
	{
		if (backgrounds.ContainsKey (currentTheme))
		{
			backgrounds [currentTheme].animator.SetBool ("Active", false);
			backgrounds [currentTheme].canSubAnimatiorPlay = false;
		}
	}

	public void TransitionInCurrentBackground()
	{
		if (backgrounds.ContainsKey(currentTheme))
		{
			backgrounds [currentTheme].gameObject.SetActive (true);
			backgrounds [currentTheme].animator.SetBool ("Active", true);
			backgrounds [currentTheme].canSubAnimatiorPlay = true;
		}
	}

	/// <summary>
	/// Placeholder theme ids are replaced by Egypt, with a warning, before the lookup. Each theme's
	/// background prefab is instantiated at most once, cached, and parented under the NGUI camera.
	/// </summary>
	public void CreateBackground()
	{
		if (currentTheme == ThemeSelect.ThemeId.None || currentTheme == ThemeSelect.ThemeId.Coming_Soon || currentTheme == ThemeSelect.ThemeId.Buy_Full_Game)
		{
			Debug.LogWarning("UISwitchManager:CreatedBackground() called with invalid theme " + currentTheme.ToString());
			currentTheme = ThemeSelect.ThemeId.Egypt;
		}

		if (!backgrounds.ContainsKey(currentTheme))
		{
			GameObject g = (GameObject)Instantiate(ThemeSelect.GetThemeInfoForTheme(currentTheme).background, Vector3.zero, Quaternion.identity);
			backgrounds.Add(currentTheme, g.GetComponent<BackgroundSwitch>());

			g.transform.parent = NGUICamera.transform;
		}
	}
	
	public void SwitchBackground()
	{
		if (!backgrounds.ContainsKey(currentTheme))
		{
			return;
		}
		
		// The old background fades out before currentTheme changes, because the transition helpers
		// act on whichever theme currentTheme names.
		if (backgrounds[currentTheme].thisTheme != ThemeSelect.themeSelected)
		{
			//switch new one on
			TransitionOutCurrentBackground();
			currentTheme = ThemeSelect.GetTheme();
			CreateBackground();
			TransitionInCurrentBackground();
		}
		else
		{
			ActivateCurrentBackground();
		}
	}

	public bool CheckCongratulationsScreens()
	{
		PlayerProfile playerProfile = ProfileManager.instance.playerProfile;
		// Profile arrays are indexed by the theme's enum value, and Lite shares slot 0.
		int themeProfileIndex = (ThemeSelect.GetTheme() == ThemeSelect.ThemeId.Lite) ? 0 : (int)ThemeSelect.GetTheme();
		// Shows at most one screen per call, checked in the order levels, unlock, champion. Each
		// counter is bumped and saved before the push, so with counts 1, 0, 0 this call pushes
		// CongratulationsUnlock and the next call moves on to champion.
		if (playerProfile.displayCongratLevels [themeProfileIndex] == 0)
		{
			playerProfile.displayCongratLevels [themeProfileIndex]++;
			ProfileManager.instance.SaveAllPlayerProfiles ();

			PushScene(Scene.CongratulationsLevels, false);
			return true;
		}
		else if (playerProfile.displayCongratUnlock [themeProfileIndex] == 0)
		{
			playerProfile.displayCongratUnlock [themeProfileIndex]++;
			ProfileManager.instance.SaveAllPlayerProfiles ();

			PushScene(Scene.CongratulationsUnlock, false);
			return true;
		}
		else if (playerProfile.displayCongratChampion [themeProfileIndex] == 0)
		{
			playerProfile.displayCongratChampion [themeProfileIndex]++;
			ProfileManager.instance.SaveAllPlayerProfiles ();

			PushScene(Scene.CongratulationsChampion, false);
			return true;
		}

		return false;
	}

	public bool CheckBuyFullGameScreen()
	{
		return false;
	}
}
