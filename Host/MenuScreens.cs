// The menu screens (menus): what the code reads and a player clicks on "UI Root/ThemeSelect", "PackSelect",
// "LevelSelect", the options screen and its sub-screens, and the buy screens; and the "cutscene_01" scene the
// first Egypt level goes through; "WhatsNew", shown in place of the theme screen at the first start. The rest
// are blank placeholders. Unreachable in the code as given, so left to placeholders: "LevelSelectChallengePack"
// (pack 5 only) and "LevelSelectLite" (nothing pushes it).
using UnityEngine;

public static partial class Scenes
{
	static partial void BuildMenuScreens(GameObject root, UISwitchManager switcher)
	{
		// Theme select: the theme icons 768 px apart in a scroll view that centres one; Aztec carries its
		// chain and the buy and try buttons that slide in while it is locked; the options button.
		GameObject themes = switcher.themeSelectPanel;
		ThemeSelect themeSelect = themes.GetComponent<ThemeSelect>();
		themeSelect.titleLabel = Label(themes, "Title");
		themeSelect.clippedArea = Object(themes, "Themes", typeof(UIPanel), typeof(UIScrollView), typeof(UICenterOnChild)).GetComponent<UIScrollView>();
		foreach (ThemeSelect.ThemeId id in new[] { ThemeSelect.ThemeId.Egypt, ThemeSelect.ThemeId.Aztec })
		{
			ThemeIcon icon = Object(themeSelect.clippedArea.gameObject, id.ToString(), typeof(ThemeIcon)).GetComponent<ThemeIcon>();
			icon.transform.localPosition = new Vector3((int)id * 768f, 0f, 0f);
			icon.themeKey = id;
			icon.themeLabel = Label(icon.gameObject, "Name");
			icon.chain = Object(icon.gameObject, "Chain", typeof(UISprite));
		}
		GameObject aztec = themeSelect.clippedArea.transform.Find("Aztec").gameObject;
		foreach (BuyTryButton.Button type in new[] { BuyTryButton.Button.Buy, BuyTryButton.Button.Try })
		{
			GameObject button = Object(aztec, type.ToString(), typeof(UIButton), typeof(TweenPosition), typeof(BuyTryButton));
			button.GetComponent<BuyTryButton>().type = type;
			TweenPosition slide = button.GetComponent<TweenPosition>();
			slide.from = new Vector3(0f, -500f, 0f);
			slide.to = new Vector3((int)type * 200f - 100f, -250f, 0f);
			slide.duration = 0.3f;
			Label(button, "Label");
		}
		Object(themes, "OptionsButton", typeof(UIButton), typeof(OptionsScreenButton));

		// Pack select: the theme, its stars, and one icon a pack (3, the most a theme has; PackSelect hides
		// the rest) 860 px apart, each with its name, its stars, the stars it needs, its chain and cover.
		GameObject packs = switcher.packSelectPanel;
		PackSelect packSelect = packs.GetComponent<PackSelect>();
		packSelect.themeLabel = Label(packs, "Theme");
		packSelect.starsUnlocked = MenuStars(packs, "Stars");
		packSelect.clippedArea = Object(packs, "Packs", typeof(UIPanel), typeof(UIScrollView)).GetComponent<UIScrollView>();
		packSelect.packIconSprites = new string[3];
		packSelect.packIconAnims = new RuntimeAnimatorController[3];
		for (int n = 1; n <= 3; n++)
		{
			PackIcon pack = Object(packSelect.clippedArea.gameObject, "Pack_0" + n, typeof(UISprite), typeof(UIButton), typeof(BoxCollider), typeof(PackIcon)).GetComponent<PackIcon>();
			pack.transform.localPosition = new Vector3((n - 1) * 860f, 0f, 0f);
			MenuTransition(pack.gameObject);
			pack.packKey = pack.name;
			pack.packLabel = Label(pack.gameObject, "Name");
			pack.starsUnlocked = MenuStars(pack.gameObject, "Stars");
			pack.starsToUnlock = Label(pack.gameObject, "StarsToUnlock");
			pack.greyedOut = Object(pack.gameObject, "GreyedOut", typeof(UISprite), typeof(TweenAlpha)).GetComponent<UISprite>();
			pack.chainLocked = Object(pack.gameObject, "Chain", typeof(UISprite));
			pack.chainComingSoon = Object(pack.gameObject, "ChainComingSoon", typeof(UISprite));
			packSelect.packIconSprites[n - 1] = "pack_0" + n;
			packSelect.packIconAnims[n - 1] = new RuntimeAnimatorController { name = "pack_0" + n };
			if (n == 1)
				packSelect.packIcon1 = pack;
		}
		MenuBack(packs);

		// Level select: the pack, the theme's stars, the Aztec "buy to unlock" cover, and one icon a level
		// of the pack: number, three stars, the lock, and the open container a player taps to play it.
		GameObject levels = switcher.levelSelectPanel;
		LevelSelect levelSelect = levels.GetComponent<LevelSelect>();
		levelSelect.packLabel = Label(levels, "Pack");
		levelSelect.starsUnlocked = MenuStars(levels, "Stars");
		levelSelect.tryBackground = Object(levels, "TryBackground", typeof(UISprite)).GetComponent<UISprite>();
		levelSelect.tryForeground = Button(levels, "BuyToUnlock", levelSelect.OnBuyToUnlock, typeof(UISprite)).GetComponent<UISprite>();
		Label(levelSelect.tryForeground.gameObject, "Label");
		for (int n = 1; n <= BuildParameters.instance.levelsPerPack; n++)
		{
			LevelIcon icon = Object(levels, "Level_" + n.ToString("d2"), typeof(LevelIcon)).GetComponent<LevelIcon>();
			MenuTransition(icon.gameObject);
			icon.levelNumber = n;
			icon.levelLabel = Label(icon.gameObject, "Number");
			icon.starSprites = new UISprite[3];
			for (int i = 0; i < 3; i++)
				icon.starSprites[i] = Object(icon.gameObject, "Star" + (i + 1), typeof(UISprite)).GetComponent<UISprite>();
			icon.lockedContainer = Object(icon.gameObject, "Locked", typeof(UISprite)).GetComponent<UISprite>();
			Object(icon.lockedContainer.gameObject, "Lock", typeof(UISprite));
			icon.unlockedContainer = Button(icon.gameObject, "Open", icon.OnClick, typeof(UISprite)).GetComponent<UISprite>();
			Object(icon.unlockedContainer.gameObject, "Rating", typeof(UISprite));
			icon.starsToUnlock = Label(icon.gameObject, "StarsToUnlock");
		}
		MenuBack(levels);

		// Options: languages, credits, advanced, colour-blind, email and sign-in buttons with their texts,
		// and the music and sound toggles.
		GameObject options = switcher.optionsMenuPanel;
		OptionsMenu menu = options.GetComponent<OptionsMenu>();
		menu.titleLabel = Label(options, "Title");
		menu.langButton = Button(options, "Languages", menu.OnLanguages);
		menu.langText = Label(menu.langButton.gameObject, "Label");
		menu.creditsButton = Button(options, "Credits", menu.OnCredits);
		menu.creditsText = Label(menu.creditsButton.gameObject, "Label");
		menu.advancedButton = Button(options, "Advanced", menu.OnAdvanced);
		menu.advText = Label(menu.advancedButton.gameObject, "Label");
		menu.colourBlindButton = Button(options, "ColourBlind", menu.OnColourBlind);
		menu.cbText = Label(menu.colourBlindButton.gameObject, "Label");
		menu.emailButton = Button(options, "Email", null, typeof(EmailButton));
		menu.emailText = Label(menu.emailButton.gameObject, "Label");
		menu.signoutButton = Button(options, "Signout", menu.OnSignout);
		menu.signoutText = Label(menu.signoutButton.gameObject, "Label");
		menu.musicButton = Button(options, "Music", null, typeof(UIToggle));
		EventDelegate.Add(menu.musicButton.GetComponent<UIToggle>().onChange, menu.OnMusicToggle);
		menu.soundButton = Button(options, "Sound", null, typeof(UIToggle));
		EventDelegate.Add(menu.soundButton.GetComponent<UIToggle>().onChange, menu.OnSoundToggle);
		MenuBack(options);

		// Language: the language shown, the restart hint, left and right.
		GameObject language = switcher.optionsMenuLanguagePanel;
		OptionsMenuLanguage languages = language.GetComponent<OptionsMenuLanguage>();
		languages.titleLabel = Label(language, "Title");
		languages.langSelected = Label(language, "Language");
		languages.langHint = Label(language, "Hint");
		Button(language, "Left", languages.OnLangLeft);
		Button(language, "Right", languages.OnLangRight);
		MenuBack(language);

		// Colour-blind: the mode shown, left and right (no preview targets: the colour modes hold no uiMaterials).
		GameObject colourBlind = switcher.optionsMenuColorBlindPanel;
		OptionsMenuColorBlind modes = colourBlind.GetComponent<OptionsMenuColorBlind>();
		modes.titleLabel = Label(colourBlind, "Title");
		modes.colourModeSelected = Label(colourBlind, "Mode");
		Button(colourBlind, "Left", modes.OnModeLeft);
		Button(colourBlind, "Right", modes.OnModeRight);
		MenuBack(colourBlind);

		// Credits: the text scrolls up in a clipped panel.
		GameObject credits = switcher.creditsPanel;
		OptionsMenuCredits creditsMenu = credits.GetComponent<OptionsMenuCredits>();
		creditsMenu.titleLabel = Label(credits, "Title");
		creditsMenu.creditsScroller = Object(Object(credits, "Clip", typeof(UIPanel)), "Scroller", typeof(TweenPosition)).GetComponent<TweenPosition>();
		creditsMenu.creditsLabel = Label(creditsMenu.creditsScroller.gameObject, "Text");
		MenuBack(credits);

		// Advanced: reset and restore buttons with their texts, the version.
		GameObject advanced = switcher.optionsMenuAdvancedPanel;
		OptionsMenuAdvanced advancedMenu = advanced.GetComponent<OptionsMenuAdvanced>();
		advancedMenu.titleLabel = Label(advanced, "Title");
		advancedMenu.resetButton = Button(advanced, "Reset", advancedMenu.OnReset);
		advancedMenu.resetText = Label(advancedMenu.resetButton.gameObject, "Label");
		advancedMenu.restoreButton = Button(advanced, "Restore", advancedMenu.OnRestore);
		advancedMenu.restoreText = Label(advancedMenu.restoreButton.gameObject, "Label");
		advancedMenu.versionText = Label(advanced, "Version");
		MenuBack(advanced);

		// Reset: the titles, the hold-to-reset button and its countdown hint.
		GameObject reset = switcher.optionsMenuResetPanel;
		OptionsMenuReset resetMenu = reset.GetComponent<OptionsMenuReset>();
		resetMenu.pageTitle = Label(reset, "Title");
		resetMenu.resetTitle = Label(reset, "Question");
		UIEventTrigger hold = Button(reset, "Reset", null, typeof(UIEventTrigger)).GetComponent<UIEventTrigger>();
		EventDelegate.Add(hold.onPress, resetMenu.OnResetPress);
		EventDelegate.Add(hold.onRelease, resetMenu.OnResetRelease);
		resetMenu.resetButtonLabel = Label(hold.gameObject, "Label");
		resetMenu.resetHint = Label(reset, "Hint");
		MenuBack(reset);

		// The buy screens: the Aztec theme (buy, back) and the full game (buy; back and continue are the
		// screen's own BackButton fields).
		Button(switcher.buyAztecRuinsPanel, "Buy", null, typeof(BuyFullGameButton)).GetComponent<BuyFullGameButton>().buyOptions = BuyFullGameButton.BuyOptions.AztecTheme;
		MenuBack(switcher.buyAztecRuinsPanel);
		Button(switcher.buyFullGamePanel, "Buy", null, typeof(BuyFullGameButton));

		// What's new: the title, three lines, the share text and buttons, back; the scene sets the flag that shows it on
		// the start whose data folder is new.
		WhatsNewPanel whatsNew = switcher.whatsNewPanel.GetComponent<WhatsNewPanel>();
		whatsNew.title = Label(whatsNew.gameObject, "Title");
		whatsNew.line1 = Label(whatsNew.gameObject, "Line1");
		whatsNew.line2 = Label(whatsNew.gameObject, "Line2");
		whatsNew.line3 = Label(whatsNew.gameObject, "Line3");
		whatsNew.shareLabel = Label(whatsNew.gameObject, "Share");
		ServiceShareButtons(whatsNew.gameObject, FacebookButton.MessageType.WHATS_NEW);
		Object(whatsNew.gameObject, "Back", typeof(UIButton), typeof(PlayUISound), typeof(BackButton));
		switcher.displayWhatsNew = newInstall;
	}

	// The cutscene before Egypt pack 1 level 1: the loader that names the movie, and the Scaleform camera
	// (tagged as the loader looks for it) with its "tap to skip" panel. The movie plays nothing here: a
	// tap after a second shows the panel, a second tap leaves for the level (ScaleformCamera.PlayScene).
	static void BuildCutscene()
	{
		Object(null, "CutsceneLoader", typeof(CutsceneLoader)).GetComponent<CutsceneLoader>().cutsceneName = "cutscene_01";
		GameObject camera = Object(null, "ScaleformCamera", typeof(Camera), typeof(ScaleformCamera));
		camera.tag = "ScaleformCamera";
		ScaleformCamera scaleform = camera.GetComponent<ScaleformCamera>();
		scaleform.CutscenePanel = Object(camera, "TapToSkip");
		Label(scaleform.CutscenePanel, "Label");
	}

	static void MenuBack(GameObject panel)
	{
		Object(panel, "Back", typeof(UIButton), typeof(BackButton));
	}

	static StarsUnlocked MenuStars(GameObject parent, string name)
	{
		StarsUnlocked stars = Object(parent, name, typeof(StarsUnlocked)).GetComponent<StarsUnlocked>();
		stars.starsCountLabel = Label(stars.gameObject, "Count");
		return stars;
	}

	// An icon's way in and out: it slides up from below, in a quarter of a second.
	static void MenuTransition(GameObject icon)
	{
		TransitionTween slide = icon.AddComponent<TransitionTween>();
		slide.relativeFrom = new Vector3(0f, -720f, 0f);
		slide.durationIn = 0.25f;
		slide.durationOut = 0.25f;
	}
}
