/*
 * Runs one puzzle level from scene load to result in a scene-wide singleton MonoBehaviour.
 * OnLevelWasLoaded calls StartLevel, which resets counters and cameras and collects the scene's
 * LevelObjects. Light targets, anti-targets and mobs then report changes through the public
 * callbacks, and these keep the activation lists current. Each frame, Update reads those lists to
 * decide whether the level has been won or lost. It then starts a coroutine that wipes the screen,
 * records stars, unlocks and analytics, and leads on to the next level, the end-of-level screen or
 * the main menu.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Static accessor plus per-level state; the lists below are rebuilt or cleared by StartLevel, so
/// anything cached from them must not outlive a level load.
/// </summary>
public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Latched true by Update once the win or loss has been acted on; most callbacks check it so
    /// objects are not told to Win, Lose or MarkFinish again after the result is fixed.
    /// </summary>
    public bool levelEndedCompletely;

    /// <summary>
    /// Every GameLight found at level start; GetCurrentLight walks through it one entry per frame
    /// using currentLightIndex.
    /// </summary>
    List<GameLight> listLights = new List<GameLight>();
    /// <summary>
    /// Filled by StartLevel with every LightTarget whose IsTarget() is true; nothing in this class
    /// reads it after that.
    /// </summary>
    List<LightTarget> listTargets = new List<LightTarget>();
    /// <summary>
    /// Filled with the same IsTarget() objects as listTargets; its Count is the number of targets
    /// that must be activated to win, compared against listTargetsActivated.Count.
    /// </summary>
    List<LightTarget> listStars = new List<LightTarget>();
    LevelObject[] objects;
    /// <summary>
    /// Star targets currently lit; its Count is the star score returned by StarsEarned and saved by
    /// WonLevelCoroutine.
    /// </summary>
    List<LightTarget> listTargetsLit = new List<LightTarget>();
    /// <summary>
    /// Targets currently activated, added once each by LightingTargetActivated and removed on
    /// deactivation; success needs its Count to equal listStars.Count.
    /// </summary>
    List<LightTarget> listTargetsActivated = new List<LightTarget>();
    /// <summary>
    /// Anti-targets currently lit; any entry counts as a failure condition in mainGoalsLeft, and
    /// the earliest activation time starts the failure delay.
    /// </summary>
    List<LightTarget> listAntiTargetsActivated = new List<LightTarget>();
    /// <summary>
    /// Charging mobs currently active; while it is non-empty mainGoalsLeft reports true, so the
    /// level cannot be won.
    /// </summary>
    List<ChargingMob> listWalkersActive = new List<ChargingMob>();
    /// <summary>
    /// Following mobs currently active; these block a win only when
    /// GameParameters.WalkerPreventsWin is set.
    /// </summary>
    List<FollowingMob> listFollowersActive = new List<FollowingMob>();
    /// <summary>
    /// Set by ChargingWin and cleared by StartLevel; when non-null the level counts as lost and the
    /// camera and wipe centre on this object.
    /// </summary>
    GameObject chargerWinObj;

    /// <summary>
    /// Achievement entries whose theme, pack and level all match the selected level; rebuilt by
    /// StartLevel.
    /// </summary>
    public List<AchievementDatabase.AchievementData> levelSpecificAchievements = new List<AchievementDatabase.AchievementData>();
    /// <summary>
    /// Name passed to the last LoadLevel call, compared on the next call to count restarts.
    /// </summary>
    public string lastLevelLoaded = string.Empty;
    /// <summary>
    /// Stars still needed for the next challenge level, or zero or negative when this win crossed a
    /// threshold; set to 100 once every challenge level is reachable.
    /// </summary>
    public int starsToNextChallengeLevel = 100;
    /// <summary>
    /// Level index of the challenge level named by the star calculation in WonLevelCoroutine,
    /// offset by normalLevelsPerPack; -1 until a level has been won.
    /// </summary>
    public int nextChallengeLevelUnlocked = -1;
    /// <summary>
    /// One-based pack number that holds nextChallengeLevelUnlocked.
    /// </summary>
    public int nextChallengeLevelUnlockedInPack = -1;

    /// <summary>
    /// Per-attempt counters, all reset to zero or false in StartLevel and reported to analytics on
    /// win, loss or quit.
    /// </summary>
    public bool spongeCleared;
    public int movesTaken;
    public int boxMovesTaken;
    public int switchesActivated;
    public int pressurePadsActive;
    public int antiTargetsLit;
    public int antiTargetsDeactivated;
    public int objectsRotated;
    public int chargersWoke;
    public int chargersCharged;
    public int mirrorsMoved;
    public int videoHintsUsed;
    public int purchasedHintsUsed;
    /// <summary>
    /// Time.time values; TimeSinceLevelStart subtracts the start from the end to get the play
    /// duration.
    /// </summary>
    public float levelStartedTime;
    public float levelEndedTime;
    /// <summary>
    /// Zero on the first load of a level name, then incremented by each LoadLevel call with the
    /// same name.
    /// </summary>
    public int restartsInCurrentLevel;
    /// <summary>
    /// While true, OnLevelWasLoaded skips all level initialisation.
    /// </summary>
    public bool loadingCutscene;
    /// <summary>
    /// Stars above the level's previous best, found by WonLevelCoroutine; zero when this run did
    /// not beat the saved count.
    /// </summary>
    public int newStars;
    /// <summary>
    /// Camera component found by name in Awake; its position and size are copied to the other three
    /// cameras whenever they move, so all overlays stay aligned.
    /// </summary>
    public ScreenOverlayLighting mainCamera;
    private GameObject blendCamera;
    private GameObject mistBlendCamera;
    private GameObject overlayCamera;
    /// <summary>
    /// Main camera position at Awake, restored to every camera on each StartLevel.
    /// </summary>
    Vector3 originalPosition;
    private static LevelManager _instance;
    /// <summary>
    /// Orthographic sizes used for the loss zoom; the animation goes from 6.4 toward 3.2, halving
    /// the visible height.
    /// </summary>
    private float originalCameraSize = 6.4f;
    private float wonCameraSize = 3.2f;
    /// <summary>
    /// Every Wipe in the scene, found in StartLevel; the coroutines reset each one to open or close
    /// the screen.
    /// </summary>
    Wipe[] wipeCircles;
    /// <summary>
    /// Maps seconds since the level ended to a 0..1 blend for the loss zoom and pan.
    /// </summary>
    public AnimationCurve zoomCurve;
    /// <summary>
    /// Advanced once per Update and wrapped by the number of lights, so successive frames return
    /// different lights from GetCurrentLight.
    /// </summary>
    private int currentLightIndex;

    /// <summary>
    /// Looks up the scene's LevelManager once and caches it; later calls return the cached object
    /// until Unity destroys it and the null check finds it again.
    /// </summary>
    public static LevelManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<LevelManager>();
            }
            return _instance;
        }
    }
    
    public int NumberOfLights() { return listLights.Count; }

    /// <summary>
    /// Index of the last initialised scene, starting at -1 so that the first load is never treated
    /// as a reload.
    /// </summary>
    private int screens = -1;

    /// <summary>
    /// Finds the cameras by their scene names; MistBlendCamera may be absent, so every later use of
    /// it is null-checked, while the others are assumed to exist.
    /// </summary>
    void Awake()
    {
        mainCamera = GameObject.Find("Main Camera").GetComponent<ScreenOverlayLighting>();
        originalPosition = mainCamera.transform.position;
        blendCamera = GameObject.Find("BlendCamera");
        mistBlendCamera = GameObject.Find("MistBlendCamera");
        overlayCamera = GameObject.Find("OverlayCamera");
    }
    
    /// <summary>
    /// Counts restarts by name: loading "A", then "A" again gives restartsInCurrentLevel 1, while
    /// loading "B" resets it to 0.
    /// </summary>
    public void LoadLevel(string name)
    {
        if (name == lastLevelLoaded)
        {
            ++restartsInCurrentLevel;
        }
        else
        {
            restartsInCurrentLevel = 0;
        }
        Application.LoadLevel(name);
        lastLevelLoaded = name;
    }
    
    //level initialisation happens here, after all objects in the scene are loaded
    void OnLevelWasLoaded()
    {
        // Cutscene scenes contain no level to set up.
        if (loadingCutscene)
            return;
        
        //used because still show main menu background in main menu scene
        if (Application.loadedLevelName == "EmptyBackground" || Application.loadedLevelName == "Main")
            return;

        // StartLevel has to come before the scene push and the tutorial notices, so the lists and
        // counters are valid when tutorial code reacts.
        StartLevel();

        UISwitchManager.instance.PushScene(UISwitchManager.Scene.PlayingLevel, false);
        TutorialManager.instance.TutorialNotifier(TutorialEvent.Type.SceneOpened, Application.loadedLevel);

        // The same level index loaded twice in a row means a restart, and the tutorial is told
        // about the reload as well as the opening.
        if (screens == Application.loadedLevel)
        {
            TutorialManager.instance.TutorialNotifier(TutorialEvent.Type.SceneReloaded, Application.loadedLevel);
        }
        screens = Application.loadedLevel;
    }

    //resets the level state and collects the level objects
    public void StartLevel()
    {
        // Stops any wipe or end-of-level coroutine left over from the previous attempt before the
        // state it uses is reset.
        StopAllCoroutines();
        listLights.Clear();
        listTargets.Clear();
        listStars.Clear();

        // Every LevelObject in the new scene; the win, lose and finish broadcasts below all
        // iterate this array.
        objects = GameObject.FindObjectsOfType(typeof(LevelObject)) as LevelObject[];

        wipeCircles = GameObject.FindObjectsOfType(typeof(Wipe)) as Wipe[];
        AudioManager.instance.PlayOneShot(null, GameParameters.instance.wipeOpen);
        for (int i = 0; i < wipeCircles.Length; ++i)
        {
            // Opens every wipe from the centre of the screen at the start of each level.
            wipeCircles[i].Reset(new Vector4(0.5f, 0.5f, 1.0f, 1.0f), 1.5f, 0.0f, 2);
        }

        listTargetsLit.Clear();
        listTargetsActivated.Clear();
        listAntiTargetsActivated.Clear();
        listWalkersActive.Clear();
        listFollowersActive.Clear();
        chargerWinObj = null;

        levelEndedCompletely = false;
        spongeCleared = false;
        movesTaken = 0;
        boxMovesTaken = 0;
        switchesActivated = 0;
        pressurePadsActive = 0;
        antiTargetsLit = 0;
        antiTargetsDeactivated = 0;
        objectsRotated = 0;
        chargersWoke = 0;
        chargersCharged = 0;
        mirrorsMoved = 0;
        videoHintsUsed = 0;
        purchasedHintsUsed = 0;
        // Time.time at level start; levelEndedTime is not reset here and keeps its previous value
        // until the next end.
        levelStartedTime = Time.time;

        // Camera reset undoes the zoom and pan from a previous loss, because the camera objects
        // persist across level loads.
        if (mainCamera != null)
        {
            //reset camera overlays
            mainCamera.transform.position = originalPosition;
            mainCamera.camera.orthographicSize = originalCameraSize;
            mainCamera.DeactivateIntensityCurve();

            blendCamera.transform.position = originalPosition;
            blendCamera.camera.orthographicSize = originalCameraSize;
            if (mistBlendCamera != null)
            {
                mistBlendCamera.transform.position = originalPosition;
                mistBlendCamera.camera.orthographicSize = originalCameraSize;
            }
            overlayCamera.transform.position = originalPosition;
            overlayCamera.camera.orthographicSize = originalCameraSize;
        }

        //collect the lights and targets of the level
        foreach (LevelObject obj in objects)
        {
            GameLight light = obj as GameLight;
            LightTarget target = obj as LightTarget;

            //collect lights
            if (light != null)
            {
                listLights.Add(light);
            }

            //collect targets
            if (target != null)
            {
                if (target.IsTarget())
                {
                    listTargets.Add(target);
                }
            }

            //collect star targets
            if (target != null)
            {
                if (target.IsTarget())
                {
                    listStars.Add(target);
                }
            }
        }

        //initialise level specific achievements
        levelSpecificAchievements.Clear();
        // Current theme, pack and level select which achievement entries belong to this level.
        ThemeSelect.ThemeId currentTheme = ThemeSelect.GetTheme();
        int currentPackNo = PackSelect.GetSelectedPackNumber();
        int currnetLevelNo = LevelSelect.GetSelectedLevel();
        foreach (AchievementDatabase.AchievementData achievement in AchievementDatabase.instance.achievements)
        {
            if (achievement.theme == currentTheme && achievement.packNo == currentPackNo && achievement.levelNo == currnetLevelNo)
            {
                levelSpecificAchievements.Add(achievement);
            }
        }
    }

    /// <summary>
    /// Polls the timing of win and loss each frame, fires the end-of-level handling once, then
    /// animates the loss camera during the first half second afterwards.
    /// </summary>
    private void Update()
    {
        //only process end level events when in the playing level scene
        if (UISwitchManager.instance.currentScene != UISwitchManager.Scene.PlayingLevel)
            return;

        // Both finders return -1 when their condition does not currently hold.
        float endLevelSuccessTime = findEndOfLevelSuccessTime();
        float endLevelFailureTime = findEndOfLevelFailureTime();
        
        //if level ended and not yet triggered the end of level events:
        if (!levelEndedCompletely)
        {
            //level success
            if (
                (endLevelSuccessTime > 0 && Time.time > Mathf.Max(endLevelSuccessTime, DragManager.instance.lastTouchTime) + GameParameters.instance.EndOfLevelSuccessDelay && !mainGoalsLeft())
                || 
                (chargerWinObj != null || endLevelFailureTime > 0 && Time.time > endLevelFailureTime + GameParameters.instance.EndOfLevelFailureDelay) //level failure
                )
            {
                // The branch below uses mainGoalsLeft to tell a loss from a win, because this
                // condition can be true either way.
                levelEndedCompletely = true;
                levelEndedTime = Time.time;

                foreach (LevelObject objectEnd in objects)
                {
                    // Every object gets MarkComplete, on a win and on a loss alike.
                    objectEnd.MarkComplete(); //allow objects to do useful things when the level ends
                }
                
                // Loss path: a lit anti-target, a charger win or an active mob is still present.
                if (mainGoalsLeft())
                {
                    //only choose the end of level music and giggle if there hasn't been a fixed end of level music set. ie. for tutorial level
                    if (MusicController.instance.endOfLevelMusic == null)
                    {
                        //play end of level ha-ha! laugh on charger win
                        if (chargerWinObj != null)
                        {
                            AudioManager.instance.PlayOneShot(null, ThemeSelect.GetThemeSet().musicSet.chargerWinGiggle);
                        }

                        //play end of level music
                        //if the last anti-target does something spooky then play the thriller music, else the generic failure music
                        if (listAntiTargetsActivated.Count > 0 && listAntiTargetsActivated[listAntiTargetsActivated.Count - 1].doThriller)
                        {
                            MusicController.instance.endOfLevelMusic = AudioManager.instance.PlayOneShot(null, ThemeSelect.GetThemeSet().musicSet.thrillerMusic);
                        }
                        else
                        {
                            MusicController.instance.endOfLevelMusic = AudioManager.instance.PlayOneShot(null, ThemeSelect.GetThemeSet().musicSet.loseMusic);
                        }
                    }

                    //switch to the end of level music
                    if (MusicController.instance.endOfLevelMusic != null)
                    {
                        MusicController.instance.musicState = MusicController.MusicState.MUSIC_ENDOFLEVEL;
                    }


                    if (chargerWinObj != null)
                    {
                        AchievementManager.Unlock("charger_lose");
                    }
                    // "nearly_won" unlocks when a pending win would have fired within the
                    // achievement's parameter of the moment the loss was recorded. Example: win
                    // due at 12.0, loss at 11.5, parameter 1, so 0.5 <= 1 unlocks.
                    if (endLevelSuccessTime > 0)
                    {
                        if (Mathf.Max(endLevelSuccessTime, DragManager.instance.lastTouchTime) + GameParameters.instance.EndOfLevelSuccessDelay - levelEndedTime <= AchievementDatabase.GetParameter1("nearly_won"))
                        {
                            AchievementManager.Unlock("nearly_won");
                        }
                    }
                    TutorialManager.instance.TutorialNotifier(TutorialEvent.Type.LevelFailed, 0);

                    //record failure information
                    TimeSpan failureTime = TimeSinceLevelStart();
                    Analytics.LogDesignEvent("failure:time", (float)failureTime.TotalSeconds);
                    Analytics.LogDesignEvent("failure:moves", movesTaken);
                    Analytics.LogDesignEvent("failure:hintsUsed:video", videoHintsUsed);
                    Analytics.LogDesignEvent("failure:hintsUsed:purchased", purchasedHintsUsed);

                    StartCoroutine(FailedLevelCoroutine());
                }
                else
                {
                    // Win path: the tutorial hears first, then the coroutine records stars and
                    // shows the end-of-level screen.
                    TutorialManager.instance.TutorialNotifier(TutorialEvent.Type.LevelSuccess, 0);
                    StartCoroutine(WonLevelCoroutine());
                }
            }
        }

        //camera animation for end of level when you lose
        if (levelEndedCompletely)
        {
            if (mainGoalsLeft())
            {
                // The loss animation runs only for the first 0.5 s after the level ended.
                if (Time.time - levelEndedTime <= 0.5f)
                {
                    //force a render to the BlendCamera!
                    BlendController.instance.requiresRender = true;

                    //switch to the end of level music
                    if (MusicController.instance.endOfLevelMusic != null)
                    {
                        MusicController.instance.musicState = MusicController.MusicState.MUSIC_ENDOFLEVEL;
                    }


                    //code to animate the camera while the wipe is closing
                    float animTime = Time.time - levelEndedTime;
                    float animScale = zoomCurve.Evaluate(animTime);
                    float cameraSize = wonCameraSize - originalCameraSize;
                    float newCameraSize = originalCameraSize + cameraSize * animScale;
                    mainCamera.camera.orthographicSize = newCameraSize;
                    blendCamera.camera.orthographicSize = newCameraSize;
                    if (mistBlendCamera != null)
                    {
                        mistBlendCamera.camera.orthographicSize = newCameraSize;
                    }
                    overlayCamera.camera.orthographicSize = newCameraSize;

                    //transition camera movement:
                    Vector3 cameraTarget = GetChargerWinObj().transform.position * animScale;
                    cameraTarget.z = -10;
                    mainCamera.transform.position = cameraTarget;
                    blendCamera.transform.position = cameraTarget;
                    if (mistBlendCamera != null)
                    {
                        mistBlendCamera.transform.position = cameraTarget;
                    }
                    overlayCamera.transform.position = cameraTarget;
                    cameraTarget.z = 0;
                }
            }
        }
        // Cycles the light index each frame, for example 0,1,2,0 with three lights.
        currentLightIndex = (currentLightIndex + 1) % listLights.Count;
    }

    /// <summary>
    /// Returns the light chosen by the rotating index, or null when the list is shorter than the
    /// index, which happens right after StartLevel clears it.
    /// </summary>
    public GameObject GetCurrentLight()
    {
        // NOTE: list of lights can get cleared from start level!! be warned
        if (listLights.Count <= currentLightIndex)
            { return null; }

        return listLights[currentLightIndex].gameObject;
    }

    /// <summary>
    /// Reports the current attempt on quit, with totals broken down by star count and a separate
    /// set for runs under three stars.
    /// </summary>
    void OnApplicationQuit()
    {
        // TimeSinceLevelStart uses levelEndedTime, which is only set when a level ends.
        System.TimeSpan ts = TimeSinceLevelStart();
        int starsEarned = StarsEarned();
        Analytics.LogDesignEvent("quit:time", (float)ts.TotalSeconds);
        Analytics.LogDesignEvent("quit:moves", movesTaken);
        Analytics.LogDesignEvent("quit:restarts", restartsInCurrentLevel);
        Analytics.LogDesignEvent("quit:hintsUsed:video", videoHintsUsed);
        Analytics.LogDesignEvent("quit:hintsUsed:purchased", purchasedHintsUsed);
        Analytics.LogDesignEvent("quit:" + starsEarned + "stars:time", (float)TimeSinceLevelStart().TotalSeconds);
        Analytics.LogDesignEvent("quit:" + starsEarned + "stars:restarts", restartsInCurrentLevel);
        if (starsEarned < 3)
        {
            Analytics.LogDesignEvent("quit:lessThan3Stars:time", (float)TimeSinceLevelStart().TotalSeconds);
            Analytics.LogDesignEvent("quit:lessThan3Stars:restarts", restartsInCurrentLevel);
        }
    }

    //Store event in level manager for any level objects to alter their own behaviour on
    public void ReportSpongeClear()
    {
        spongeCleared = true;
    }

    //lets every pressure pad check again what lies on it, after a light changed colour
    public void RecalculatePressurePads()
    {
        foreach (PressurePad pad in GameObject.FindObjectsOfType(typeof(PressurePad)) as PressurePad[])
        {
            pad.Update();
        }
    }

    //records the player's hint stock when leaving a level
    public void PopulateHintsRemainingInAnalytics()
    {
        // Sends the profile's current available hint count as a single analytics value.
        Analytics.LogDesignEvent("hintsRemaining", ProfileManager.instance.playerProfile.availableHints);
    }

    public void ShowPauseMenu()
    {
        UISwitchManager.instance.PushScene(UISwitchManager.Scene.PauseMenu, false);
    }

    //returns the number of lights that are being emitted in the level. Used to decide how many achievement pips to display
    public int NumberOfLightsOnInLevel()
    {
        List<GameObject> lightsHit = new List<GameObject>();
        foreach (GameLight light in listLights)
        {
            foreach (GameObject lightBeam in light.GetComponent<Light2D>().getMirrors())
            {
                //added to list if does not already contain instance
                if (!lightsHit.Contains(lightBeam.transform.parent.gameObject))
                {
                    lightsHit.Add(lightBeam.transform.parent.gameObject);
                }
            }
        }
        return lightsHit.Count;
    }

    /// <summary>
    /// The span from levelStartedTime to levelEndedTime as a TimeSpan, for example 10 s to 72.5 s
    /// gives 62.5 seconds.
    /// </summary>
    public TimeSpan TimeSinceLevelStart()
    {
        return System.TimeSpan.FromSeconds(levelEndedTime - levelStartedTime);
    }

    /// <summary>
    /// The number of star targets lit at the moment of the call.
    /// </summary>
    public int StarsEarned()
    {
        return listTargetsLit.Count;
    }


    /// Lighting Target - Functions related to Star Lights

    //            ///////////////////////////////////////////////////////////
    //            ///                                                         ///
    //            ///     Star Light Hit                                      ///
    //            ///                                                         ///
    //            ///         Called when Lighting Star is hit by a Light     ///
    //            ///         first time OnLightEnter() is called.            ///
    //            ///     Plays the star sound.                               ///
    //            ///////////////////////////////////////////////////////////

    public void LightTargetLit(LightTarget target)
    {
        if (listTargetsLit.Contains(target) == false)
        {
            listTargetsLit.Add(target);

            TutorialManager.instance.TutorialNotifier(TutorialEvent.Type.StarLit, listTargetsLit.Count);

            // Sound follows the running count: the second star plays star2, the third plays star3,
            // and every other count, including the first and any above three, plays star1.
            switch (listTargetsLit.Count)
            {
                case (3): { AudioManager.instance.PlayOneShot(target.gameObject, ThemeSelect.GetThemeSet().sfxSet.star3); } break;
                case (2): { AudioManager.instance.PlayOneShot(target.gameObject, ThemeSelect.GetThemeSet().sfxSet.star2); } break;
                default: { AudioManager.instance.PlayOneShot(target.gameObject, ThemeSelect.GetThemeSet().sfxSet.star1); } break;
            }
        }
    }

    //            ///////////////////////////////////////////////////////////
    //            ///                                                         ///
    //            ///     Star Light Leave                                    ///
    //            ///                                                         ///
    //            ///         Called when Lighting Star is hit by a Light     ///
    //            ///         last time OnLightLeave() is called              ///
    //            ///////////////////////////////////////////////////////////

    public void LightTargetUnlit(LightTarget target)
    {
        listTargetsLit.Remove(target);
        TutorialManager.instance.TutorialNotifier(TutorialEvent.Type.StarUnlit, listTargetsLit.Count);
    }






    /// <summary>
    /// Returns the latest activation time among the activated targets, which is when the last
    /// needed target came on. Example with times 3.0, 7.5 and 5.0 gives 7.5.
    /// </summary>
    public float findEndOfLevelSuccessTime()
    {
        //Success:  Only returns a time if all Star Targets are in the Activated State
        if (listTargetsActivated.Count != listStars.Count)
            { return -1; }

        // Only reached when the counts match, so the list holds as many entries as there are
        // targets to light.
        float endLevelSuccessTime = listTargetsActivated[0].activationTime;
        
        for (int i = 1; i < listTargetsActivated.Count; i++)
            { endLevelSuccessTime = Mathf.Max(listTargetsActivated[i].activationTime, endLevelSuccessTime); }

        return endLevelSuccessTime;

    }




    /// Lighting Target - Functions related to Standard Lights
    
    //            ///////////////////////////////////////////////////////////
    //            ///                                                         ///
    //            ///     Lighting Target is Activated                        ///
    //            ///                                                         ///
    //            ///     Adds targets and checks sucess of level             ///
    //            ///                                                         ///
    //            ///         Called when Lighting Target is first light     ///
    //            ///         up by a light.                                  ///
    //            ///////////////////////////////////////////////////////////

    public void LightingTargetActivated(LightTarget target)
    {
        if (listTargetsActivated.Contains(target) == false)
        {
            listTargetsActivated.Add(target);
            TutorialManager.instance.TutorialNotifier(TutorialEvent.Type.TargetActivated, listTargetsActivated.Count);
        }

        target.activationTime = Time.time;

        // When every target is active and no failure condition remains, the win response runs
        // immediately, without waiting for Update's delay.
        if (mainGoalsUnchecked())
            { HandleSuccessfulLevel(); }
    }

    //            ///////////////////////////////////////////////////////////
    //            ///                                                         ///
    //            ///     Lighting Target is Deactivated                      ///
    //            ///                                                         ///
    //            ///     Removes target and resets objects if the level      ///
    //            ///     had been won                                        ///
    //            ///                                                         ///
    //            ///         Called when Lighting Target is no longer lit   ///
    //            ///////////////////////////////////////////////////////////

    public void LightingTargetDeactivated(LightTarget target)
    {
        //remember whether the level was won before this target went out
        bool NegativeSuccess = false;
        // Must be checked before the removal below, because afterwards the counts no longer match.
        if (mainGoalsUnchecked())
        { NegativeSuccess = true; }

        listTargetsActivated.Remove(target);
        TutorialManager.instance.TutorialNotifier(TutorialEvent.Type.TargetUnlit, listTargetsActivated.Count);

        // Lowers the overlay intensity after any target goes dark, whether or not the level was
        // fully met before.
        mainCamera.UpdateIntensityCurve(false);

        //if it was won then reset every object
        if (NegativeSuccess)
        {
            foreach (LevelObject obj in objects)
            {
                LightTarget target2 = obj as LightTarget;

                // Targets whose SkipsLevelLose returns true are left out of the reset.
                if (target2 != null)
                    if (target2.SkipsLevelLose())
                        continue;

                obj.MarkFinish();
            }
        }
    }



    /// <summary>
    /// Returns the earliest activation among lit anti-targets, so the failure delay counts from the
    /// first one. Example with 4.0 and 2.5 gives 2.5.
    /// </summary>
    public float findEndOfLevelFailureTime()
    {
        //Failure: Only returns a time if any ANTI-Target is in the Activated State
        if (listAntiTargetsActivated.Count == 0)
            { return -1; }

        //get the earliest activation time of all the anti-targets
        float endLevelFailureTime = listAntiTargetsActivated[0].activationTime;
        for (int i = 1; i < listAntiTargetsActivated.Count; ++i)
            { endLevelFailureTime = Mathf.Min(listAntiTargetsActivated[i].activationTime, endLevelFailureTime); }
        return endLevelFailureTime;
    }


    //            ///////////////////////////////////////////////////////////
    //            ///                                                         ///
    //            ///     Anti-Target Activated                               ///
    //            ///                                                         ///
    //            ///     Called when Anti Target is first lit.           ///
    //            ///     Adds targets and notifies objects of the failure  ///
    //            ///////////////////////////////////////////////////////////

    public void AntiTargetActivated(LightTarget target)
    {
        if (listAntiTargetsActivated.Contains(target) == false)
        {
            listAntiTargetsActivated.Add(target);
            TutorialManager.instance.TutorialNotifier(TutorialEvent.Type.AntiTargetActivated, listAntiTargetsActivated.Count);
        }

        // Refreshed on every call, which moves this anti-target's place in the failure timing.
        target.activationTime = Time.time;

        if (!levelEndedCompletely)
        {
            foreach (LevelObject obj in objects)
            {
                obj.Lose(); //allows an object to have a custom response when the level is being failed
            }
        }

        // The profile counter goes up on every call, including repeats for an anti-target already
        // in the list, and the achievement unlocks once it reaches the database threshold.
        PlayerProfile profile = ProfileManager.instance.playerProfile;
        profile.mummiesWoken++;
        if (profile.mummiesWoken >= AchievementDatabase.GetParameter1("mummies_woken"))
        {
            AchievementManager.Unlock("mummies_woken");
        }
    }




    //            ///////////////////////////////////////////////////////////
    //            ///                                                         ///
    //            ///     Anti-Target Deactivated                             ///
    //            ///                                                         ///
    //            ///     Removes Anti targets and checks success of level    ///
    //            ///////////////////////////////////////////////////////////
    public void AntiTargetDeactivated(LightTarget target)
    {
        listAntiTargetsActivated.Remove(target);
        TutorialManager.instance.TutorialNotifier(TutorialEvent.Type.AntiTargetUnlit, listAntiTargetsActivated.Count);

        if (!levelEndedCompletely)
        {
            foreach (LevelObject obj in objects)
            {
                LightTarget target2 = obj as LightTarget;

                if (target2 != null)
                    if (target2.SkipsLevelLose())
                        continue;

                obj.MarkFinish();
            }

            if (mainGoalsUnchecked())
                { HandleSuccessfulLevel(); }
        }
    }


    //            ///////////////////////////////////////////////////////////
    //            ///                                                         ///
    //            ///     Walker Mob Active                                   ///
    //            ///                                                         ///
    //            ///     Records an active charging mob.                     ///
    //            ///////////////////////////////////////////////////////////

    public void AddChargingMob(ChargingMob ch)
    {
        if (listWalkersActive.Contains(ch) == false)
            { listWalkersActive.Add(ch); }
    }

    //            ///////////////////////////////////////////////////////////
    //            ///                                                         ///
    //            ///     Walker Mob Deactivated                              ///
    //            ///                                                         ///
    //            ///     Check if level success due to walker.               ///
    //            ///                                                         ///
    //            ///     Called when WalkerMob Removed from Light            ///
    //            ///                                                         ///
    //            ///////////////////////////////////////////////////////////
    public void RemoveChargingMob(ChargingMob ch)
    {
        listWalkersActive.Remove(ch);

        if (!levelEndedCompletely)
        {
            foreach (LevelObject obj in objects)
            {
                LightTarget target = obj as LightTarget;

                if (target != null)
                    if (target.SkipsLevelLose())
                        continue;

                obj.MarkFinish();
            }

            if (mainGoalsUnchecked())
                { HandleSuccessfulLevel(); }
        }
    }

    /// <summary>
    /// Registers a following mob once; it blocks the win only when WalkerPreventsWin is set.
    /// </summary>
    public void AddFollowingMob(FollowingMob ch)
    {
        if (listFollowersActive.Contains(ch) == false)
        { listFollowersActive.Add(ch); }
    }

    /// <summary>
    /// Same reset-and-recheck steps as RemoveChargingMob, for following mobs.
    /// </summary>
    public void RemoveFollowingMob(FollowingMob ch)
    {
        listFollowersActive.Remove(ch);

        if (!levelEndedCompletely)
        {
            foreach (LevelObject obj in objects)
            {
                LightTarget target = obj as LightTarget;

                if (target != null)
                    if (target.SkipsLevelLose())
                        continue;

                obj.MarkFinish();
            }

            if (mainGoalsUnchecked())
                { HandleSuccessfulLevel(); }
        }
    }

    //            ///////////////////////////////////////////////////////////
    //            ///                                                         ///
    //            ///     Charger Won Level                                   ///
    //            ///                                                         ///
    //            ///     Sometimes the charger mob is too slow to reach      ///
    //            ///     the final light before it is interrupted by         ///
    //            ///     the player. This function is used to record the     ///
    //            ///     failure as occurring due to the charger.            ///
    //            ///////////////////////////////////////////////////////////

    public void ChargingWin(GameObject walkerObj)
    {
        chargerWinObj = walkerObj;

        if (levelEndedCompletely == false)
        {
            foreach (LevelObject obj in objects)
            { obj.Lose(); }
        }
    }

    //            ///////////////////////////////////////////////////////////
    //            ///                                                         ///
    //            ///     Level Failing                                       ///
    //            ///                                                         ///
    //            ///     Returns true if anything prevents the level from    ///
    //            ///     being won: a lit anti-target, a charger win, an     ///
    //            ///     active charging mob or a following mob.             ///
    //            ///                                                         ///
    //            ///////////////////////////////////////////////////////////
    public bool mainGoalsLeft()
    {
        return listAntiTargetsActivated.Count > 0 || chargerWinObj != null || listWalkersActive.Count > 0 || (listFollowersActive.Count > 0 && GameParameters.instance.WalkerPreventsWin);
    }


    /// <summary>
    /// True when every target is activated and nothing in mainGoalsLeft holds, which is the
    /// immediate win condition used by the target and mob callbacks.
    /// </summary>
    public bool mainGoalsUnchecked()
    {
        return listTargetsActivated.Count == listStars.Count && !mainGoalsLeft();
    }


    //            ///////////////////////////////////////////////////////////
    //            ///                                                         ///
    //            ///     Level Outcome Reached                               ///
    //            ///                                                         ///
    //            ///     True if an anti-target is lit or all star targets   ///
    //            ///     are activated.                                      ///
    //            ///                                                         ///
    //            ///////////////////////////////////////////////////////////

    public bool levelOutcomeReached()
    {
        return listAntiTargetsActivated.Count > 0 || listTargetsActivated.Count == listStars.Count;
    }
    /// -- End of Lighting Target -- ///




    //returns the charger that won the level, or else the anti-target that was lit first
    public GameObject GetChargerWinObj()
    {
        if (chargerWinObj != null)
            { return chargerWinObj; }

        if (listAntiTargetsActivated.Count == 0)
            { return null; }

        // Linear scan that keeps the earliest activationTime; on ties the entry added first wins.
        LightTarget firstTarget = listAntiTargetsActivated[0];
        float firstTime = listAntiTargetsActivated[0].activationTime;
        for (int i = 1; i < listAntiTargetsActivated.Count; ++i)
        {
            if (listAntiTargetsActivated[i].activationTime < firstTime)
            {
                firstTarget = listAntiTargetsActivated[i];
                firstTime = firstTarget.activationTime;
            }
        }
        return firstTarget.gameObject;
    }

    /// <summary>
    /// Material of the first child SpriteRenderer on the earliest-listed activated target, or null
    /// when none is active.
    /// </summary>
    public Material GetActivatedTargetMaterial()
    {
        if (listTargetsActivated.Count > 0)
        {
            SpriteRenderer sprite = listTargetsActivated[0].GetComponentInChildren<SpriteRenderer>();
            return sprite.material;
        }
        return null;
    }




    //            ///////////////////////////////////////////////////////////
    //            ///                                                         ///
    //            ///      Level Won                                          ///
    //            ///                                                         ///
    //            ///     Called when all targets are hit and nothing         ///
    //            ///     prevents the win. Updates the lighting and lets     ///
    //            ///     every object respond if the level has not ended.    ///
    //            ///////////////////////////////////////////////////////////

    void HandleSuccessfulLevel()
    {
        mainCamera.UpdateIntensityCurve(true);

        if (!levelEndedCompletely)
        {
            foreach (LevelObject obj in objects)
            {
                obj.Win(); //allows an object to have a custom response when the level is won
            }
        }
    }

    /// <summary>
    /// Closes the wipes onto the losing object over two stages, 3.5 s then 0.5 s, and returns to
    /// the main menu.
    /// </summary>
    IEnumerator FailedLevelCoroutine()
    {
        // Screen pixels divided by the screen size give 0..1 coordinates; on a 1920x1080 screen a
        // point at (960, 270) becomes (0.5, 0.25).
        Vector3 contactPos = mainCamera.camera.WorldToScreenPoint(GetChargerWinObj().transform.position);
        Vector4 screenPos = new Vector4(contactPos.x / Screen.width, contactPos.y / Screen.height, 1.0f, 1.0f);
        AudioManager.instance.PlayOneShot(null, GameParameters.instance.wipeCloseLoseStart);

        for (int i = 0; i < wipeCircles.Length; ++i)
        {
            wipeCircles[i].Reset(screenPos, 0.015f, 1.5f, 1.5f);
        }

        yield return new WaitForSeconds(3.5f);

        for (int i = 0; i < wipeCircles.Length; ++i)
        {
            wipeCircles[i].Reset(screenPos, 0.0f, 0.015f, 0.5f);
        }
        AudioManager.instance.PlayOneShot(null, GameParameters.instance.wipeCloseLoseEnd);

        yield return new WaitForSeconds(0.5f);
        
        LevelDatabase.LoadMainMenu();
    }

    /// <summary>
    /// Updates the ad counter, stars, challenge unlocks, congratulation flags and analytics, saves
    /// the profiles, then after the display delay and one rendered frame pushes the end-of-level
    /// screen.
    /// </summary>
    IEnumerator WonLevelCoroutine()
    {
        //records local copies for speed
        Globals global = Globals.instance;
        GameParameters gameParams = GameParameters.instance;
        BuildParameters buildParams = BuildParameters.instance;
        PlayerProfile profile = ProfileManager.instance.playerProfile;

        // show interstital ad every N levels won
        if (global.levelsCompletedThisSession == 0)
        {
            global.levelsCompletedThisSession = gameParams.interstitialAdEveryNLevels;
        }
        if (!mainGoalsLeft())
        {
            global.levelsCompletedThisSession--;
        }
        if (global.levelsCompletedThisSession == 0)
        {
            AdManager.instance.RequestVideoAd();
        }

        //delay time before we show the end of level dialog box
        float delayTime = gameParams.EndOfLevelDisplayDelay;

        int currPack = PackSelect.GetSelectedPackNumber();
        int currLevel = LevelSelect.GetSelectedLevel();
        int oldStars = profile.GetEarnedStarsTotal();
        // A negative saved count is treated as 0.
        int oldStarsInLevel = Mathf.Max(profile.NumStarsLevel(currLevel), 0);
        int starsEarned = StarsEarned();

        //update stars:
        newStars = Mathf.Max(0, starsEarned - oldStarsInLevel);
        profile.SetLevelStars(oldStarsInLevel + newStars);

        bool hasUnlocked = buildParams.isValidLevelSelection(currPack, currLevel);

        if (hasUnlocked)
        {
            profile.UpdateLastCompletedLevel();
        }

        //calculate how many stars until next challenge level
        int totalStars = oldStars + newStars;
        // Challenge levels come at every 18 stars after a 3-star offset, so totals 15, 33, 51 and
        // so on. Once the old total is within 3 stars of the last threshold
        // (challengeLevelsPerPack * packs * 18), none remain and the value is set to 100.
        if (oldStars >= buildParams.challengeLevelsPerPack * buildParams.totalPacks() * 18 - 3)
        {
            starsToNextChallengeLevel = 100;
        }
        else if ((oldStars + 3) / 18 < (totalStars + 3) / 18)
        {
            starsToNextChallengeLevel = -((totalStars + 3) % 18);
        }
        else
        {
            starsToNextChallengeLevel = 18 - ((totalStars + 3) % 18);
        }

        // total + 3 + starsToNext is a multiple of 18, giving challenge number k. The pack is (k -
        // 1) / challengeLevelsPerPack + 1 and the level is normalLevelsPerPack plus k's position
        // within that pack. With 2 per pack and k = 3 this is pack 2, level normal + 1.
        nextChallengeLevelUnlockedInPack = (totalStars + 3 + starsToNextChallengeLevel - 18) / (buildParams.challengeLevelsPerPack * 18) + 1;
        nextChallengeLevelUnlocked = ((totalStars + 3 + starsToNextChallengeLevel - (nextChallengeLevelUnlockedInPack - 1) * buildParams.challengeLevelsPerPack * 18) / 18) + buildParams.normalLevelsPerPack;


        //This includes the Lite Theme by making it 0
        ThemeSelect.ThemeId currentTheme = ThemeSelect.GetTheme();
        // Lite maps to index 0 in the congratulation arrays; other themes use their enum value.
        int themeNum = currentTheme == ThemeSelect.ThemeId.Lite ? 0 : (int)currentTheme;

        // A value of zero or less means this win crossed a threshold, so the computed challenge
        // level is unlocked in the profile.
        if (starsToNextChallengeLevel <= 0)
        {
            profile.UnlockChallengeLevel(currentTheme, nextChallengeLevelUnlockedInPack, nextChallengeLevelUnlocked);
        }

        //handle new congrats screen when completing a challenge level
        if (currPack == buildParams.totalPacks() && currLevel == 20)
        {
            if (profile.displayCongratLevels[themeNum] == -1)
            {
                profile.displayCongratLevels[themeNum] = 0;
            }
        }
        // Star thresholds assume 3 stars per level: all normal packs fully starred, then all
        // packs.
        if (totalStars >= buildParams.totalNormalPacks() * buildParams.levelsPerPack * 3 && profile.displayCongratUnlock[themeNum] == -1)
        {
            profile.displayCongratUnlock[themeNum] = 0;
            profile.displayCongratLevels[themeNum] = 1;
        }
        if (totalStars >= buildParams.totalPacks() * buildParams.levelsPerPack * 3 && profile.displayCongratChampion[themeNum] == -1)
        {
            profile.displayCongratChampion[themeNum] = 0;
            profile.displayCongratUnlock[themeNum] = 1;
            profile.displayCongratLevels[themeNum] = 1;
        }
        
        //time is the same as levelEndedTime - levelStartedTime
        System.TimeSpan ts = TimeSinceLevelStart();
        Analytics.LogDesignEvent("success:time", (float)ts.TotalSeconds);
        Analytics.LogDesignEvent("success:moves", movesTaken);
        Analytics.LogDesignEvent("success:stars", starsEarned);
        Analytics.LogDesignEvent("success:totalStars", totalStars);
        Analytics.LogDesignEvent("success:restarts", restartsInCurrentLevel);
        Analytics.LogDesignEvent("success:hintsUsed:video", videoHintsUsed);
        Analytics.LogDesignEvent("success:hintsUsed:purchased", purchasedHintsUsed);
        Analytics.LogDesignEvent("success:" + starsEarned + "stars:time", (float)TimeSinceLevelStart().TotalSeconds);
        Analytics.LogDesignEvent("success:" + starsEarned + "stars:restarts", restartsInCurrentLevel);
        if (starsEarned < 3)
        {
            Analytics.LogDesignEvent("success:lessThan3Stars:time", (float)TimeSinceLevelStart().TotalSeconds);
            Analytics.LogDesignEvent("success:lessThan3Stars:restarts", restartsInCurrentLevel);
        }
        // First-completion figures are only logged when the profile does not yet mark this level
        // completed.
        if (ProfileManager.instance.isFirstSession)
        {
            Analytics.LogDesignEvent("success:firstSession:" + Bootstrap.globalGetThemeName());
        }
        if (!profile.LevelCompleted(currLevel))
        {
            Analytics.LogDesignEvent("success:firstTime:" + Bootstrap.globalGetThemeName());
            Analytics.LogDesignEvent("success:firstTimeTime:", (float)TimeSinceLevelStart().TotalSeconds);
            Analytics.LogDesignEvent("success:firstTimeStars", starsEarned);
            Analytics.LogDesignEvent("success:firstTimeTotalStars", totalStars);
            Analytics.LogDesignEvent("success:firstTimeRestarts", restartsInCurrentLevel);
            Analytics.LogDesignEvent("success:firstTimeHintsUsed", videoHintsUsed + purchasedHintsUsed);
        }
        if (Globals.instance.colourMode != GameParameters.ColourMode.MODE_NORMAL)
        {
            Analytics.LogDesignEvent("success:colourblind:" + Globals.instance.colourMode.ToString().ToLowerInvariant());
        }

        // Saves after the star and unlock updates above, before the waits, so the result is kept
        // even if the game closes during the delay.
        ProfileManager.instance.SaveAllPlayerProfiles();

        yield return new WaitForSeconds(delayTime);

        //allow rendering of this frame including the light target animations!
        yield return new WaitForEndOfFrame();

        UISwitchManager.instance.PushScene(UISwitchManager.Scene.EndOfLevel, false);
    }



    /// <summary>
    /// Starts the close-and-advance sequence; nothing is loaded until the wipe has run for 1.5 s.
    /// </summary>
    public void GoToNextLevel()
    {
        StartCoroutine(NextLevelCoroutine());
    }

    IEnumerator NextLevelCoroutine()
    {
        Vector4 screenPos = new Vector4(0.5f, 0.5f, 1.0f, 1.0f);
        for (int i = 0; i < wipeCircles.Length; ++i)
        {
            wipeCircles[i].Reset(screenPos, 0.0f, 1.5f, 1.5f); //1.5 is normal speed
        }
        AudioManager.instance.PlayOneShot(null, GameParameters.instance.wipeCloseReload);

        //start closing the wipe before loading!
        yield return new WaitForSeconds(1.5f);

        Globals global = Globals.instance;
        // Shows the interstitial only when ads are enabled, the win countdown is at 0 and an ad is
        // ready; otherwise it loads the next level directly, and this coroutine itself does not
        // load a level after the ad.
        if (!global.bDisableAds && global.levelsCompletedThisSession == 0 && AdManager.instance.IsInterstitialAdAvailable())
        {
            // show the interstitial ad
            AdManager.instance.ShowVideoAd();
        }
        else
        {
            LoadNextLevel();
        }

        yield return null;
    }

    //determines the next level (and whether it is unlocked) and loads it
    public void LoadNextLevel()
    {
        ThemeSelect.ThemeId currentTheme = ThemeSelect.GetTheme();
        int currPack = PackSelect.GetSelectedPackNumber();
        int nextLevel = LevelSelect.GetSelectedLevel();
        int nextPack = currPack;
        int locked = BuildParameters.instance.IncrementWithClamp(ref nextPack, ref nextLevel);
        bool fullVersion = ThemeSelect.IsFullVersion();

        //the lite version only offers the first five levels
        bool liteLocked = !fullVersion && (nextLevel > 5 || nextLevel == BuildParameters.instance.normalLevelsPerPack + 1);
        if (liteLocked)
        {
            locked = 1;
        }

        // Crossing into another pack never auto-loads; the player goes back to pack selection.
        if (locked != 0 || currPack != nextPack)
        {
            instance.GoToMainMenu();
            UISwitchManager.instance.ClearSceneStack();

            //if Lite theme then go buy the full version, else go back to PackSelect
            if (!fullVersion)
            {
                UISwitchManager.instance.PushSceneNoDisplay(UISwitchManager.Scene.PackSelect);
                UISwitchManager.instance.PushScene(UISwitchManager.Scene.BuyAztecRuins, false);
            }
            else
            {
                UISwitchManager.instance.PushScene(UISwitchManager.Scene.PackSelect, false);
            }
        }
        else
        {
            string levelName = LevelDatabase.instance.GetLevel(currentTheme, nextPack, nextLevel);
            if (string.IsNullOrEmpty(levelName))
            {
                Debug.Log("Invalid level name: " + levelName);
            }
            else
            {
                Debug.Log("Loading level: " + levelName);
                LevelSelect.levelSelected = nextLevel;
                // Selection state is updated before loading so the new scene reads the right
                // level; pack 3 gives the key "Pack_03".
                PackSelect.packKeySelected = string.Format("Pack_{0:d2}", nextPack);
                UISwitchManager.instance.ClearSceneStack();
                LoadLevel(levelName);
            }
        }
    }

    /// <summary>
    /// EmptyBackground is one of the scenes OnLevelWasLoaded skips, so no level initialisation
    /// runs.
    /// </summary>
    public void GoToMainMenu()
    {
        Application.LoadLevel("EmptyBackground");
    }

    public void GoBackToMainMenu()
    {
        StartCoroutine(GoBackToMainMenuCoroutine());
    }

    /// <summary>
    /// Closes the wipes from the screen centre over 1.5 s before loading the main menu.
    /// </summary>
    IEnumerator GoBackToMainMenuCoroutine()
    {
        Vector4 screenPos = new Vector4(0.5f, 0.5f, 1.0f, 1.0f);
        for (int i = 0; i < wipeCircles.Length; ++i)
        {
            wipeCircles[i].Reset(screenPos, 0.0f, 1.5f, 1.5f);
        }
        AudioManager.instance.PlayOneShot(null, GameParameters.instance.wipeCloseReload);

        yield return new WaitForSeconds(1.5f);
        LevelDatabase.LoadMainMenu();
        yield return null;
    }

    /// <summary>
    /// Sends ResetLevelLanding to every LightTarget among the collected objects; other objects are
    /// untouched.
    /// </summary>
    public void GoView()
    {
        foreach (LevelObject obj in objects)
        {
            LightTarget target = obj as LightTarget;

            if (target != null)
                target.ResetLevelLanding(); //allows an object to reset their appearance when they (under this scenario) first appear in the level view
        }
    }
}
