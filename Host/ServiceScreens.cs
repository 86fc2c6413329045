// The services' part of the "Main" scene: the hint menu and hint select screens, the achievements list,
// the tutorial panels, the congratulations screens, the notifications (top banner, modals, information
// centre) and the references the service managers on "GameManager" hold. Only what a player sees or
// clicks, the templates the code instantiates and the arrays it walks; the rest is left to Placeholders.
using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Called from BuildMain after the panel loop has filled the UISwitchManager fields and
	/// Globals.notificationManager has been set, so every switcher panel and the notification
	/// object read here already exist.
	/// </summary>
	static partial void BuildServiceScreens(GameObject root, UISwitchManager switcher)
	{
		// GameObject.Find returns only active objects; the manager was created active and at the
		// top of the hierarchy in BuildMain, so it is found here.
		GameObject manager = GameObject.Find("GameManager");
		// Templates the code instantiates: kept under an inactive holder, so unseen and never woken.
		GameObject templates = Object(root, "ServiceTemplates");
		// Objects added under this holder later are inactive in the hierarchy from the start, so
		// their Awake never runs. Screens.Panels also skips inactive children of the UI root, so
		// the holder never shows as a panel.
		templates.SetActive(false);

		// The top banner, the modals and the information centre are built first, on the
		// NotificationManager object that BuildMain created under the UI root.
		BuildNotifications(manager.GetComponent<Globals>().notificationManager);
		BuildHints(switcher, manager.GetComponent<HintManager>(), templates);
		// Globals gets its hint menu only after BuildHints has filled that menu's labels and
		// buttons.
		manager.GetComponent<Globals>().hintMenu = switcher.hintPanel.GetComponent<HintMenu>();
		BuildAchievements(switcher.achievementsMenuPanel.GetComponent<AchievementMenu>(), templates);
		// Tutorial widgets go on the tutorial panel, and their array is held by the
		// TutorialPanelManager on "GameManager".
		BuildTutorials(switcher.tutorialPanel, manager.GetComponent<TutorialPanelManager>());
		BuildTutorialButton(switcher.playingLevelPanel);
		BuildCongratulations(switcher);

		// The services' buttons on the menu screens: the achievements list from theme select, sharing from
		// the pack screen.
		Button(switcher.themeSelectPanel, "AchievementsButton", switcher.achievementsMenuPanel.GetComponent<AchievementMenu>().Display, typeof(PlayUISound));
		// Both share buttons on the pack screen carry PACK_SCREEN as their message type.
		ServiceShareButtons(switcher.packSelectPanel, FacebookButton.MessageType.PACK_SCREEN);
	}

	// The services' part of a level scene (Levels.cs calls it): the tutorial objects (LevelsMobs.cs); in the
	// first level, the hint spot where the mirror goes (at (0, 4), turned to face down) and the first
	// tutorial, shown once the level's name is dismissed. The other levels hold no hint.
	static void LevelServices(string name)
	{
		// Every level gets its tutorial objects; only the first level goes on to the hint and the
		// first tutorial.
		LevelTutorials(name);
		if (name != "Egypt_01")
			return;
		// The parent is null, so the hint is a top-level object in the level scene and not part of
		// the persistent UI tree.
		HintScript hint = Object(null, "Hint", typeof(HintScript)).GetComponent<HintScript>();
		hint.transform.position = new Vector3(0f, 4f, 0f);
		GameObject ghost = Object(hint.gameObject, "MirrorHint", typeof(SpriteRenderer));
		// A 180° turn about z, with the hint at (0, 4), gives the down-facing mirror spot
		// described above.
		ghost.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
		// HintScript gets one object to show: the mirror ghost.
		hint.hintObjects = new[] { ghost };
		SimpleTutorial tutorial = Object(null, "Tutorial", typeof(SimpleTutorial)).GetComponent<SimpleTutorial>();
		// The tutorial fires on the NameDismissed event and opens the Tut01MoveLight panel.
		tutorial.triggerID = TutorialEvent.Type.NameDismissed;
		tutorial.panelID = TutorialPanelManager.TutorialPanelID.Tut01MoveLight;
	}

	/// <summary>
	/// Each kind of notification is a child of the NotificationManager object, built with its
	/// labels and buttons and then stored in the matching manager field.
	/// </summary>
	static void BuildNotifications(NotificationManager notifications)
	{
		GameObject n = notifications.gameObject;
		NotificationTop top = Object(n, "Top", typeof(NotificationTop)).GetComponent<NotificationTop>();
		// The banner starts 400 units above its parent's origin.
		top.transform.localPosition = new Vector3(0f, 400f, 0f);
		top.text = Label(top.gameObject, "Text");
		// The slide-in curve runs from 1 at time 0 to 0 at time 0.3, and the slide-out curve runs
		// the other way, over the same span.
		top.slideInCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(0.3f, 0f));
		top.slideOutCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.3f, 1f));
		top.optionsButton = Object(top.gameObject, "Options", typeof(OptionsScreenButton));
		notifications.notificationTop = top;

		NotificationModal modal = Object(n, "Modal", typeof(NotificationModal)).GetComponent<NotificationModal>();
		modal.text = Label(modal.gameObject, "Text");
		// The label is a child of the Continue button, so the modal can set that button's text
		// while clicks go to OnButtonClick.
		modal.buttonLabel = Label(Button(modal.gameObject, "Continue", modal.OnButtonClick, typeof(PlayUISound)).gameObject, "Label");
		notifications.notificationModal = modal;

		NotificationYesNoModal yesNo = Object(n, "YesNo", typeof(NotificationYesNoModal)).GetComponent<NotificationYesNoModal>();
		yesNo.text = Label(yesNo.gameObject, "Text");
		yesNo.yesLabel = Label(Button(yesNo.gameObject, "Yes", yesNo.OnYes, typeof(PlayUISound)).gameObject, "Label");
		yesNo.noLabel = Label(Button(yesNo.gameObject, "No", yesNo.OnNo, typeof(PlayUISound)).gameObject, "Label");
		notifications.notificationYesNoModal = yesNo;

		NotificationYesNoUnlockModal unlock = Object(n, "YesNoUnlock", typeof(NotificationYesNoUnlockModal)).GetComponent<NotificationYesNoUnlockModal>();
		unlock.title = Label(unlock.gameObject, "Title");
		unlock.subTitle = Label(unlock.gameObject, "SubTitle");
		unlock.needed = Label(unlock.gameObject, "Needed");
		unlock.prompt = Label(unlock.gameObject, "Prompt");
		unlock.yesLabel = Label(Button(unlock.gameObject, "Yes", unlock.OnYes, typeof(PlayUISound)).gameObject, "Label");
		unlock.noLabel = Label(Button(unlock.gameObject, "No", unlock.OnNo, typeof(PlayUISound)).gameObject, "Label");
		notifications.notificationYesNoUnlockModal = unlock;

		NotificationInformationCenter info = Object(n, "InformationCenter", typeof(NotificationInformationCenter)).GetComponent<NotificationInformationCenter>();
		info.text = Label(info.gameObject, "Text");
		notifications.notificationInformationCenter = info;
	}

	/// <summary>
	/// The hint menu has two groups: Options (count, description and the free, use and buy buttons)
	/// and BuyOptions (the three-, ten-, hundred- and unlimited-pack buttons).
	/// </summary>
	static void BuildHints(UISwitchManager switcher, HintManager hints, GameObject templates)
	{
		GameObject panel = switcher.hintPanel;
		HintMenu menu = panel.GetComponent<HintMenu>();
		menu.title = Label(panel, "Title");
		GameObject options = menu.hintOptions = Object(panel, "Options");
		menu.remaining = Label(options, "Remaining");
		// The X label is a bare UILabel with no ShadowLabel over it, unlike the other texts here.
		menu.xLabel = Object(options, "X", typeof(UILabel)).GetComponent<UILabel>();
		menu.descriptionLabel = Label(options, "Description");
		menu.incentivePrompt = Label(options, "Incentive");
		menu.tutorialLabel = Label(options, "Tutorial");
		menu.freeButton = Button(options, "Free", menu.OnFree, typeof(PlayUISound)).gameObject;
		menu.freeButtonLabel = Label(menu.freeButton, "Label");
		menu.useButton = Button(options, "Use", menu.OnUse, typeof(PlayUISound)).gameObject;
		menu.useButtonLabel = Label(menu.useButton, "Label");
		menu.buyButton = Button(options, "Buy", menu.OnBuy, typeof(PlayUISound)).gameObject;
		menu.buyButtonLabel = Label(menu.buyButton, "Label");
		// The disabled variants are plain objects, with no UIButton and no callback, that hold
		// only a label.
		menu.freeDisabledButton = Object(options, "FreeDisabled");
		menu.noFreeButtonLabel = Label(menu.freeDisabledButton, "Label");
		menu.buyDisabledButton = Object(options, "BuyDisabled");
		menu.noBuyButtonLabel = Label(menu.buyDisabledButton, "Label");
		GameObject buy = menu.buyOptions = Object(panel, "BuyOptions");
		menu.buy3Button = Button(buy, "Three", menu.OnThree, typeof(PlayUISound)).gameObject;
		menu.buy3Label = Label(menu.buy3Button, "Label");
		menu.buy10Button = Button(buy, "Ten", menu.OnTen, typeof(PlayUISound)).gameObject;
		menu.buy10Label = Label(menu.buy10Button, "Label");
		menu.buy100Button = Button(buy, "Hundred", menu.OnHundred, typeof(PlayUISound)).gameObject;
		menu.buy100Label = Label(menu.buy100Button, "Label");
		menu.buyUnlimitedLabel = Label(Button(buy, "Unlimited", menu.OnUnlimited, typeof(PlayUISound)).gameObject, "Label");
		menu.incentiveBuyPrompt = Label(buy, "Incentive");
		// No callback is wired here; the BackButton component on the object takes the click.
		menu.backButton = Button(panel, "Back", null, typeof(PlayUISound), typeof(BackButton)).gameObject;

		// The hint select screen gets only its title here.
		switcher.hintSelectPanel.GetComponent<HintSelect>().title = Label(switcher.hintSelectPanel, "Title");

		// The arrows prefab is placed under the inactive templates holder, so the scene's own copy
		// is never woken.
		hints.hintArrowsPrefab = Object(templates, "HintArrows", typeof(SpriteRenderer));
		hints.highlightColour = Color.white;
		// The lowlight colour is mid grey, with full alpha.
		hints.lowlightColour = new Color(0.5f, 0.5f, 0.5f, 1f);
		// The prompting wiggle: HintManager.Awake looks for the glow among the active children, so it is
		// kept on the manager, which is active when it wakes (the playing-level panel is not).
		hints.buttonTranform = Object(hints.gameObject, "HintButtonPrompt", typeof(TweenRotation)).transform;
		// The glow is a child of the prompt, so the manager can find it among its active children
		// when it wakes.
		Object(hints.buttonTranform.gameObject, "Glow", typeof(TweenAlpha));
	}

	/// <summary>
	/// List entries are instantiated from a template kept under the inactive holder and placed in
	/// the UIScrollView held as clippedArea.
	/// </summary>
	static void BuildAchievements(AchievementMenu menu, GameObject templates)
	{
		GameObject panel = menu.gameObject;
		menu.titleLabel = Label(panel, "Title");
		menu.pointsLabel = Label(panel, "Points");
		menu.clippedArea = Object(panel, "List", typeof(UIScrollView)).GetComponent<UIScrollView>();
		// Built without Button(), so no onClick delegate is added; the BackButton component
		// handles the click.
		Object(panel, "Back", typeof(UIButton), typeof(PlayUISound), typeof(BackButton));
		AchievementListEntry entry = Object(templates, "AchievementEntry", typeof(AchievementListEntry)).GetComponent<AchievementListEntry>();
		entry.titleLabel = Label(entry.gameObject, "Title");
		entry.descriptionLabel = Label(entry.gameObject, "Description");
		menu.listEntryPrefab = entry;
	}

	static void BuildTutorials(GameObject panel, TutorialPanelManager tutorials)
	{
		// Enum.GetNames returns names sorted by value, so when the values run 0 to n−1 the widget
		// at index i matches the value i.
		string[] ids = Enum.GetNames(typeof(TutorialPanelManager.TutorialPanelID));
		tutorials.tutorialPanels = new UIWidget[ids.Length];
		for (int i = 0; i < ids.Length; i++)
		{
			GameObject widget = Object(panel, ids[i], typeof(UIWidget), typeof(TutorialPanel), typeof(TutorialPanelLocalizer));
			TutorialPanelLocalizer text = widget.GetComponent<TutorialPanelLocalizer>();
			// Every panel uses the Egypt theme key; the label key is the enum name. For example,
			// the Tut01MoveLight widget has labelKey "Tut01MoveLight".
			text.themeKey = ThemeSelect.ThemeId.Egypt;
			text.labelKey = ids[i];
			text.label = Label(widget, "Text");
			tutorials.tutorialPanels[i] = widget.GetComponent<UIWidget>();
		}
		// Close is added after the loop, so it has no slot in tutorialPanels.
		Object(panel, "Close", typeof(UIButton), typeof(PlayUISound), typeof(BackButton));
	}

	/// <summary>
	/// Builds four congratulations screens. The levels and unlock screens also get a challenge-pack
	/// image, and each screen's share buttons carry its own message type.
	/// </summary>
	static void BuildCongratulations(UISwitchManager switcher)
	{
		CongratulationsLevelsPanel levels = switcher.congratulationsLevelsPanel.GetComponent<CongratulationsLevelsPanel>();
		levels.challengePack = ServiceChallengePack(levels.gameObject);
		levels.congratsLabel = Label(levels.gameObject, "Congrats");
		levels.levelLabel = Label(levels.gameObject, "Levels");
		levels.starsLabel = Label(levels.gameObject, "Stars");
		levels.shareLabel = Label(levels.gameObject, "Share");
		ServiceCongratulationsButtons(levels.gameObject, FacebookButton.MessageType.WIN_LEVELS_SCREEN);

		CongratulationsUnlockPanel unlock = switcher.congratulationsUnlockPanel.GetComponent<CongratulationsUnlockPanel>();
		unlock.challengePack = ServiceChallengePack(unlock.gameObject);
		unlock.congratsLabel = Label(unlock.gameObject, "Congrats");
		unlock.unlockLabel = Label(unlock.gameObject, "Unlock");
		unlock.challengeLabel = Label(unlock.gameObject, "Challenge");
		unlock.shareLabel = Label(unlock.gameObject, "Share");
		ServiceCongratulationsButtons(unlock.gameObject, FacebookButton.MessageType.WIN_UNLOCK_SCREEN);

		CongratulationsChampionPanel champion = switcher.congratulationsChampionPanel.GetComponent<CongratulationsChampionPanel>();
		champion.amazingLabel = Label(champion.gameObject, "Amazing");
		champion.aztecLabel = Label(Object(champion.gameObject, "AztecRuins"), "Aztec");
		// Ruins is placed beside Aztec by reaching the AztecRuins group through the Aztec label's
		// parent.
		champion.ruinsLabel = Label(champion.aztecLabel.transform.parent.gameObject, "Ruins");
		champion.threeStarLabel = Label(champion.gameObject, "ThreeStar");
		champion.closingLineLabel = Label(champion.gameObject, "ClosingLine");
		champion.shareLabel = Label(champion.gameObject, "Share");
		ServiceCongratulationsButtons(champion.gameObject, FacebookButton.MessageType.WIN_CHAMPION_SCREEN);

		CongratulationsLitePanel lite = switcher.congratulationsLitePanel.GetComponent<CongratulationsLitePanel>();
		lite.congratsLabel = Label(lite.gameObject, "Congrats");
		lite.levelLabel = Label(lite.gameObject, "Levels");
		lite.wantMoreLabel = Label(lite.gameObject, "WantMore");
		lite.buyLabel = Label(lite.gameObject, "Buy");
		lite.starsLabel = Label(lite.gameObject, "Stars");
		lite.shareLabel = Label(lite.gameObject, "Share");
		ServiceCongratulationsButtons(lite.gameObject, FacebookButton.MessageType.WIN_LITE);
	}

	static ChallengePackImage ServiceChallengePack(GameObject panel)
	{
		// Two groups, Egypt and Aztec, each with two labels, under one ChallengePackImage.
		ChallengePackImage image = Object(panel, "ChallengePack", typeof(ChallengePackImage)).GetComponent<ChallengePackImage>();
		image.egypt = Object(image.gameObject, "Egypt");
		image.pharaohLabel = Label(image.egypt, "Pharaoh");
		image.tombLabel = Label(image.egypt, "Tomb");
		image.aztec = Object(image.gameObject, "Aztec");
		image.elLabel = Label(image.aztec, "El");
		image.doradoLabel = Label(image.aztec, "Dorado");
		return image;
	}

	static void ServiceShareButtons(GameObject panel, FacebookButton.MessageType message)
	{
		// Facebook and Twitter take the same message type, set on the button's own component and
		// not as an onClick callback.
		Object(panel, "Facebook", typeof(UIButton), typeof(PlayUISound), typeof(FacebookButton)).GetComponent<FacebookButton>().messageType = message;
		Object(panel, "Twitter", typeof(UIButton), typeof(PlayUISound), typeof(TwitterButton)).GetComponent<TwitterButton>().messageType = message;
	}

	// The share buttons, back, and the fireworks of a congratulations screen.
	static void ServiceCongratulationsButtons(GameObject panel, FacebookButton.MessageType message)
	{
		// Each congratulations screen gets both share buttons, a back button handled by
		// BackButton, and the fireworks controller.
		ServiceShareButtons(panel, message);
		Object(panel, "Back", typeof(UIButton), typeof(PlayUISound), typeof(BackButton));
		Object(panel, "Fireworks", typeof(CongratulationsParticleController));
	}
}
