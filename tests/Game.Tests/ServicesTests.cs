/*
 * Tests the services around play: audio, the tutorial, hints from stock, video and purchase,
 * achievements, options kept in PlayerPrefs, sharing, the congratulations screen, reminders,
 * purchase credits, restore and reset. xUnit builds a new instance for each test. The constructor
 * clears the paid items, sends Console output to a StringWriter and starts a new world, so the log
 * assertions see only what this test's run wrote. Dispose puts the console back. Saved reads the
 * save file back, so the tests check what was persisted and not only the profile in memory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ServicesTests : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter log = new StringWriter();

	public ServicesTests()
	{
		// Paid items are cleared before the start so that the start-up does not read in items
		// another test marked paid.
		World.Paid.Clear();
		// Output is redirected before World.Start so that start-up messages, such as the menu
		// music, are caught in the log.
		Console.SetOut(log);
		World.Start();
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	// The profile as the save file holds it.
	static PlayerProfile Saved()
	{
		// Reads the save file from the data folder into a new PlayerProfile. Serialize under the
		// key "playerProfile" must succeed, and the reader is closed before the profile is
		// returned.
		A.SaveReader reader = new A.SaveReader(Path.Combine(World.DataFolder, "playerProfile.LITDSavedGame"));
		PlayerProfile profile = new PlayerProfile();
		Assert.True(reader.Serialize("playerProfile", ref profile));
		reader.Close();
		return profile;
	}

	static GameObject Top
	{
		get { return Globals.instance.notificationManager.notificationTop.gameObject; }
	}

	static string TopText
	{
		get { return Top.transform.Find("Text").GetComponent<UILabel>().text; }
	}

	// The theme's menu music, as MusicController plays it on the GameManager.
	static AudioSource MenuMusic
	{
		// Returns the first GameManager audio source whose clip is named Egypt_menuMusic, or null.
		// The null check on the clip skips sources with no clip.
		get { return Array.Find(GameObject.Find("GameManager").GetComponents<AudioSource>(), a => a.clip != null && a.clip.name == "Egypt_menuMusic"); }
	}

	static bool Active(string path)
	{
		GameObject go = GameObject.Find(path);
		// Returns false both when nothing is found at the path and when the object is inactive.
		return go != null && go.activeInHierarchy;
	}

	// In the first level, its tutorial closed, the hint menu opened from the level's hint button.
	static void OpenHintMenu()
	{
		// The tutorial shown on entering the level is closed first, and ten frames pass before the
		// hint button is clicked.
		World.EnterFirstLevel();
		World.Click("UI Root/Tutorial/Close");
		World.Frames(10);
		World.Click("UI Root/PlayingLevel/HintButton");
		World.Frames(2);
		Assert.Equal(UISwitchManager.Scene.HintMenu, World.Current);
	}

	// ---- the jobs ----

	[Fact]
	public void MusicAndSoundsAreAskedAsScreensAndLevelsChange()
	{
		// The menu music is logged during the start, which is why the constructor redirects the
		// console first.
		Assert.Contains("[audio] play Egypt_menuMusic on GameManager", log.ToString());
		World.Click("UI Root/ThemeSelect/AchievementsButton");
		// The click sound is logged as the button is clicked, before any frame passes.
		Assert.Contains("[audio] play uiClick", log.ToString());
		World.Frames(2);
		World.Click("UI Root/AchievementsMenu/Back");
		World.Frames(10);
		World.EnterFirstLevel();
		Assert.Contains("[audio] play wipeOpen", log.ToString());
	}

	[Fact]
	public void TheFirstLevelsTutorialShowsOnItsEventAndCloses()
	{
		World.EnterFirstLevel();

		Assert.True(Active("UI Root/Tutorial/Tut01MoveLight"));
		Assert.False(Active("UI Root/Tutorial/Tut02LightBaby"));
		Assert.Equal("Guide the light to its target: drag the mirror, then turn it.", World.Text("UI Root/Tutorial/Tut01MoveLight/Text"));
		// Time is stopped while the tutorial shows and runs again once it closes.
		Assert.Equal(0f, Time.timeScale);
		World.Click("UI Root/Tutorial/Close");
		World.Frames(10);
		Assert.Equal(UISwitchManager.Scene.PlayingLevel, World.Current);
		Assert.Equal(1f, Time.timeScale);
		// A NameDismissed tutorial event arriving after the close leaves the level on screen.
		TutorialManager.instance.TutorialNotifier(TutorialEvent.Type.NameDismissed);
		Assert.Equal(UISwitchManager.Scene.PlayingLevel, World.Current);
	}

	[Fact]
	public void AHintFromStockIsUsedAndItsArrowsShow()
	{
		OpenHintMenu();
		// A new profile starts with three hints.
		Assert.Equal("3", World.Text("UI Root/Hint/Options/Remaining"));

		World.Click("UI Root/Hint/Options/Use");
		World.Frames(2);

		Assert.Equal(UISwitchManager.Scene.HintSelect, World.Current);
		Assert.Equal(2, World.Profile.availableHints);
		// The saved profile also shows two, so using a hint writes the save file straight away.
		Assert.Equal(2, Saved().availableHints);
		Assert.True(Active("Hint/HintArrows(Clone)"));
		Assert.False(Active("Hint/MirrorHint"));
		// The tap lands at the screen point where the achievement test's mirror drag ends, at (0,
		// 4).
		World.Tap(640, 585);
		World.Frames(2);
		Assert.Equal(UISwitchManager.Scene.PlayingLevel, World.Current);
		Assert.True(Active("Hint/MirrorHint"));
		Assert.False(Active("Hint/HintArrows(Clone)"));
	}

	[Fact]
	public void TheFreeHintAfterAVideoIsGranted()
	{
		OpenHintMenu();

		// The free hint asks first, and the Yes button plays the video.
		World.Click("UI Root/Hint/Options/Free");
		Assert.Equal("Watch a video for a free hint?", World.Text("UI Root/Notifications/YesNo/Text"));
		World.Click("UI Root/Notifications/YesNo/Yes");
		World.Frames(2);

		Assert.Contains("Vungle (stand-in): playing an ad", log.ToString());
		Assert.Equal(UISwitchManager.Scene.HintSelect, World.Current);
		Assert.Equal(1, LevelManager.instance.videoHintsUsed);
		// The video hint is counted in videoHintsUsed and leaves the stock of three unspent.
		Assert.Equal(3, World.Profile.availableHints);
		Assert.True(Active("Hint/HintArrows(Clone)"));
	}

	[Fact]
	public void BuyingHintsEndsUnpaid()
	{
		OpenHintMenu();
		World.Click("UI Root/Hint/Options/Buy");
		Assert.Equal("hints_3: $0.99", World.Text("UI Root/Hint/BuyOptions/Three/Label"));

		World.Click("UI Root/Hint/BuyOptions/Three");

		// The purchase fails and is logged. The in-process flag is cleared, the buy button stays,
		// and the stock is unchanged.
		Assert.Contains("Purchase of item hints_3 failed", log.ToString());
		Assert.False(BillingManager.instance.purchaseInProcess);
		Assert.True(Active("UI Root/Hint/BuyOptions/Three"));
		Assert.Equal(3, World.Profile.availableHints);
		// Two Back clicks lead from the buy options through the hint menu to the level.
		World.Click("UI Root/Hint/Back");
		World.Click("UI Root/Hint/Back");
		World.Frames(2);
		Assert.Equal(UISwitchManager.Scene.PlayingLevel, World.Current);
	}

	[Fact]
	public void FinishingALevelUnlocksItsAchievementsAndTheAchievementsScreenListsThem()
	{
		World.EnterFirstLevel();
		World.Click("UI Root/Tutorial/Close");
		World.Frames(10);
		// The mirror from (-8, 4) to (0, 4), then its rotate arrow from below it round to its right: 180 degrees.
		foreach (string step in new[] { "191 585 down", "415 585 move", "640 585 move", "640 585 up", "640 458 down", "729 495 move", "766 585 move", "766 585 up" })
			Program.Run("mouse " + step);
		// The level is won by the turned mirror. The test waits for the moves achievement, which
		// also completes short_time_in_level.
		World.FramesUntil(() => AchievementDatabase.instance.id2data["lights_moved_1_1"].completed);

		Assert.True(AchievementDatabase.instance.id2data["short_time_in_level"].completed);
		Assert.True(Top.activeSelf);
		Assert.StartsWith("Achievement unlocked!\n", TopText);
		// Two achievements unlock together, so 150 frames later the top notification has moved on
		// to Light Touch.
		World.Frames(150);
		Assert.Equal("Achievement unlocked!\nLight Touch", TopText);
		World.Click("UI Root/EndOfLevel/HomeButton");
		World.FramesUntil(() => World.Current == UISwitchManager.Scene.ThemeSelect);
		World.Frames(30);
		World.Click("UI Root/ThemeSelect/AchievementsButton");
		World.Frames(2);

		Assert.Equal(UISwitchManager.Scene.AchievementsMenu, World.Current);
		// The screen lists all 50 achievements, two of them completed.
		Assert.Equal("2/50", World.Text("UI Root/AchievementsMenu/Points"));
		AchievementListEntry[] entries = GameObject.Find("UI Root/AchievementsMenu/List").GetComponentsInChildren<AchievementListEntry>();
		Assert.Equal(50, entries.Length);
		AchievementListEntry last = entries[49];
		Assert.Equal("lights_moved_1_1", last.icon.spriteName);
		Assert.Equal("You finished Egypt pack 1 level 1 in 10 moves or fewer", last.descriptionLabel.GetComponent<UILabel>().text);
		// Entries are spaced 420 apart downward, so the last one, at index 49, sits at y = -49 *
		// 420 = -20580.
		Assert.Equal(-49 * 420f, last.transform.localPosition.y);
		// The first entry is still locked and shows the locked icon.
		Assert.Equal("achievement_locked", entries[0].icon.spriteName);
		Assert.Equal("View the credits", entries[0].descriptionLabel.GetComponent<UILabel>().text);
	}

	[Fact]
	public void TheOptionsToggleMusicAndSoundKeptInPlayerPrefsAndChangeColourBlindMode()
	{
		World.Click("UI Root/ThemeSelect/OptionsButton");
		World.Frames(10);
		Assert.True(MenuMusic.isPlaying);
		World.Click("UI Root/OptionsMenu/Music");
		World.Click("UI Root/OptionsMenu/Sound");

		Assert.False(MenuMusic.isPlaying);
		// Both toggles store 0 in PlayerPrefs. The default of 1 makes a missing key fail the
		// check.
		Assert.Equal(0f, PlayerPrefs.GetFloat("musicVolume", 1f));
		Assert.Equal(0f, PlayerPrefs.GetFloat("soundVolume", 1f));
		World.Frames(5);
		World.Click("UI Root/OptionsMenu/ColourBlind");
		World.Frames(10);
		// The Right arrow moves the colour mode from Normal to Deuteranopia.
		World.Click("UI Root/OptionsMenuColorBlind/Right");
		Assert.Equal(GameParameters.ColourMode.MODE_DEUTERANOPIA, Globals.instance.colourMode);
		Assert.Equal("Deuteranopia", World.Text("UI Root/OptionsMenuColorBlind/Mode"));

		// The restart keeps the data, and the music toggle, the sound volume and the colour mode
		// all come back from PlayerPrefs.
		World.Start(true);
		World.Click("UI Root/ThemeSelect/OptionsButton");
		World.Frames(10);
		Assert.False(GameObject.Find("UI Root/OptionsMenu/Music").GetComponent<UIToggle>().value);
		Assert.Equal(0f, AudioManager.instance.sfxVolume);
		Assert.Equal(GameParameters.ColourMode.MODE_DEUTERANOPIA, Globals.instance.colourMode);
		World.Click("UI Root/OptionsMenu/Music");
		World.Frames(2);
		// Turning music back on stores 1, with a default of 0 so a missing key would fail, and the
		// menu music plays again.
		Assert.Equal(1f, PlayerPrefs.GetFloat("musicVolume", 0f));
		Assert.True(MenuMusic.isPlaying);
	}

	[Fact]
	public void MusicSoundAndColourModeSavedInTheOptionsApplyAtTheNextStart()
	{
		PlayerPrefs.SetFloat("musicVolume", 0f);
		PlayerPrefs.SetFloat("soundVolume", 0f);
		PlayerPrefs.SetInt("colourMode", (int)GameParameters.ColourMode.MODE_DEUTERANOPIA);
		PlayerPrefs.Save();
		// The log is emptied so that the checks below see only what the restart writes.
		log.GetStringBuilder().Clear();
		World.Start(true);
		World.Click("UI Root/ThemeSelect/AchievementsButton");

		Assert.Equal(0f, MenuMusic.volume);
		// With the sound volume at 0, the achievements button's click sound is not logged.
		Assert.DoesNotContain("[audio] play uiClick", log.ToString());
		Assert.Equal(GameParameters.ColourMode.MODE_DEUTERANOPIA, Globals.instance.colourMode);
	}

	[Fact]
	public void AShareButtonPostsAndShowsTheNotification()
	{
		World.Click("UI Root/ThemeSelect/Themes/Egypt");
		World.Frames(30);

		// The share button on pack select posts, shows "Posted!" on top and clears
		// postingSocialSharing afterwards.
		World.Click("UI Root/PackSelect/Facebook");

		Assert.Contains("Facebook (stand-in): post \"", log.ToString());
		Assert.True(Top.activeSelf);
		Assert.Equal("Posted!", TopText);
		Assert.False(Globals.instance.postingSocialSharing);
	}

	[Fact]
	public void ACongratulationsScreenWaitingAtAStartShowsOnceWithFireworksSharesAndGoesBack()
	{
		// A value of 0 marks the Egypt congratulations as waiting. It is saved before the reload
		// so the start-up reads it.
		World.Profile.displayCongratLevels[(int)ThemeSelect.ThemeId.Egypt] = 0;
		ProfileManager.instance.SaveAllPlayerProfiles();
		World.Load(keepData: true);
		World.Frames(90);

		Assert.Equal(UISwitchManager.Scene.CongratulationsLevels, World.Current);
		// Showing the screen saves the value as 1, so the next start, checked at the end, opens on
		// theme select instead.
		Assert.Equal(1, Saved().displayCongratLevels[(int)ThemeSelect.ThemeId.Egypt]);
		Assert.Equal("You finished all 40 levels!", World.Text("UI Root/CongratulationsLevels/Levels"));
		Assert.True(Active("UI Root/CongratulationsLevels/ChallengePack/Egypt"));
		Assert.False(Active("UI Root/CongratulationsLevels/ChallengePack/Aztec"));
		Assert.Contains("[audio] play fireworkLaunch", log.ToString());
		World.Click("UI Root/CongratulationsLevels/Facebook");
		Assert.Contains("Facebook (stand-in): post \"", log.ToString());
		Assert.Equal("Posted!", TopText);
		World.Click("UI Root/CongratulationsLevels/Back");
		World.Frames(30);
		Assert.Equal(UISwitchManager.Scene.PackSelect, World.Current);
		World.Start(keepData: true);
		Assert.Equal(UISwitchManager.Scene.ThemeSelect, World.Current);
	}

	[Fact]
	public void LeavingTheGameSchedulesTheThreeRemindersAndKeepsTheirRecords()
	{
		// The records are cleared and saved, so the quit is the only thing that writes the three
		// reminders.
		World.Profile.notificationRecords.Clear();
		ProfileManager.instance.SaveAllPlayerProfiles();
		// Ticks taken before the quit give the lower bound for each fire time, and ticks read
		// after the quit give the upper bound.
		long now = DateTime.UtcNow.Ticks;

		Program.Run("quit");

		Dictionary<Notifications.NotificationType, NotificationRecord> records = Saved().notificationRecords;
		Assert.Equal(3, records.Count);
		int[] days = { 2, 7, 30 };
		for (int i = 0; i < 3; i++)
		{
			// Types 0, 1 and 2 are expected at 2, 7 and 30 days, with messages Notify_2days,
			// Notify_7days and Notify_30days.
			NotificationRecord record = records[(Notifications.NotificationType)i];
			Assert.InRange(record.fireTime, now + days[i] * TimeSpan.TicksPerDay, DateTime.UtcNow.Ticks + days[i] * TimeSpan.TicksPerDay);
			// The id is the low 31 bits of the fire time. For example, a fire time whose low bits
			// are 424242 gets id 424242.
			Assert.Equal((int)(record.fireTime & int.MaxValue), record.id);
			Assert.Equal("Notify_" + days[i] + "days", record.message);
		}
		Assert.Contains("ELAN (stand-in): notification \"Come back and play!\" / \"It has been a while", log.ToString());
	}

	// ---- the rules under them ----

	[Fact]
	public void TheStockIsSpentOnlyWithoutUnlimitedHintsAndNeverBelowZero()
	{
		OpenHintMenu();
		World.Click("UI Root/Hint/Back");
		World.Frames(2);
		// With no hints left, the Use button is hidden. Calling OnUse directly still stays on the
		// hint menu and leaves the stock at 0.
		World.Profile.availableHints = 0;
		World.Click("UI Root/PlayingLevel/HintButton");
		World.Frames(2);
		Assert.False(Active("UI Root/Hint/Options/Use"));
		GameObject.Find("UI Root/Hint").GetComponent<HintMenu>().OnUse();
		Assert.Equal(UISwitchManager.Scene.HintMenu, World.Current);
		Assert.Equal(0, World.Profile.availableHints);
		World.Click("UI Root/Hint/Back");
		World.Frames(2);

		// With unlimited hints, the menu shows "Unlimited" and hides Buy. Using a hint leaves the
		// stock at 0 and counts one in purchasedHintsUsed.
		World.Profile.unlimitedHints = true;
		World.Click("UI Root/PlayingLevel/HintButton");
		World.Frames(2);
		Assert.Equal("Unlimited", World.Text("UI Root/Hint/Options/Remaining"));
		Assert.False(Active("UI Root/Hint/Options/Buy"));
		World.Click("UI Root/Hint/Options/Use");
		World.Frames(2);
		Assert.Equal(UISwitchManager.Scene.HintSelect, World.Current);
		Assert.Equal(0, World.Profile.availableHints);
		Assert.Equal(1, LevelManager.instance.purchasedHintsUsed);
	}

	[Fact]
	public void ACompletedPurchaseIsCreditedHintsPackOrTheme()
	{
		// Reflection fetches Unibiller's private static onPurchaseComplete delegate (GetValue
		// takes null for a static field), so the test can complete purchases as the store would.
		Action<PurchasableItem> complete = (Action<PurchasableItem>)typeof(Unibiller).GetField("onPurchaseComplete", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		// The flag is set first so the test can show that a completed purchase clears it.
		BillingManager.instance.purchaseInProcess = true;

		complete(Unibiller.GetPurchasableItemById("hints_10"));
		complete(Unibiller.GetPurchasableItemById("egypt_pack_2"));
		complete(Unibiller.GetPurchasableItemById("aztec_theme"));

		Assert.False(BillingManager.instance.purchaseInProcess);
		PlayerProfile saved = Saved();
		// The stock of three plus the ten bought makes 13.
		Assert.Equal(13, saved.availableHints);
		Assert.Contains(2L, saved.egyptDB.unlockedPacks);
		// egypt_pack_2 unlocks pack 2 in Egypt only, and aztec_theme sets the theme as paid.
		Assert.DoesNotContain(2L, saved.aztecDB.unlockedPacks);
		Assert.True(saved.themeAztecUnlocked);
	}

	[Fact]
	public void ARestoreGivesBackOnlyWhatTheStoreRecords()
	{
		World.Click("UI Root/ThemeSelect/OptionsButton");
		World.Frames(10);
		World.Click("UI Root/OptionsMenu/Advanced");
		World.Frames(10);
		World.Click("UI Root/OptionsMenuAdvanced/Restore");
		// With nothing marked paid, restore grants nothing.
		Assert.False(World.Profile.unlimitedHints);
		Assert.DoesNotContain(2L, World.Profile.egyptDB.unlockedPacks);

		World.Paid["hints_unlimited"] = 1;
		World.Paid["egypt_pack_2"] = 1;
		World.Click("UI Root/OptionsMenuAdvanced/Restore");

		// Restore grants only the items marked paid. The Aztec theme is not among them, and the
		// Restore button stays enabled afterwards.
		Assert.True(World.Profile.unlimitedHints);
		Assert.False(World.Profile.themeAztecUnlocked);
		Assert.Contains(2L, World.Profile.egyptDB.unlockedPacks);
		Assert.DoesNotContain(2L, World.Profile.aztecDB.unlockedPacks);
		Assert.True(GameObject.Find("UI Root/OptionsMenuAdvanced/Restore").GetComponent<UIButton>().isEnabled);
	}

	[Fact]
	public void ResettingProgressKeepsThePurchasesAndAtLeastThreeHints()
	{
		World.Profile.availableHints = 1;
		World.Profile.egyptDB.unlockedPacks.Add(2);
		World.Profile.themeAztecUnlocked = true;
		World.Profile.egyptDB.stars[0] = 3;
		World.Paid["hints_unlimited"] = 1;
		AchievementManager.Unlock("viewed_credits");
		World.Click("UI Root/ThemeSelect/OptionsButton");
		World.Frames(10);
		World.Click("UI Root/OptionsMenu/Advanced");
		World.Frames(10);
		World.Click("UI Root/OptionsMenuAdvanced/Reset");
		World.Frames(10);
		World.Click("UI Root/OptionsMenuReset/Reset");
		// A hold of this length does not reset: the stars remain and the reset screen stays.
		Program.Run("hold 60 UI Root/OptionsMenuReset/Reset");
		Assert.Equal(3, World.Profile.egyptDB.stars[0]);
		Assert.Equal(UISwitchManager.Scene.OptionsMenuReset, World.Current);

		// The longer hold performs the reset.
		Program.Run("hold 100 UI Root/OptionsMenuReset/Reset");
		World.Frames(2);

		PlayerProfile saved = Saved();
		// The reset raises the stock from 1 to 3 and keeps the packs, the theme and unlimited
		// hints. It clears the stars and the credits achievement, then returns to theme select.
		Assert.Equal(3, saved.availableHints);
		Assert.Contains(2L, saved.egyptDB.unlockedPacks);
		Assert.True(saved.themeAztecUnlocked);
		Assert.True(saved.unlimitedHints);
		Assert.NotEqual(3, saved.egyptDB.stars[0]);
		Assert.False(AchievementDatabase.instance.id2data["viewed_credits"].completed);
		Assert.Equal(UISwitchManager.Scene.ThemeSelect, World.Current);
	}

	[Fact]
	public void AnUnlockWithoutSignInShowsTheTopNotificationOnceAndKeepsItForReporting()
	{
		// An unknown id is ignored. Unlocking aztec_pack_1_complete leaves it incomplete, and
		// neither call shows a notification.
		AchievementManager.Unlock("no_such_achievement");
		AchievementManager.Unlock("aztec_pack_1_complete");
		Assert.False(AchievementDatabase.instance.id2data["aztec_pack_1_complete"].completed);
		Assert.False(Top.activeSelf);

		AchievementManager.Unlock("viewed_credits");

		AchievementDatabase.AchievementData data = AchievementDatabase.instance.id2data["viewed_credits"];
		Assert.True(data.completed);
		// The achievement is completed locally and its not-reported flag stays set.
		Assert.True(data.notReportedToGoogle);
		Assert.True(Top.activeSelf);
		Assert.Equal("Achievement unlocked!\nThank You", TopText);
		Assert.Contains("[audio] play achievementUnlocked", log.ToString());
		// The notification hides after 120 frames, and a repeat unlock of an achievement already
		// completed does not show it again.
		World.Frames(120);
		Assert.False(Top.activeSelf);
		AchievementManager.Unlock("viewed_credits");
		Assert.False(Top.activeSelf);
	}

	[Fact]
	public void RemindersMoveForwardCancellingTheEarlierOnesAndNoneIsSetWhenNotificationsAreOff()
	{
		// The start scheduled three reminders, and their ids are gathered here.
		List<int> ids = new List<int>();
		foreach (NotificationRecord record in World.Profile.notificationRecords.Values)
			ids.Add(record.id);
		Assert.Equal(3, ids.Count);

		// Resuming the engine cancels each earlier reminder. The check appends "\n" so that an id
		// cannot match as the prefix of a longer one, and it strips "\r" so Windows line endings
		// still match.
		EngineLoop.Pause(false);

		foreach (int id in ids)
			Assert.Contains("ELAN (stand-in): cancel notification " + id + "\n", log.ToString().Replace("\r", ""));
		// With notifications disabled, scheduling adds no records.
		Globals.instance.disableNotifications = true;
		World.Profile.notificationRecords.Clear();
		Notifications.instance.ScheduleReminders();
		Assert.Empty(World.Profile.notificationRecords);
	}
}
