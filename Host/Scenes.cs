// The scene builders: scenes are not written, so the host builds the objects a scene would hold and sets
// the references that carry meaning; the rest are blank placeholders (Placeholders.Fill).
using System;
using System.IO;
using UnityEngine;

public static partial class Scenes
{
	public const string First = "Download";
	public const string UIRoot = "UI Root";

	// The UISwitchManager panel fields, with the screen components each panel carries.
	static readonly (string field, Type[] screen)[] panels =
	{
		("themeSelectPanel", new[] { typeof(ThemeSelect) }),
		("packSelectPanel", new[] { typeof(PackSelect) }),
		("levelSelectPanel", new[] { typeof(LevelSelect) }),
		("levelSelectChallengePackPanel", new[] { typeof(LevelSelect) }),
		("levelSelectLitePanel", new[] { typeof(LevelSelectLite) }),
		("creditsPanel", new[] { typeof(OptionsMenuCredits) }),
		("optionsMenuPanel", new[] { typeof(OptionsMenu) }),
		("optionsMenuAdvancedPanel", new[] { typeof(OptionsMenuAdvanced) }),
		("optionsMenuColorBlindPanel", new[] { typeof(OptionsMenuColorBlind) }),
		("optionsMenuLanguagePanel", new[] { typeof(OptionsMenuLanguage) }),
		("optionsMenuResetPanel", new[] { typeof(OptionsMenuReset) }),
		("achievementsMenuPanel", new[] { typeof(AchievementMenu) }),
		("endOfLevelPanel", new[] { typeof(EndOfLevelMenu) }),
		("playingLevelPanel", new[] { typeof(PlayingLevel) }),
		("pauseMenuPanel", new[] { typeof(PauseMenu) }),
		("packUnlockPanel", new Type[0]),
		("tutorialPanel", new Type[0]),
		("tutorialAnimaticPanel", new Type[0]),
		("interstitialAdPanel", new Type[0]),
		("hintPanel", new[] { typeof(HintMenu) }),
		("hintSelectPanel", new[] { typeof(HintSelect) }),
		("congratulationsLevelsPanel", new[] { typeof(CongratulationsLevelsPanel) }),
		("congratulationsUnlockPanel", new[] { typeof(CongratulationsUnlockPanel) }),
		("congratulationsChampionPanel", new[] { typeof(CongratulationsChampionPanel) }),
		("congratulationsLitePanel", new[] { typeof(CongratulationsLitePanel) }),
		("whatsNewPanel", new[] { typeof(WhatsNewPanel) }),
		("buyFullGamePanel", new[] { typeof(BuyFullGame) }),
		("buyAztecRuinsPanel", new Type[0]),
	};

	public static void Register()
	{
		Localization.Source = key => LocalizationSettings.GetText(key);
		EngineLoop.RegisterScene(First, BuildDownload);
		EngineLoop.RegisterScene("Main", BuildMain);
		EngineLoop.RegisterScene("EmptyBackground", () => { });
		RegisterLevels();
		EngineLoop.RegisterScene("cutscene_01", BuildCutscene);
	}

	// The first scene: the expansion-file check, which loads "Main" once the file is there, else shows the
	// download button. A store install places the file in a new data folder, and that start shows What's new.
	static bool newInstall;

	static void BuildDownload()
	{
		newInstall = Directory.GetFileSystemEntries(Application.persistentDataPath).Length == 0;
		if (newInstall)
			GooglePlayDownloader.FetchOBB();
		DownloadPanel panel = Object(Object(null, UIRoot), "DownloadPanel", typeof(UIPanel), typeof(DownloadPanel)).GetComponent<DownloadPanel>();
		panel.downloadButton = Button(panel.gameObject, "Download", panel.OnDownload, typeof(UISprite));
		panel.downloadButton.GetComponent<UISprite>().spriteName = "download";
	}

	static void BuildMain()
	{
		GameObject manager = Object(null, "GameManager", typeof(DontDestroyOnLoad), typeof(Globals), typeof(ProfileManager),
			typeof(LevelManager), typeof(HintManager), typeof(TutorialManager), typeof(TutorialPanelManager),
			typeof(MusicController), typeof(Notifications), typeof(PerformanceController), typeof(SceneObjectReferenceHelper),
			typeof(AchievementManager), typeof(AdManager), typeof(BillingManager), typeof(CutsceneManager), typeof(DragManager));

		GameObject main = Object(null, "Main Camera", typeof(DontDestroyOnLoad), typeof(Camera), typeof(ScreenOverlayLighting));
		main.tag = "MainCamera";
		Object(null, "BlendCamera", typeof(DontDestroyOnLoad), typeof(Camera), typeof(MakeRenderTexture), typeof(BlendController));
		Object(null, "OverlayCamera", typeof(DontDestroyOnLoad), typeof(Camera));

		GameObject root = Object(null, UIRoot, typeof(DontDestroyOnLoad), typeof(UISwitchManager));
		root.layer = LayerMask.NameToLayer("NGUI");
		GameObject uiCamera = Object(root, "Camera", typeof(Camera), typeof(UICamera));
		UISwitchManager switcher = root.GetComponent<UISwitchManager>();
		switcher.NGUICamera = uiCamera;
		Globals globals = manager.GetComponent<Globals>();
		globals.notificationManager = Object(root, "Notifications", typeof(NotificationManager)).GetComponent<NotificationManager>();
		foreach (var (field, screen) in panels)
		{
			string name = char.ToUpper(field[0]) + field.Substring(1, field.Length - "Panel".Length - 1);
			GameObject panel = Object(root, name, screen);
			panel.AddComponent<UIPanel>();
			typeof(UISwitchManager).GetField(field).SetValue(switcher, panel);
			if (field == "optionsMenuPanel")
				panel.AddComponent<HiddenOnWake>(); // wakes as Main loads, as in the game's scene, to apply the stored options
			else
				panel.SetActive(false);
		}
		BuildMenuScreens(root, switcher);
		BuildLevelScreens(root, switcher);
		BuildServiceScreens(root, switcher);
		Placeholders.FillTree(root);
		Placeholders.FillTree(manager);
		manager.GetComponent<MusicController>().endOfLevelMusic = null; // set by the game at the end of a level only
	}

	// Hides its object once the components added before it have woken.
	sealed class HiddenOnWake : MonoBehaviour
	{
		void Awake() { gameObject.SetActive(false); }
	}

	// An object with these components, under parent.
	public static GameObject Object(GameObject parent, string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.layer = parent.layer;
		}
		foreach (Type type in components)
			go.AddComponent(type);
		return go;
	}

	// A text a player reads: a ShadowLabel over its UILabel.
	static ShadowLabel Label(GameObject parent, string name)
	{
		return Object(parent, name, typeof(UILabel), typeof(ShadowLabel)).GetComponent<ShadowLabel>();
	}

	// A button; onClick is the callback the scene wires to it (null when a game component takes the click).
	static UIButton Button(GameObject parent, string name, EventDelegate.Callback onClick, params Type[] more)
	{
		UIButton button = Object(parent, name, typeof(UIButton)).GetComponent<UIButton>();
		foreach (Type type in more)
			button.gameObject.AddComponent(type);
		if (onClick != null)
			EventDelegate.Add(button.onClick, onClick);
		return button;
	}

	// What each area adds: the screens' own objects (menus; playing, pause and end of level; hints,
	// achievements, tutorials and the other services), and the level scenes.
	static partial void BuildMenuScreens(GameObject root, UISwitchManager switcher);
	static partial void BuildLevelScreens(GameObject root, UISwitchManager switcher);
	static partial void BuildServiceScreens(GameObject root, UISwitchManager switcher);
	static partial void RegisterLevels();
}
