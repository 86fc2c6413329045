// The start (the expansion-file check, then "Main" and the first screen).
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : IDisposable
{
	/// <summary>
	/// The console writer from before the test, put back in Dispose so later tests write to the
	/// real console again.
	/// </summary>
	readonly TextWriter console = Console.Out;
	/// <summary>
	/// Gathers what the game writes to the console during one test; the share buttons' posts are
	/// checked against it.
	/// </summary>
	readonly StringWriter log = new StringWriter();

	public StartTests()
	{
		// xUnit makes a new instance for each test, so every test starts with an empty log.
		Console.SetOut(log);
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	[Fact]
	public void TheGameStartsOnTheThemeSelectScreen()
	{
		World.Start();
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.Null(GameObject.Find("DownloadPanel"));
		Assert.Contains("scenes: ThemeSelect", World.Screen());
	}

	[Fact]
	public void WhatsNewShowsAtTheStartSharesItsMessageAndEscapeGoesOnToTheThemeScreen()
	{
		World.Load();
		// Load runs no frame, so What's new appears only once frames run; Start would already have
		// closed it.
		World.FramesUntil(() => World.Current == UISwitchManager.Scene.WhatsNew);
		Assert.Contains("scenes: WhatsNew", World.Screen());
		Assert.Equal("What's new", World.Text("UI Root/WhatsNew/Title"));
		World.Click("UI Root/WhatsNew/Facebook");
		World.Frames(40);
		World.Click("UI Root/WhatsNew/Twitter");
		Assert.Contains("Facebook (stand-in): post \"New levels are out!\"", log.ToString());
		Assert.Contains("Twitter (stand-in): post \"New levels are out!\"", log.ToString());
		Program.Run("key Escape");
		World.Frames(2);
		Assert.Equal(UISwitchManager.Scene.ThemeSelect, World.Current);
	}

	[Fact]
	public void WithoutTheExpansionFileTheDownloadButtonFetchesItAndGoesOnToMain()
	{
		World.Start();
		// Removes the expansion file left by the first start; Load with keepData reuses that
		// folder, so the game starts without it.
		File.Delete(Path.Combine(World.DataFolder, "obb", "main.obb"));
		World.Load(keepData: true);
		World.Frames(10);
		Assert.Equal("Download", Application.loadedLevelName);
		World.Click("UI Root/DownloadPanel/Download");
		// Fails after 900 frames if the download never reaches Main.
		World.FramesUntil(() => Application.loadedLevelName == "Main");
		Assert.True(File.Exists(Path.Combine(World.DataFolder, "obb", "main.obb")));
	}
}
