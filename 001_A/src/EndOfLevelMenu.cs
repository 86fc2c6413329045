/*
 * Drives the end-of-level results screen. When enabled, it fills in the title, time, moves and
 * name, positions the buttons and portraits for normal versus trial levels, starts the win music
 * and plays the background tween. The screen then reveals itself in stages through OnBackground,
 * OnTop, OnMiddle, OnGotoLevel and OnBottom. Each stage is guarded by its own flag, so it runs at
 * most once per enable, and its delay is derived from the stars earned. A touch in Update sets a
 * skip flag that makes each remaining stage snap its tween to the end and call the next stage at
 * once. The last stage updates the profile's day streak, move total and achievements, then saves
 * all profiles.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Reads its results from the LevelManager, ProfileManager and parameter singletons rather than
/// being handed them, so they must describe the finished level by the time the object is enabled.
/// </summary>
public class EndOfLevelMenu : MonoBehaviour
{
	// Cumulative animation delays for extra star trails
	private const float StarTrailDelay = 0.2f;
	// Animation delay for middle star animation
	private const float StarAnimationDelay = 0.5f;
	// Animation delay before showing goto level button
	private const float GotoLevelDelay = 0.1f;

	// Local labels
	public ShadowLabel nameLabel;
	public ShadowLabel titleLabel;
	public ShadowLabel timeLabel;
	public ShadowLabel movesLabel;
	public ShadowLabel challengeLevelUnlocked;
	public ShadowLabel challengeLevelToUnlock;
	public ShadowLabel challengeLevelStars;
	
	// Stars on the end of level screen
	public EndOfLevelStar[] stars;

	// Public buttons on this screen
	public UIButton replayButton;
	public UIButton selectButton;
	public UIButton nextButton;
	public GotoLevelButton gotoLevelButton;
	
	// Screen widget parents
	public UITweener backgroundTweener;
	public UITweener topTweener;
	public UITweener middleTweener;
	public UITweener bottomTweener;
	public UITweener gotoLevelTweener;
	
	// Container with all the information about the challenge level being unlocked
	private GameObject unlockLevel;

	/// <summary>
	/// Both borders are shown only on trial levels, together with the pharaoh animator; the baby
	/// animator is shown on every other level.
	/// </summary>
	public UISprite leftBorder;
	public UISprite rightBorder;
	public ParticleSystem starTrailPrefab;
	
	// Buttons positions for number of stars earned
	// With new challenge level
	// Without new challenge level
	public float[] replayButtonXPosition;
	/// <summary>
	/// Like replayButtonXPosition, each of these arrays is indexed by OnEnable with 0 when a
	/// challenge level can be unlocked and 1 otherwise, so each needs at least two entries.
	/// </summary>
	public float[] selectButtonXPosition;
	public float[] nextButtonXPosition;

	// Sprites
	public SpriteRenderer babyRenderer;
	public Animator babyAnimator;
	public Animator pharaohAnimator;
	
	// Other end of level components
	private GameObject[] starTrails = new GameObject[3];
	/// <summary>
	/// Taken from tweenContainer in Awake, replayed by OnShake, and rewound and disabled by
	/// OnEnable.
	/// </summary>
	private UITweener challengeLevelTweener;
	public GameObject tweenContainer;
	public GameObject adWindow;
	
	// Skip animations
	private bool shouldSkipAnimation;
	
	// Current animation substates
	private bool topTransitioned;
	/// <summary>
	/// Each flag is set by the stage method one step before its name: OnBackground sets
	/// topTransitioned, OnTop sets middleTransitioned, OnMiddle sets gotoLevelTransitioned,
	/// OnGotoLevel sets bottomTransitioned and OnBottom sets bottomFinished.
	/// </summary>
	private bool middleTransitioned;
	private bool gotoLevelTransitioned;
	private bool bottomTransitioned;
	private bool bottomFinished;

	// End of level music is playing
	private bool isPlayingEndMusic;

	// Level specific achievements
	private static Dictionary<string, int> achievementIndices;

	/// <summary>
	/// Unity runs Awake before this object's first OnEnable, so the trail pool and the unlockLevel
	/// reference exist before the screen is first filled in.
	/// </summary>
	private void Awake ()
	{		
		// Zeroes the local x and y while keeping the depth.
		transform.localPosition = new Vector3(0, 0, transform.localPosition.z);

		// Challenge level tweener
		challengeLevelTweener = tweenContainer.GetComponent<UITweener>();
		// Kept disabled so the shake plays only when OnShake turns it on.
		challengeLevelTweener.enabled = false;
		
		// Unlocked challenge level text
		unlockLevel = challengeLevelToUnlock.transform.parent.gameObject;
		
		// Starting tweens for star trail animation
		for (int i = 0; i < starTrails.Length; i++)
		{
			// Three trail effects are built once here and reused by every PlayStarTrails call;
			// each is put on the NGUI layer and scaled up by 100.
			starTrails[i] = Extensions.SpawnParticleEffect(transform, starTrailPrefab, Vector3.zero).gameObject;
			starTrails[i].layer = LayerMask.NameToLayer("NGUI");
			starTrails[i].transform.localScale = 100 * Vector3.one;
			// Non-looping, so each trail plays once per activation.
			starTrails[i].particleSystem.loop = false;
			TweenPosition starTween = starTrails[i].AddComponent<TweenPosition>();
			starTween.enabled = false;
			// Every trail's tween reports to OnStarTrailFinished, so each finished trail updates
			// the goto-level button once.
			EventDelegate.Set(starTween.onFinished, OnStarTrailFinished);
			
			// Hidden until PlayStarTrails activates it.
			starTrails[i].SetActive(false);
		}
	}
	
	// Shake the challenge level unlocked box
	public void OnShake()
	{
		// Enabling, rewinding and then playing forward restarts the shake from its first frame,
		// even if a shake is already running.
		challengeLevelTweener.enabled = true;
		challengeLevelTweener.ResetToBeginning();
		challengeLevelTweener.PlayForward();
	}
	
	/// <summary>
	/// Update the end of level screen text and positions
	/// <para> based on the current level completion state </para>
	/// </summary>
	private void OnEnable()
	{
		PlayerProfile profile = ProfileManager.instance.playerProfile;
		
		// Both early returns happen before the stage flags are cleared, so in those cases nothing
		// on the screen is refreshed.
		if (profile == null)
		{
			return;
		}
		
		BuildParameters buildParameters = BuildParameters.instance;
		GameParameters parameters = GameParameters.instance;
		LevelManager manager = LevelManager.instance;

		if (manager.mainGoalsLeft())
		{
			Debug.LogError("EndOfLevelMenu enabled without having completed the level.");
			return;
		}

		// Read here for the label; UpdateAchievements reads the time again when the reveal ends.
		System.TimeSpan completedTime = manager.TimeSinceLevelStart();
		
		// Animation states
		shouldSkipAnimation = false;
		// These must be cleared on every enable, because each stage method returns at once if its
		// flag is still set from a previous run.
		topTransitioned = false;
		middleTransitioned = false;
		gotoLevelTransitioned = false;
		bottomFinished = false;
		bottomTransitioned = false;
		
		// Main BG tweener
		challengeLevelTweener.ResetToBeginning();
		challengeLevelTweener.enabled = false;
		
		// Disable all transition tweeners
		topTweener.ResetToBeginning();
		// Rewinding every stage tween before disabling it means each later stage starts from its
		// first frame.
		topTweener.enabled = false;
		bottomTweener.ResetToBeginning();
		bottomTweener.enabled = false;
		middleTweener.ResetToBeginning();
		middleTweener.enabled = false;
		gotoLevelTweener.ResetToBeginning();
		gotoLevelTweener.enabled = false;
		
		babyRenderer.material = manager.GetActivatedTargetMaterial();
		
		// Pack titles
		int packDifficulty = PackSelect.GetSelectedPackNumber();
		int levelIndex = LevelSelect.GetSelectedLevel();
		
		// A value under 100 takes the goto-level layout. OnMiddle and OnGotoLevel repeat the same
		// test, so all three must agree.
		bool isChallengeLevel = (manager.starsToNextChallengeLevel < 100);

		titleLabel.SetText(parameters.GetLocalisedLevelNumberString(ThemeSelect.GetTheme(), packDifficulty, levelIndex));

		// Time, Moves
		timeLabel.SetText(string.Format("{0} {1:D1}:{2:D2}", LocalizationSettings.GetText("Menu_Time"), completedTime.Minutes, completedTime.Seconds));
		movesLabel.SetText(LocalizationSettings.GetText("Menu_Moves") + " " + manager.movesTaken);
		
		// Level Name (depending on whether this is a challenge level).
		nameLabel.SetText(LocalizationSettings.GetText(Bootstrap.internalNameStatic, parameters.GetThemeTextSheetName(Bootstrap.internalThemeStatic)));
		
		// Next challenge level string
		int level, pack;
		// level and pack are reused below for the goto-level button, so the label and the button
		// name the same level.
		level = manager.nextChallengeLevelUnlocked;
		pack = manager.nextChallengeLevelUnlockedInPack;
		string challengeLevelString = parameters.GetLevelNumberString(pack, level);

		challengeLevelToUnlock.SetText(LocalizationSettings.GetText("Unlock_SubTitle") + " " + challengeLevelString);
		
		challengeLevelStars.SetText(manager.starsToNextChallengeLevel.ToString());
		
		// Starts hidden; only ShowNotEnoughStars shows it.
		unlockLevel.SetActive(false);
		
		int buttonPositionIndex = 0;
		
		if (!isChallengeLevel)
		{
			// Index 0 is the layout with the goto-level button, index 1 the layout without it.
			buttonPositionIndex = 1;
		}
		
		// Replay button
		replayButton.transform.localPosition = new Vector3(replayButtonXPosition[buttonPositionIndex], replayButton.transform.localPosition.y,replayButton.transform.localPosition.z);

		// Select level button
		selectButton.transform.localPosition = new Vector3(selectButtonXPosition[buttonPositionIndex], selectButton.transform.localPosition.y,selectButton.transform.localPosition.z);

		// Pharoah button
		nextButton.transform.localPosition = new Vector3(nextButtonXPosition[buttonPositionIndex], nextButton.transform.localPosition.y,nextButton.transform.localPosition.z);

		// The button is given its level even when it is hidden.
		gotoLevelButton.gameObject.SetActive(isChallengeLevel);
		gotoLevelButton.SetLevel(pack, level);

		// isTrialLevel comes from BuildParameters for the selected pack and level, separate from
		// isChallengeLevel above. It picks the borders, the pharaoh or baby animator, and the
		// trial win music.
		bool isTrialLevel = buildParameters.isChallengeLevel(packDifficulty, levelIndex);
				
		leftBorder.gameObject.SetActive(isTrialLevel);
		rightBorder.gameObject.SetActive(isTrialLevel);
		
		babyAnimator.gameObject.SetActive(!isTrialLevel);
		pharaohAnimator.gameObject.SetActive(isTrialLevel);
		
		UniRate.Instance.LogEvent(true);
		
		for (int i = 0; i < starTrails.Length; i++)
		{
			GameObject newStarTrail = starTrails[i];
			// Hides any trail left active by an earlier run.
			newStarTrail.SetActive(false);
		}
		
		int starCount = manager.StarsEarned();
		// The baby animator receives the earned star count as its StarCount parameter.
		babyAnimator.SetInteger("StarCount",starCount);
		
		for (int i = 0; i < stars.Length; i++)
		{
			// Every star is hidden here; OnTop shows only the earned ones.
			stars[i].Hide();
		}
		
		// Perform main BG scaling and trigger next subscene tween
		backgroundTweener.ResetToBeginning();
		backgroundTweener.enabled = true;
		// Starts the stage chain. Neither this method nor Update calls OnBackground, so the skip
		// path begins at OnTop.
		backgroundTweener.PlayForward();
		
		// Music control
		MusicController musicController = MusicController.instance;
		AudioManager audioManager = AudioManager.instance;
		// isPlayingEndMusic is true only when PlayOneShot returned a value for the chosen clip.
		musicController.endOfLevelMusic = audioManager.PlayOneShot(null, (isTrialLevel) ? ThemeSelect.GetThemeSet().musicSet.winMusicTrial : ThemeSelect.GetThemeSet().musicSet.winMusic);
		isPlayingEndMusic = (MusicController.instance.endOfLevelMusic != null);
	}
	
	private void Update()
	{
        // Rewritten every frame, so the state stays on menu music whenever no end music was
        // started.
        MusicController.instance.musicState = isPlayingEndMusic ? MusicController.MusicState.MUSIC_ENDOFLEVEL : MusicController.MusicState.MUSIC_MENU;

        // Screen touched
        var touches = A.TouchInput.GetTouches();
        // Only the Began phase of the first touch counts, and only once per enable, because the
        // flag stays set.
        if (!shouldSkipAnimation && touches.Length > 0 && touches[0].phase == TouchPhase.Began)
        {
            shouldSkipAnimation = true;

            // Each stage returns early once its flag is set. Once OnTop has run without skipping,
            // OnMiddle has run too, so a later skip takes effect in OnGotoLevel and OnBottom.
            OnTop();
            OnMiddle();
            OnGotoLevel();
            OnBottom();
        }
    }
	
	/// <summary>
	/// Flies trailCount pooled trails from the earned stars, last star first, to the goto-level
	/// button. With starCount 3 and trailCount 2, trail 0 starts at stars[2] and trail 1 at
	/// stars[1]. trailCount must not exceed starCount or the three pooled trails.
	/// </summary>
	public IEnumerator PlayStarTrails(int starCount, int trailCount)
	{
		// Star data
		GameObject starTrail;
		for (int i = 0; i < trailCount; i++)
		{
			starTrail = starTrails[i];
			TweenPosition starTween = starTrail.GetComponent<TweenPosition>();
			
			// Set up star to move from the end position to the level's star position
			Vector3 starPosition = stars[starCount - i - 1].transform.localPosition;
			// The tween runs from the star's position to the button's position, with z fixed at -2
			// at both ends.
			starTween.from = new Vector3(starPosition.x, starPosition.y, -2f);
			Vector3 buttonPosition = gotoLevelButton.transform.localPosition;
			starTween.to = new Vector3(buttonPosition.x, buttonPosition.y, -2f);
			
			starTrail.SetActive(true);
			starTween.enabled = true;
			starTween.ResetToBeginning();
			starTween.PlayForward();
			
			AudioManager.instance.PlayOneShot(null, GameParameters.instance.starTrailStart);
			
			if (!shouldSkipAnimation)
			{
				// Without skipping, the trails start 0.2 s apart, so three trails span 0.4 s. Once
				// skipping is set, the remaining trails start without waiting.
				yield return new WaitForSeconds(StarTrailDelay);
			}
		}

		yield return null;
	}

	public void ShowNotEnoughStars()
	{
		unlockLevel.SetActive(true);

		// Every UITweener on the unlock box is rewound and replayed, so a repeated call restarts
		// the reveal.
		var tweens = unlockLevel.GetComponents<UITweener>();
		foreach (UITweener tween in tweens)
		{
			tween.ResetToBeginning();
			tween.PlayForward();
		}
	}

	public void OnStarTrailFinished()
	{	
		// Trigger the level location tween (give it a nudge)
		LevelManager manager = LevelManager.instance;
		// Runs once per finished trail, each time passing the manager's current newStars value.
		gotoLevelButton.SetStarsEarned(manager.newStars);
	}
	
	public void OnBackground()
	{
		// The guard keeps a repeated call from restarting the top tween.
		if (topTransitioned)
		{
			return;
		}

		topTransitioned = true;

		UIWidget widget = gameObject.GetComponent<UIWidget>();
		if (widget != null)
		{
			widget.Invalidate(true);
		}

		topTweener.enabled = true;
		// The top panel always waits a fixed 0.1 s unless it is snapped below.
		topTweener.delay = 0.1f;
		topTweener.ResetToBeginning();
		topTweener.PlayForward();
		
		if (shouldSkipAnimation)
		{
			// Sampling at factor 1 puts the widgets in their final state at once. The tween is
			// then disabled and OnTop is called directly instead of waiting for it.
			topTweener.Sample(1, true);
			topTweener.enabled = false;
			OnTop();
		}
	}
	
	public void OnTop()
	{
		if (middleTransitioned)
		{
			return;
		}
		
		middleTransitioned = true;
		
		// Prep star stage
		int iLoop = 0;
		int jLoop = LevelManager.instance.StarsEarned();
		for (; iLoop < jLoop; iLoop++)
		{
			// Star i appears after i * 0.5 s, so three stars appear at 0, 0.5 and 1.0 s.
			StartCoroutine(stars[iLoop].Appear(iLoop, iLoop * StarAnimationDelay));
		}
		
		middleTweener.enabled = true;
		// The middle panel waits until the last star has started, plus 0.1 s. Three stars give
		// max(0, 2 * 0.5) + 0.1 = 1.1 s; zero stars give 0.1 s.
		middleTweener.delay = shouldSkipAnimation ? 0 : Mathf.Max(0, (jLoop - 1) * StarAnimationDelay) + 0.1f;
		middleTweener.ResetToBeginning();
		middleTweener.PlayForward();
		
		if (shouldSkipAnimation)
		{
			middleTweener.Sample(1, true);
			middleTweener.enabled = false;
			OnMiddle();
		}
		else
		{
			// The goto-level tween waits 0.1 s more (1.2 s with three stars). OnMiddle starts it
			// now rather than after the middle tween ends.
			gotoLevelTweener.delay = middleTweener.delay + GotoLevelDelay;
			
			// Start challenge unlock
			OnMiddle();
		}
	}
	
	public void OnMiddle()
	{
		if (gotoLevelTransitioned)
		{
			return;
		}
		
		gotoLevelTransitioned = true;

		// Played once per enable because of the guard above.
		AudioManager.instance.PlayOneShot(null, GameParameters.instance.targetActivate);

		// With a challenge level, the goto-level tween plays first; otherwise the chain moves
		// straight on to OnGotoLevel.
		if (LevelManager.instance.starsToNextChallengeLevel < 100)
		{
			gotoLevelTweener.enabled = true;
			// Keeps the delay that OnTop set, unless skipping.
			gotoLevelTweener.delay = shouldSkipAnimation ? 0 : gotoLevelTweener.delay;
			gotoLevelTweener.ResetToBeginning();
			gotoLevelTweener.PlayForward();
			
			if (shouldSkipAnimation)
			{
				gotoLevelTweener.Sample(1, true);
				gotoLevelTweener.enabled = false;
				OnGotoLevel();
			}
		}
		else
		{
			OnGotoLevel();
		}
	}
	
	public void OnGotoLevel()
	{
		if (bottomTransitioned)
		{
			return;
		}
		
		bottomTransitioned = true;
		
		LevelManager manager = LevelManager.instance;
		
		bottomTweener.enabled = true;
		
		// Skipping gives 0. With a challenge level, zero new stars give 0 and n new stars give n *
		// 0.25 + 1 (2 stars give 1.5 s). Otherwise the goto-level tween's delay is reused.
		bottomTweener.delay = shouldSkipAnimation ? 0 : manager.starsToNextChallengeLevel < 100 ? 
			(manager.newStars == 0) ? 0 : (manager.newStars * 0.25f) + 1f : gotoLevelTweener.delay;

		bottomTweener.ResetToBeginning();
		bottomTweener.PlayForward();
		
		if (shouldSkipAnimation)
		{
			// The goto-level tween is snapped as well, since on the skip path it may still be
			// running.
			gotoLevelTweener.Sample(1, true);
			gotoLevelTweener.enabled = false;
			bottomTweener.Sample(1, true);
			bottomTweener.enabled = false;
			OnBottom();
		}
	}
	
	public void OnBottom()
	{
		// The guard runs UpdateAchievements and the profile save once per enable.
		if (bottomFinished)
		{
			return;
		}
		
		bottomFinished = true;
		
		if (shouldSkipAnimation)
		{
			// Clears any delay so the sample below lands on the final frame at once.
			bottomTweener.delay = 0;
			bottomTweener.Sample(1, true);
			bottomTweener.enabled = false;
		}
		
		// Achievements are updated here, at the end of the reveal or on a skip, not when the
		// screen opens.
		UpdateAchievements();
	}

	private void UpdateAchievements()
	{
        PlayerProfile profile = ProfileManager.instance.playerProfile;

        BuildParameters buildParameters = BuildParameters.instance;

        LevelManager manager = LevelManager.instance;

		System.TimeSpan completedTime = manager.TimeSinceLevelStart();

		int packDifficulty = PackSelect.GetSelectedPackNumber();

        // Achievements

        if (profile.lastDayPlayed != Extensions.DayOffsetFromSystemTimeInSeconds())
        {
            // Compares whole-day offsets. Last day 10 and today 11 adds one to the streak; last
            // day 8 and today 11 resets it to 0; playing again on day 10 skips this block.
            if (profile.lastDayPlayed == Extensions.DayOffsetFromSystemTimeInSeconds() - 1)
            {
                // Play on consecutive days
                profile.consecutiveDaysPlayed++;
                // Unlocks once the streak reaches the database parameter for this ID.
                if (profile.consecutiveDaysPlayed >= AchievementDatabase.GetParameter1("consecutive_days_played"))
                {
                    AchievementManager.Unlock("consecutive_days_played");
                }
            }
            else
            {
                // Missed at least one day of playing the game.
                profile.consecutiveDaysPlayed = 0;
            }

            // Update the last day played to today
            profile.lastDayPlayed = Extensions.DayOffsetFromSystemTimeInSeconds();
        }

		// Moves over 9000
		profile.movesTaken += manager.movesTaken;
		// The lifetime total grows on every completion, replays included. The test is strictly
		// greater, so exactly 9000 does not unlock.
		if (profile.movesTaken > 9000)
		{
			AchievementManager.Unlock("over_9000");
		}
		
		// Complete a pack
		if (profile.IsPackCompleted(packDifficulty))
		{
			// Get the appropriate achievement
			StringBuilder achievementID = new StringBuilder();
			// IDs are the lowercased theme name, "_pack_", the pack number and a suffix, e.g.
			// "<theme>_pack_2_complete". The _threestar and _master blocks below build theirs the
			// same way.
			achievementID.Append(ThemeSelect.GetTheme().ToString().ToLowerInvariant());
			achievementID.Append("_pack_");
			achievementID.Append(packDifficulty.ToString());
			achievementID.Append("_complete");

			AchievementManager.Unlock(achievementID.ToString());
		}

		// 3 Stars on a pack
		bool isBonusPack = buildParameters.isChallengePack(packDifficulty);
		// The three-star check is skipped for challenge packs, while the master check below runs
		// for every pack.
		if (!isBonusPack)
		{
			// The false and true arguments select which star tally is compared, the same flag
			// going to both the profile and the build totals.
			if (profile.GetPackStars(packDifficulty, false) == buildParameters.totalPackStars(false))
			{
				StringBuilder achievementID = new StringBuilder();
				achievementID.Append(ThemeSelect.GetTheme().ToString().ToLowerInvariant());
				achievementID.Append("_pack_");
				achievementID.Append(packDifficulty.ToString());
				achievementID.Append("_threestar");

				AchievementManager.Unlock(achievementID.ToString());
			}
		}

		// Master stars on a pack
		if (profile.GetPackStars(packDifficulty, true) == buildParameters.totalPackStars(true))
		{
			// Get the appropriate achievement
			StringBuilder achievementID = new StringBuilder();
			achievementID.Append(ThemeSelect.GetTheme().ToString().ToLowerInvariant());
			achievementID.Append("_pack_");
			achievementID.Append(packDifficulty.ToString());
			achievementID.Append("_master");

			AchievementManager.Unlock(achievementID.ToString());
		}
		
		// Complete a level super-duper slowly
		if (completedTime.TotalSeconds >= AchievementDatabase.GetParameter1("long_time_in_level"))
		{
			AchievementManager.Unlock("long_time_in_level");
		}

		// Complete the level super quickly
		if (manager.StarsEarned() >= 2)
		{
			// A fast completion counts only with at least two stars and a time strictly under the
			// parameter.
			if (completedTime.TotalSeconds < AchievementDatabase.GetParameter1("short_time_in_level"))
			{
				AchievementManager.Unlock("short_time_in_level");
			}
		}

		// Level specific achievements
		foreach (AchievementDatabase.AchievementData achievementData in manager.levelSpecificAchievements)
		{
			// _id selects the check, while the database parameter and the unlock use id. Entries
			// whose _id is null or missing from the table are skipped.
			string uniqueID = achievementData._id;
			if (uniqueID != null)
			{
				if (achievementIndices == null)
				{
					// Built on first use and static, so it is shared by every instance; it maps
					// each known _id to a case below.
					achievementIndices = new Dictionary<string, int>(17)
					{
						{"short_time_in_level", 0},
						{"lights_moved", 1},
						{"lit_mirrors", 2},
						{"switch_activations", 3},
						{"active_pressurepads", 4},
						{"lit_antitarget", 5},
						{"rotate_mirrors", 6},
						{"objects_moved_3_stars", 7},
						{"charger_woke", 8},
						{"charger_charged", 9},
						{"boxes_moved", 10},
						{"ghostlight_stay_mirror_3_stars", 11},
						{"ghostlight_unlit_mummies", 12},
						{"ghostlight_3_of_4_mummies_deactivated", 13},
						{"ghostlight_no_wake_mummy", 14},
						{"sponge_no_clear", 15},
						{"ghostlight_4_moves_3_stars", 16}	
					};
				}

				int id;
				if (achievementIndices.TryGetValue(uniqueID, out id))
				{
					// Most cases need exactly 3 stars and a counter at or below the parameter.
					// Cases 0, 1 and 8 ignore stars, cases 13 and 14 need an exact match, and case
					// 15 needs the sponge left uncleared and reads no parameter.
					switch (id)
					{
						// Complete the level super quickly
						case 0:
						{
							// Strictly under, unlike the at-or-below tests in the other cases.
							if (completedTime.TotalSeconds < AchievementDatabase.GetParameter1(achievementData.id))
							{
								AchievementManager.Unlock(achievementData.id);
							}
							break;
						}

						// Level-specific:

						// Complete the level using an optimum number of moves
						case 1:
						{
							if (manager.movesTaken <= AchievementDatabase.GetParameter1(achievementData.id))
							{
								AchievementManager.Unlock(achievementData.id);
							}
							break;
						}

						// Complete the level with the player in a particular state
						case 2:
						{
							if (manager.StarsEarned() == 3)
							{
								if (manager.NumberOfLightsOnInLevel() <= AchievementDatabase.GetParameter1(achievementData.id))
								{
									AchievementManager.Unlock(achievementData.id);
								}
							}
							break;
						}
						case 3:
						{
							if (manager.StarsEarned() == 3)
							{
								if (manager.switchesActivated <= AchievementDatabase.GetParameter1(achievementData.id))
								{
									AchievementManager.Unlock(achievementData.id);
								}
							}
							break;
						}
						case 4:
						{
							if (manager.StarsEarned() == 3)
							{
								if (manager.pressurePadsActive <= AchievementDatabase.GetParameter1(achievementData.id))
								{
									AchievementManager.Unlock(achievementData.id);
								}
							}
							break;
						}
						case 5:
						{
							if (manager.StarsEarned() == 3)
							{
								if (manager.antiTargetsLit <= AchievementDatabase.GetParameter1(achievementData.id))
								{
									AchievementManager.Unlock(achievementData.id);
								}
							}
							break;
						}
						case 6:
						{
							if (manager.StarsEarned() == 3)
							{
								if (manager.objectsRotated <= AchievementDatabase.GetParameter1(achievementData.id))
								{
									AchievementManager.Unlock(achievementData.id);
								}
							}
							break;
						}
						case 7:
						{
							if (manager.StarsEarned() == 3)
							{
								if (manager.movesTaken <= AchievementDatabase.GetParameter1(achievementData.id))
								{
									AchievementManager.Unlock(achievementData.id);
								}
							}
							break;
						}
						case 8:
						{
							if (manager.chargersWoke <= AchievementDatabase.GetParameter1(achievementData.id))
							{
								AchievementManager.Unlock(achievementData.id);
							}
							break;
						}
						case 9:
						{
							if (manager.StarsEarned() == 3)
							{
								if (manager.chargersCharged <= AchievementDatabase.GetParameter1(achievementData.id))
								{
									AchievementManager.Unlock(achievementData.id);
								}
							}
							break;
						}
						case 10:
						{
							if (manager.StarsEarned() == 3)
							{
								if (manager.boxMovesTaken <= AchievementDatabase.GetParameter1(achievementData.id))
								{
									AchievementManager.Unlock(achievementData.id);
								}
							}
							break;
						}
						case 11:
						{
							if (manager.StarsEarned() == 3)
							{
								if (manager.mirrorsMoved <= AchievementDatabase.GetParameter1(achievementData.id))
								{
									AchievementManager.Unlock(achievementData.id);
								}
							}
							break;
						}
						case 12:
						{
							if (manager.StarsEarned() == 3)
							{
								if (manager.antiTargetsDeactivated <= AchievementDatabase.GetParameter1(achievementData.id))
								{
									AchievementManager.Unlock(achievementData.id);
								}
							}
							break;
						}
						case 13:
						{
							if (manager.StarsEarned() == 3)
							{
								// Equality: one counter above or below the parameter fails.
								if (manager.antiTargetsDeactivated == AchievementDatabase.GetParameter1(achievementData.id))
								{
									AchievementManager.Unlock(achievementData.id);
								}
							}
							break;
						}
						case 14:
						{
							if (manager.StarsEarned() == 3)
							{
								if (manager.antiTargetsLit == AchievementDatabase.GetParameter1(achievementData.id))
								{
									AchievementManager.Unlock(achievementData.id);
								}
							}
							break;
						}
						case 15:
						{
							// The only check that reads no database parameter.
							if (manager.StarsEarned() == 3 && !manager.spongeCleared)
							{
								AchievementManager.Unlock(achievementData.id);
							}
							break;
						}
						case 16:
						{
							if (manager.StarsEarned() == 3)
							{
								if (manager.movesTaken <= AchievementDatabase.GetParameter1(achievementData.id))
								{
									AchievementManager.Unlock(achievementData.id);
								}
							}
							break;
						}
					}
				}
			}
		}

		// A single save at the end stores the streak, last day and move total changes made above.
		ProfileManager.instance.SaveAllPlayerProfiles();
	}
}
