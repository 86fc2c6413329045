// Starts the game for a test as the host does: a fresh engine, the test's own data folder, the host's
// scene builders, then frames until the first screen is up. Tests run one at a time (one engine).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class World
{
	public static string DataFolder { get; private set; }

	// A new game, What's new closed; keepData starts it on the data the last run left (a restart, no What's new).
	public static void Start(bool keepData = false)
	{
		Load(keepData);
		if (!keepData)
		{
			FramesUntil(() => Current == UISwitchManager.Scene.WhatsNew && !UISwitchManager.instance.IsTransitioning());
			Click("UI Root/WhatsNew/Back");
		}
		FramesUntil(() => Current == UISwitchManager.Scene.ThemeSelect);
		Frames(30);
	}

	// The first scene loaded, no frame run yet.
	public static void Load(bool keepData = false)
	{
		if (!keepData || DataFolder == null)
		{
			DataFolder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(DataFolder);
		}
		Environment.SetEnvironmentVariable("GAME_DATA", DataFolder);
		// the plug-ins' static events (the earlier runs' managers) and the game's statics,
		// as a new process has them
		foreach (Type t in new[] { typeof(Unibiller), typeof(VungleAndroidManager), typeof(Prime31.FacebookManager), typeof(TwitterManager) })
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (typeof(Delegate).IsAssignableFrom(f.FieldType))
					f.SetValue(null, null);
		Globals.isShuttingDown = false;
		ThemeSelect.themeSelected = ThemeSelect.ThemeId.None;
		ThemeSelect.profileLoaded = false;
		PackSelect.packKeySelected = null;
		PackSelect.packUnlocking = false;
		LevelSelect.levelSelected = -1;
		EngineLoop.Reset();
		Scenes.Register();
		Application.LoadLevel(Scenes.First);
	}

	public static void Frames(int count) { Program.Frames(count); }

	public static void Click(string path) { Assert.True(Program.Click(path), "nothing on screen at " + path); }

	public static string Screen() { return Screens.Describe(); }

	public static string Text(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }

	// A touch at screen pixel (x, y), pressed for one frame.
	public static void Tap(int x, int y)
	{
		Program.Run("mouse " + x + " " + y + " down");
		Program.Run("mouse " + x + " " + y + " up");
	}

	public static void FramesUntil(Func<bool> done)
	{
		for (int i = 0; i < 900 && !done(); i++)
			Frames(1);
		Assert.True(done());
	}

	// Theme, pack and level 1 from the menus, through the cutscene, until the first tutorial panel shows.
	public static void EnterFirstLevel()
	{
		Click("UI Root/ThemeSelect/Themes/Egypt");
		Frames(30);
		Click("UI Root/PackSelect/Packs/Pack_01");
		Frames(30);
		Click("UI Root/LevelSelect/Level_01/Open");
		FramesUntil(() => Application.loadedLevelName == "cutscene_01");
		Frames(40);
		Tap(640, 360);
		Frames(2);
		Tap(640, 360);
		FramesUntil(() => Current == UISwitchManager.Scene.Tutorial);
		Frames(1);
	}

	public static PlayerProfile Profile { get { return ProfileManager.instance.playerProfile; } }

	// What the billing stand-in records as bought: only test code marks an item paid.
	public static Dictionary<string, int> Paid
	{
		get { return (Dictionary<string, int>)typeof(Unibiller).GetField("purchaseCounts", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null); }
	}

	public static UISwitchManager.Scene Current
	{
		get { return UISwitchManager.instance == null ? UISwitchManager.Scene.None : UISwitchManager.instance.currentScene; }
	}
}
