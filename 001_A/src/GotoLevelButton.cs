/*
 * Drives a trial button on the end-of-level screen. It shows how many stars are still needed and
 * counts them down one every quarter second toward the value set by SetStarsEarned. It fills a
 * cutoff material in step with the count, and switches to an active, glowing look when the count
 * reaches zero. SetLevel resets the button for a pack and level. Clicking loads the level only
 * when the level manager reports no stars left to earn; otherwise the parent end-of-level menu
 * shows its not-enough-stars message.
 */
using UnityEngine;

public class GotoLevelButton : MonoBehaviour 
{
	public static float timeBetweenStarUpdates;
	
	public ShadowLabel tap2PlayLabel;
	
	public ShadowLabel levelNumberLabel;
	
	public ShadowLabel starCount;
	
	public UISprite glow;
	
	public GameObject particles;
	
	public GameObject fillLevel;
	
	[HideInInspector]
	public int packNumber;
	
	[HideInInspector]
	public int levelNumber;
	
	private GameObject starCountContainer;
	private GameObject glowContainer;
	private TweenScale starTween;
	/// <summary>
	/// displayedStars is the count on screen and targetStars is where the countdown in Update
	/// stops; both count stars still needed, so they only fall.
	/// </summary>
	private int displayedStars;
	private int targetStars;
	private float lastStarUpdateTime;
	private float lastRealTime;
	private bool playFillSound = true;
	
	void Awake()
	{
		starCountContainer = starCount.transform.parent.gameObject;
		glowContainer = glow.transform.parent.gameObject;
		starTween = GetComponent<TweenScale>();
	}
	
	void OnEnable()
	{
		// The trial fill material is assigned on every enable before UpdateFill writes its cutoff
		// into it.
		fillLevel.renderer.material = BuildParameters.instance.getHeaderMaterial();
		
		// Starts the shown count at starsToNextChallengeLevel plus newStars, the same base that
		// SetStarsEarned subtracts from.
		displayedStars = LevelManager.instance.starsToNextChallengeLevel + LevelManager.instance.newStars;
		UpdateFill(displayedStars);
	}
	
	public void SetLevel(int pack, int level)
	{
		packNumber = pack;
		levelNumber = level;
		
		string playText = LocalizationSettings.GetText("Menu_Play") + "\n" + LocalizationSettings.GetText("Challenge_level_name");
		tap2PlayLabel.SetText(playText);
		
		levelNumberLabel.SetText(BuildParameters.instance.challengeLevelNumber(packNumber, levelNumber).ToString());
		
		GetComponent<UISprite>().spriteName = "button_trial_inactive";
		GetComponent<UIButton>().normalSprite = "button_trial_inactive";
		
		starCountContainer.SetActive(true);
		glowContainer.SetActive(false);
		
		starTween.ResetToBeginning();
		starTween.enabled = false;
		
		LevelManager levelManagerRef = LevelManager.instance;
		
		displayedStars = levelManagerRef.starsToNextChallengeLevel + levelManagerRef.newStars;
		starCount.SetText(displayedStars.ToString());
		
		// With zero earned the target equals the shown count, so no countdown runs until
		// SetStarsEarned is called with a real amount.
		SetStarsEarned(0);
		UpdateFill(displayedStars);
		
		// Resetting both clocks keeps Update from stepping at once or spinning the glow by all the
		// time since the last showing.
		lastStarUpdateTime = Time.time;
		playFillSound = true;
		lastRealTime = Time.realtimeSinceStartup;
		
		particles.SetActive(false);
	}
	
	private void OnClick()
	{
		// A remaining count of zero or below means the level is open.
		if (LevelManager.instance.starsToNextChallengeLevel <= 0)
		{
			string levelName = LevelDatabase.instance.GetLevel(ThemeSelect.GetTheme(), packNumber, levelNumber);
			
			if (string.IsNullOrEmpty(levelName))
			{
				Debug.Log("Invalid level name: " + levelName);
			}
			else
			{
				Debug.Log("Loading level: " + levelName);
				
				LevelSelect.levelSelected = levelNumber;
				// The pack key is zero-padded to two digits, so pack 3 gives "Pack_03".
				PackSelect.packKeySelected = string.Format("Pack_{0:d2}", packNumber);
				
				UISwitchManager.instance.ClearSceneStack();
				
				Analytics.LogDesignEvent("gotoTrial:unlocked");
				
				Application.LoadLevel(levelName);
			}
		}
		else
		{
			// Relies on an EndOfLevelMenu being an ancestor of this button.
			NGUITools.FindInParents<EndOfLevelMenu>(gameObject).ShowNotEnoughStars();
			
			Analytics.LogDesignEvent("gotoTrial:locked");
		}
	}
	
	public void SetStarsEarned(int starsEarned)
	{
		LevelManager levelManagerRef = LevelManager.instance;
		
		targetStars = levelManagerRef.starsToNextChallengeLevel + levelManagerRef.newStars - starsEarned;
	}
	
	void Update()
	{
		// Spin the glow in real time.
		float deltaRealTime = Time.realtimeSinceStartup - lastRealTime;
		// Turns 12 degrees per real second; real time keeps it turning even when Time.timeScale is
		// 0.
		glow.transform.localRotation *= Quaternion.AngleAxis(-12f * deltaRealTime, Vector3.forward);
		lastRealTime = Time.realtimeSinceStartup;
		
		// Count the stars down one at a time.
		if (targetStars < displayedStars && Time.time > lastStarUpdateTime + 0.25f)
		{
			// Time.time is scaled, so the countdown halts while timeScale is 0. Steps come at most
			// every 0.25 s, so going from 5 to 2 takes three steps over about 0.75 s.
			displayedStars--;
			lastStarUpdateTime = Time.time;
			
			starCount.SetText(displayedStars.ToString());
			UpdateFill(displayedStars);
			
			starTween.enabled = true;
			starTween.ResetToBeginning();
			starTween.PlayForward();
			
			// The fill sound plays only on the first step after SetLevel. Its index is the steps
			// still to go: counting from 5 toward 2, the first step shows 4 and picks entry 2.
			if (playFillSound)
			{
				playFillSound = false;
				AudioManager.instance.PlayOneShot(null, ThemeSelect.GetThemeSet().sfxSet.trialButtonFill[displayedStars - targetStars]);
			}
			
			// Unlock fires only when the shown count lands exactly on zero.
			if (displayedStars == 0)
			{
				Unlock();
			}
		}
	}
	
	/// <summary>
	/// Changes only the look and sound of the button; no level or profile data is touched.
	/// </summary>
	public void Unlock()
	{
		GetComponent<UISprite>().spriteName = "button_trial_active";
		GetComponent<UIButton>().normalSprite = "button_trial_active";
		
		starCountContainer.SetActive(false);
		glowContainer.SetActive(true);
		
		AudioManager.instance.PlayOneShot(null, ThemeSelect.GetThemeSet().sfxSet.trialButtonUnlocked);
		
		particles.SetActive(true);
	}
	
	private void UpdateFill(int stars)
	{
		// Pack 1's first level after the normal levels fills against 15 stars; every other level
		// fills against 18.
		int starsNeeded = (packNumber == 1 && levelNumber == BuildParameters.instance.normalLevelsPerPack + 1) ? 15 : 18;
		
		// The cutoff is the shown fraction floored at 0.01: 9 of 18 gives 0.5, and 0 gives 0.01.
		fillLevel.renderer.material.SetFloat("_Cutoff", Mathf.Max(0.01f, (float)stars / (float)starsNeeded));
	}
}
