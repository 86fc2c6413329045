// The screens of a level (gameplay): what the code reads and a player clicks on "UI Root/PlayingLevel",
// "UI Root/PauseMenu" and "UI Root/EndOfLevel" (labels for the level, stars, time and moves, the end-of-level
// bar, the buttons with their game components, the stars and tweens the end of level walks), the world cameras
// a 2D level is seen through, and the arrow prefabs and layers DragManager uses. The rest are blank placeholders.
using System;
using UnityEngine;

public static partial class Scenes
{
	static partial void BuildLevelScreens(GameObject root, UISwitchManager switcher)
	{
		// The world cameras look at the level from z = -10, orthographic.
		foreach (string name in new[] { "Main Camera", "BlendCamera", "OverlayCamera" })
		{
			GameObject.Find(name).transform.position = new Vector3(0f, 0f, -10f);
			GameObject.Find(name).camera.orthographic = true;
		}

		// Dragging: the arrows DragManager puts around the selected object, and the layer a dragged object may be placed on.
		DragManager drag = GameObject.Find("GameManager").GetComponent<DragManager>();
		drag.rotateArrowPrefab = LevelPrefab("RotateArrow", typeof(DraggableScript));
		drag.rotateArrowPrefab.GetComponent<DraggableScript>().dragRadius = 1f;
		drag.moveArrowsPrefab = LevelPrefab("MoveArrows");
		drag.draggableLayers = 1 << placementLayer;
		drag.noPlacementLayer = 1 << LayerMask.NameToLayer("NoPlacement");

		// Playing: pause and hint buttons, the level name popup and the three-star indicator.
		GameObject hud = switcher.playingLevelPanel;
		PlayingLevel playing = hud.GetComponent<PlayingLevel>();
		playing.pauseButton = Button(hud, "PauseButton", playing.OnPause).gameObject;
		playing.hintButton = Object(hud, "HintButton", typeof(UIButton), typeof(HintButton));
		playing.hintPopup = Object(hud, "LevelNamePopup", typeof(UISprite)).GetComponent<UISprite>();
		Label(playing.hintPopup.gameObject, "LevelName");
		Stars stars = Object(hud, "Stars", typeof(Stars)).GetComponent<Stars>();
		stars.illuminated = "star_lit";
		stars.nonIlluminated = "star_unlit";
		stars.starOne = Object(stars.gameObject, "Star1", typeof(UISprite)).GetComponent<UISprite>();
		stars.starTwo = Object(stars.gameObject, "Star2", typeof(UISprite)).GetComponent<UISprite>();
		stars.starThree = Object(stars.gameObject, "Star3", typeof(UISprite)).GetComponent<UISprite>();
		// The end-of-level bar that fills while a won level waits out its delay: its background, the star's holder,
		// and the baby and pharaoh that slide in.
		Object(hud, "BabyHolder");
		EndOfLevelBar bar = Object(hud, "EndOfLevelBar", typeof(MeshRenderer), typeof(EndOfLevelBar)).GetComponent<EndOfLevelBar>();
		bar.background = Object(hud, "EndOfLevelBarBackground");
		bar.babyAnimator = Object(hud, "Baby", typeof(SpriteRenderer), typeof(Animator)).GetComponent<Animator>();
		bar.pharaohAnimator = Object(hud, "Pharaoh", typeof(SpriteRenderer), typeof(Animator)).GetComponent<Animator>();

		// Pause: theme and level, music and sound toggles, resume (back), replay, level select, options and home.
		GameObject pause = switcher.pauseMenuPanel;
		PauseMenu pauseMenu = pause.GetComponent<PauseMenu>();
		pauseMenu.themeLabel = Label(pause, "Theme");
		pauseMenu.levelLabel = Label(pause, "Level");
		pauseMenu.musicButton = Object(pause, "MusicButton", typeof(UIButton), typeof(UIToggle)).GetComponent<UIButton>();
		EventDelegate.Add(pauseMenu.musicButton.GetComponent<UIToggle>().onChange, pauseMenu.OnMusicToggle);
		pauseMenu.soundButton = Object(pause, "SoundButton", typeof(UIButton), typeof(UIToggle)).GetComponent<UIButton>();
		EventDelegate.Add(pauseMenu.soundButton.GetComponent<UIToggle>().onChange, pauseMenu.OnSoundToggle);
		Object(pause, "ResumeButton", typeof(UIButton), typeof(BackButton));
		Object(pause, "ReplayButton", typeof(UIButton), typeof(ReplayButton));
		Object(pause, "LevelSelectButton", typeof(UIButton), typeof(LevelSelectButton));
		Object(pause, "OptionsButton", typeof(UIButton), typeof(OptionsScreenButton));
		Object(pause, "HomeButton", typeof(UIButton), typeof(HomeButton));

		// End of level: title, level name, time, moves, the three stars, the buttons and the challenge ("trial") button.
		GameObject end = switcher.endOfLevelPanel;
		EndOfLevelMenu menu = end.GetComponent<EndOfLevelMenu>();
		menu.titleLabel = Label(end, "Title");
		menu.nameLabel = Label(end, "Name");
		menu.timeLabel = Label(end, "Time");
		menu.movesLabel = Label(end, "Moves");
		menu.stars = new EndOfLevelStar[3];
		for (int i = 0; i < 3; i++)
		{
			EndOfLevelStar star = Object(end, "Star" + (i + 1), typeof(EndOfLevelStar)).GetComponent<EndOfLevelStar>();
			star.star = Object(star.gameObject, "Star", typeof(UISprite), typeof(TweenScale)).GetComponent<UISprite>();
			star.star.spriteName = "star_big";
			EventDelegate.Add(star.star.GetComponent<TweenScale>().onFinished, star.StarLanded);
			star.glow = Object(star.gameObject, "Glow", typeof(UISprite)).GetComponent<UISprite>();
			menu.stars[i] = star;
		}
		menu.replayButton = Object(end, "ReplayButton", typeof(UIButton), typeof(ReplayButton)).GetComponent<UIButton>();
		menu.selectButton = Object(end, "LevelSelectButton", typeof(UIButton), typeof(LevelSelectButton)).GetComponent<UIButton>();
		menu.nextButton = Object(end, "NextButton", typeof(UIButton), typeof(NextLevelButton)).GetComponent<UIButton>();
		Object(end, "HomeButton", typeof(UIButton), typeof(HomeButton));
		menu.replayButtonXPosition = new float[2];
		menu.selectButtonXPosition = new float[2];
		menu.nextButtonXPosition = new float[2];
		GotoLevelButton gotoLevel = Object(end, "GotoLevelButton", typeof(UISprite), typeof(UIButton), typeof(TweenScale), typeof(GotoLevelButton)).GetComponent<GotoLevelButton>();
		gotoLevel.tap2PlayLabel = Label(gotoLevel.gameObject, "TapToPlay");
		gotoLevel.levelNumberLabel = Label(gotoLevel.gameObject, "LevelNumber");
		gotoLevel.starCount = Label(Object(gotoLevel.gameObject, "StarsNeeded"), "Count");
		gotoLevel.glow = Object(Object(gotoLevel.gameObject, "Unlocked"), "Glow", typeof(UISprite)).GetComponent<UISprite>();
		gotoLevel.fillLevel = Object(gotoLevel.gameObject, "Fill", typeof(MeshRenderer));
		menu.gotoLevelButton = gotoLevel;
		gotoLevel.gameObject.SetActive(false);	// shown by the end of level when a challenge level is in reach
		menu.challengeLevelToUnlock = Label(Object(end, "NotEnoughStars"), "ToUnlock");
		menu.challengeLevelStars = Label(end, "ChallengeStars");
		// The screen comes in as a chain of tweens, each starting the next when it finishes.
		menu.backgroundTweener = EndTween(end, "Background", menu.OnBackground);
		menu.topTweener = EndTween(end, "Top", menu.OnTop);
		menu.middleTweener = EndTween(end, "Middle", menu.OnMiddle);
		menu.gotoLevelTweener = EndTween(end, "GotoLevel", menu.OnGotoLevel);
		menu.bottomTweener = EndTween(end, "Bottom", menu.OnBottom);
		menu.tweenContainer = EndTween(end, "Shake", null).gameObject;
	}

	static UITweener EndTween(GameObject parent, string name, EventDelegate.Callback finished)
	{
		UITweener tween = Object(parent, name, typeof(TweenScale)).GetComponent<UITweener>();
		tween.duration = 0.3f;
		if (finished != null)
			EventDelegate.Add(tween.onFinished, finished);
		return tween;
	}

	// A prefab the code instantiates: kept out of the scene (inactive) and across level loads.
	static GameObject LevelPrefab(string name, params Type[] components)
	{
		GameObject prefab = Object(null, name, components);
		prefab.SetActive(false);
		UnityEngine.Object.DontDestroyOnLoad(prefab);
		return prefab;
	}
}
