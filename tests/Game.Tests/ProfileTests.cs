using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ProfileTests
{
	static string SaveFile { get { return Path.Combine(World.DataFolder, "playerProfile.LITDSavedGame"); } }

	// The level the player is on, as the theme, pack and level screens leave it.
	static void Select(ThemeSelect.ThemeId theme, int pack, int level)
	{
		ThemeSelect.SetTheme(theme);
		PackSelect.packKeySelected = "Pack_" + pack.ToString().PadLeft(2, '0');
		LevelSelect.levelSelected = level;
	}

	// A won level, recorded as LevelManager records it.
	static void Win(int level, int stars)
	{
		LevelSelect.levelSelected = level;
		World.Profile.SetLevelStars(stars);
		World.Profile.UpdateLastCompletedLevel();
	}

	// A restart on the same data, with what the game logs meanwhile.
	static string Restart()
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			World.Start(keepData: true);
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	[Fact]
	public void WhatOneRunSavesIsThereInTheNext()
	{
		World.Start();
		Assert.True(ProfileManager.instance.isFirstSession);
		Select(ThemeSelect.ThemeId.Egypt, 1, 1);
		Win(1, 3);
		World.Profile.UnlockPack(2, ThemeSelect.ThemeId.Egypt);
		// A reminder whose notification id (the low 31 bits of its fire time) the next run cancels.
		long fireTime = (DateTime.UtcNow.AddDays(3).Ticks & ~0xFFFFFFFFL) + 424242;
		Notifications.instance.SetNotification(Notifications.NotificationType.NotifyThirtyDays, "Notify_litd", "Notify_30days", fireTime);
		ProfileManager.instance.SaveAllPlayerProfiles();

		string log = Restart();

		Assert.False(ProfileManager.instance.isFirstSession);
		Select(ThemeSelect.ThemeId.Egypt, 1, 1);
		Assert.Equal(3, World.Profile.NumStarsLevel(1));
		Assert.Equal(3, World.Profile.GetEarnedStarsTotal());
		Assert.True(World.Profile.LevelCompleted(1));
		Assert.NotEqual(-2, World.Profile.NumStarsLevel(2));
		Assert.True(World.Profile.IsPackUnlocked(2));
		Assert.Contains("cancel notification 424242", log);
	}

	[Fact]
	public void AnEditedSaveFileIsRefusedAndTheGameStartsANewProfile()
	{
		World.Start();
		Select(ThemeSelect.ThemeId.Egypt, 1, 1);
		Win(1, 1);
		ProfileManager.instance.SaveAllPlayerProfiles();
		string text = File.ReadAllText(SaveFile);
		Assert.Contains("<availableHints intVal=\"3\" />", text);
		File.WriteAllText(SaveFile, text.Replace("<availableHints intVal=\"3\" />", "<availableHints intVal=\"99\" />"));

		string log = Restart();

		Assert.Contains("was refused", log);
		Assert.True(ProfileManager.instance.isFirstSession);
		Assert.Equal(3, World.Profile.availableHints);
		Select(ThemeSelect.ThemeId.Egypt, 1, 1);
		Assert.False(World.Profile.LevelCompleted(1));
		Assert.Equal(0, World.Profile.GetEarnedStarsTotal());
	}

	[Fact]
	public void ACompletedLevelOpensTheNextNormalLevelAndStarsCountPerTheme()
	{
		World.Start();
		int last = BuildParameters.instance.normalLevelsPerPack;
		Select(ThemeSelect.ThemeId.Egypt, 1, 1);

		// A new profile opens the first level of a pack only.
		Assert.Equal(0, World.Profile.NumStarsLevel(1));
		Assert.Equal(-2, World.Profile.NumStarsLevel(2));
		Assert.False(World.Profile.LevelCompleted(1));

		// A completed level, even with no star, opens the next; the last normal level does not open the
		// challenge level (stars do, LevelManager).
		Win(1, 0);
		Assert.True(World.Profile.LevelCompleted(1));
		Assert.Equal(0, World.Profile.NumStarsLevel(2));
		Assert.False(World.Profile.LevelCompleted(2));
		for (int level = 2; level <= last; level++)
			Win(level, 2);
		Assert.Equal(-2, World.Profile.NumStarsLevel(last + 1));
		Assert.True(World.Profile.IsPackCompleted(1));

		// Stars count per theme.
		Assert.Equal(2 * (last - 1), World.Profile.GetEarnedStarsTotal());
		ThemeSelect.SetTheme(ThemeSelect.ThemeId.Aztec);
		Assert.Equal(0, World.Profile.GetEarnedStarsTotal());
	}
}
