using System;
using System.Collections.Generic;
using UnityEngine;
using A;

// The player's progress, kept by ProfileManager and saved through Serializer: stars per level per theme
// (ScoreDB: -2 locked, -1 open, 0 to 3 stars), purchased packs, hints, purchases, achievement
// counters, tutorial panels seen and the local notification records. Methods without a theme or
// pack argument work on the selected theme and pack (ThemeSelect, PackSelect, LevelSelect).
public class PlayerProfile : ISaveRecord
{
	public ScoreDB egyptDB;
	public ScoreDB aztecDB;

	public int availableHints = 3;
	public bool unlimitedHints;
	public bool hintIncentive;
	public bool themeAztecUnlocked;
	public bool cancelledAuthentication;
	public bool shareLevelsUnlocked;

	public int fourMasters;
	public int mummiesWoken;
	public int movesTaken;
	public int lastDayPlayed;
	public int consecutiveDaysPlayed;

	// Per theme: -1 not due, 0 due to be shown, 1 or more shown.
	public int[] displayCongratLevels = NewFlags();
	public int[] displayCongratUnlock = NewFlags();
	public int[] displayCongratChampion = NewFlags();

	public List<string> tutorialPanelsSeen = new List<string>();
	public Dictionary<Notifications.NotificationType, NotificationRecord> notificationRecords = new Dictionary<Notifications.NotificationType, NotificationRecord>();

	public PlayerProfile()
	{
		egyptDB = ScoreDB.Create(BuildParameters.instance.totalLevels(ThemeSelect.ThemeId.Egypt));
		aztecDB = ScoreDB.Create(BuildParameters.instance.totalLevels(ThemeSelect.ThemeId.Aztec));
	}

	public void Serialize(Serializer serializer)
	{
		serializer.Serialize("egyptDB", ref egyptDB);
		serializer.Serialize("aztecDB", ref aztecDB);
		serializer.Serialize("availableHints", ref availableHints);
		serializer.Serialize("unlimitedHints", ref unlimitedHints);
		serializer.Serialize("hintIncentive", ref hintIncentive);
		serializer.Serialize("themeAztecUnlocked", ref themeAztecUnlocked);
		serializer.Serialize("cancelledAuthentication", ref cancelledAuthentication);
		serializer.Serialize("shareLevelsUnlocked", ref shareLevelsUnlocked);
		serializer.Serialize("fourMasters", ref fourMasters);
		serializer.Serialize("mummiesWoken", ref mummiesWoken);
		serializer.Serialize("movesTaken", ref movesTaken);
		serializer.Serialize("lastDayPlayed", ref lastDayPlayed);
		serializer.Serialize("consecutiveDaysPlayed", ref consecutiveDaysPlayed);
		SerializeFlags(serializer, "displayCongratLevels", displayCongratLevels);
		SerializeFlags(serializer, "displayCongratUnlock", displayCongratUnlock);
		SerializeFlags(serializer, "displayCongratChampion", displayCongratChampion);
		serializer.SerializeStrings("tutorialPanelsSeen", ref tutorialPanelsSeen);

		// The records travel as a list; each carries its own type, the dictionary key.
		List<NotificationRecord> records = new List<NotificationRecord>(notificationRecords.Values);
		serializer.SerializeList("notificationRecords", ref records);
		if (serializer.IsReading())
		{
			notificationRecords.Clear();
			foreach (NotificationRecord record in records)
				notificationRecords[record.type] = record;
		}
	}

	private static void SerializeFlags(Serializer serializer, string name, int[] values)
	{
		if (!serializer.BeginElement(name))
			return;
		for (int i = 0; i < values.Length; ++i)
			serializer.Serialize("entry", ref values[i]);
		serializer.EndElement();
	}

	private static int[] NewFlags()
	{
		int[] flags = IntArray.Create((int)ThemeSelect.ThemeId.nThemes);
		for (int i = 0; i < flags.Length; ++i)
			flags[i] = -1;
		return flags;
	}

	// The Lite theme plays the Egypt levels.
	private ScoreDB DB(ThemeSelect.ThemeId theme)
	{
		return (theme == ThemeSelect.ThemeId.Aztec) ? aztecDB : egyptDB;
	}

	private ScoreDB DB()
	{
		return DB(ThemeSelect.GetTheme());
	}

	private static int Pack()
	{
		return PackSelect.GetSelectedPackNumber();
	}

	private static int Total(ScoreDB db)
	{
		int total = 0;
		foreach (int stars in db.stars)
			total += Mathf.Max(0, stars);
		return total;
	}

	// Stars earned in the selected theme.
	public int GetEarnedStarsTotal()
	{
		return Total(DB());
	}

	// Stars earned in a pack of the selected theme, with or without its challenge levels.
	public int GetPackStars(int pack, bool withChallengeLevels)
	{
		BuildParameters parameters = BuildParameters.instance;
		int levels = withChallengeLevels ? parameters.levelsPerPack : parameters.normalLevelsPerPack;
		int total = 0;
		for (int level = 1; level <= levels; ++level)
			total += Mathf.Max(0, DB().GetStars(pack, level));
		return total;
	}

	// Stars of a level in the selected pack: -2 locked, otherwise 0 to 3.
	public int NumStarsLevel(int level)
	{
		return DB().GetStars(Pack(), level);
	}

	public int Get(int pack, int level)
	{
		return DB().GetStars(pack, level);
	}

	// The stored value of a level in the selected pack (-2 locked, -1 open, 0 to 3 stars).
	public int GetLevelBestRoute(int level)
	{
		return DB().stars[ScoreDB.Index(Pack(), level)];
	}

	public bool IsLevelCorrupt(int level)
	{
		int stars = GetLevelBestRoute(level);
		return stars < -2 || stars > 3;
	}

	public void SetLevelStars(int stars)
	{
		DB().SetStars(Pack(), LevelSelect.levelSelected, stars);
	}

	public bool LevelCompleted(int level)
	{
		return DB().IsLevelCompleted(Pack(), level);
	}

	// Opens the level after the selected one in its pack.
	public void UpdateLastCompletedLevel()
	{
		int level = LevelSelect.levelSelected + 1;
		if (level <= BuildParameters.instance.normalLevelsPerPack)
			DB().UnlockLevel(Pack(), level);
	}

	public void UnlockChallengeLevel(ThemeSelect.ThemeId theme, int pack, int level)
	{
		DB(theme).UnlockLevel(pack, level);
	}

	// A purchased pack.
	public void UnlockPack(int pack, ThemeSelect.ThemeId theme)
	{
		if (!DB(theme).IsPackUnlocked(pack))
			DB(theme).UnlockPack(pack);
	}

	// A pack of the selected theme is open when bought or when the theme's stars reach its cost.
	public bool IsPackUnlocked(int pack)
	{
		return DB().IsPackUnlocked(pack) || GetEarnedStarsTotal() >= GetPackCost(pack);
	}

	// Stars needed to open a pack.
	public static int GetPackCost(int pack)
	{
		return (pack - 1) * BuildParameters.instance.starsToUnlockPack;
	}

	// The star count the pack screen last showed for the selected theme (see UpdateSeenStarCount).
	public int GetSeenStarCount()
	{
		return DB().GetSeenStarCount();
	}

	public void UpdateSeenStarCount(ThemeSelect.ThemeId theme)
	{
		DB(theme).SetSeenStarCount(Total(DB(theme)));
	}

	// Every normal level of a pack of the selected theme completed.
	public bool IsPackCompleted(int pack)
	{
		for (int level = 1; level <= BuildParameters.instance.normalLevelsPerPack; ++level)
		{
			if (!DB().IsLevelCompleted(pack, level))
				return false;
		}
		return true;
	}

	// Stars that open the last challenge level (LevelManager: one every 18 stars, the first at 15).
	public static int GetNumStarsToUnlockChallengeMode()
	{
		BuildParameters parameters = BuildParameters.instance;
		return parameters.challengeLevelsPerPack * parameters.totalPacks() * 18 - 3;
	}

	public bool HasAlreadySeenPanel(TutorialPanelManager.TutorialPanelID panel)
	{
		return tutorialPanelsSeen.Contains(panel.ToString());
	}

	public void UpdateProfileSeenPanel(TutorialPanelManager.TutorialPanelID panel)
	{
		if (!HasAlreadySeenPanel(panel))
			tutorialPanelsSeen.Add(panel.ToString());
	}

	// Every tutorial panel seen.
	public bool IsProfileFilled()
	{
		foreach (TutorialPanelManager.TutorialPanelID panel in Enum.GetValues(typeof(TutorialPanelManager.TutorialPanelID)))
		{
			if (!HasAlreadySeenPanel(panel))
				return false;
		}
		return true;
	}
}
