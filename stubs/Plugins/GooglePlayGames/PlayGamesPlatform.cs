// Stand-in for the Google Play Games plug-in's PlayGamesPlatform; not the library. Sign-in is not rebuilt:
// Activate installs the platform as Social.Active; nobody is ever signed in (Authenticate answers false),
// no achievement is loaded, and reporting progress answers false.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		private class LocalUser : ILocalUser
		{
			public void Authenticate(Action<bool> callback)
			{
				Debug.Log("Google Play Games (stand-in): sign-in is not available");
				if (callback != null)
					callback(false);
			}
		}

		private static PlayGamesPlatform instance;
		private LocalUser user = new LocalUser();
		private Dictionary<string, string> idMap = new Dictionary<string, string>();

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (instance == null)
					instance = new PlayGamesPlatform();
				return instance;
			}
		}

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser
		{
			get { return user; }
		}

		public void AddIdMapping(string fromId, string toId)
		{
			idMap[fromId] = toId;
		}

		public bool IsAuthenticated()
		{
			return false;
		}

		public void SignOut()
		{
			Debug.Log("Google Play Games (stand-in): sign out");
		}

		public void LoadAchievements(Action<IAchievement[]> callback)
		{
			if (callback != null)
				callback(new IAchievement[0]);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			string mapped;
			if (idMap.TryGetValue(achievementID, out mapped))
				achievementID = mapped;
			Debug.Log("Google Play Games (stand-in): progress " + progress + " on " + achievementID + " not reported, not signed in");
			if (callback != null)
				callback(false);
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("Google Play Games (stand-in): achievements UI is not available");
		}
	}
}
