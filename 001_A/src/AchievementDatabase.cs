/*
 * Holds the achievement list as an asset loaded from Resources, indexes it by composed id, and
 * merges completion state from the games service. AchievementManager sets notReportedToGoogle when
 * a report fails. UpdateAchievementStatus then reports those achievements again once the player is
 * signed in.
 */
using UnityEngine;
using System;

using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

public class AchievementDatabase : ScriptableObject
{
	public AchievementDatabase ()
	{
	}

	public AchievementData[] achievements;
	/// <summary>
	/// Built lazily by id2data and never rebuilt, so later edits to achievements are not reflected
	/// in it.
	/// </summary>
	private Dictionary<string, AchievementData> _id2data;
	
	private static AchievementDatabase _instance = null;
	public static AchievementDatabase instance
	{
		get
		{
			if (_instance == null)
			{
				// If no asset named AchievementDatabase is found, this stays null and the load is
				// tried again on the next access.
				_instance = (AchievementDatabase)Resources.Load("AchievementDatabase", typeof(AchievementDatabase));
			}
			return _instance;			
		}
	}

	public Dictionary<string, AchievementData> id2data
	{
		get
		{
			if (_id2data == null)
			{
				_id2data = new Dictionary<string, AchievementData>();
				foreach (AchievementData a in achievements)
				{
					// Lite-theme entries are left out of the index. A later entry with the same
					// composed id overwrites an earlier one.
					if (a.theme == ThemeSelect.ThemeId.Lite)
						continue;
					_id2data[a.id] = a;
				}
			}
			return _id2data;
		}
	}
	
	public void UpdateAchievementStatus(IAchievement[] serverAchievements)
	{
		Dictionary< string, IAchievement > dict = new Dictionary<string, IAchievement>();
		foreach (IAchievement serverA in serverAchievements)
		{
			dict[serverA.id] = serverA;
			// This only ever sets completed to true. Every completed server id must be in id2data,
			// otherwise the indexer throws.
			if (serverA.completed)
				id2data[serverA.id].completed = true;
		}
		
		if (AchievementManager.IsAuthenticated())
		{
			foreach (AchievementData ad in achievements)
			{
				if (ad.completed && ad.notReportedToGoogle)
				{
					// The flag is cleared before the report and set again if the report fails.
					ad.notReportedToGoogle = false;
					Social.ReportProgress(ad.id, 100.0f, delegate(bool success) { if (!success) ad.notReportedToGoogle = true; });
				}
			}
		}
	}
	
	public void Reset()
	{
		foreach (AchievementData a in achievements)
		{
			a.completed = false;
		}
	}
	
	public static float GetParameter1(string achievementId)
	{
		// Throws KeyNotFoundException for unknown ids and for Lite-theme ids.
		return AchievementDatabase.instance.id2data[achievementId].parameter1;
	}
	
	public static string GetParameter2(string achievementId)
	{
		return AchievementDatabase.instance.id2data[achievementId].parameter2;
	}
	
	[System.Serializable]
	public class AchievementData
	{
		public AchievementData ()
		{
		}
		
		public string _id;
		public ThemeSelect.ThemeId theme;
		public string google_id;
		public bool completed = false;
		public bool ignore = false;
		public bool notReportedToGoogle = false;

		public int packNo;
		public int levelNo;
		
		public float parameter1;
		public string parameter2;
		
		public string id
		{
			get
			{
				// Example: _id "win" with pack 2 and level 5 gives "win_2_5". If either number is
				// below 1, the bare _id is used.
				if (packNo >= 1)
				{
					if (levelNo >= 1)
					{
						return _id + "_" + packNo.ToString() + "_" + levelNo.ToString();
					}
				}
				return _id;
			}
		}
	}
}
