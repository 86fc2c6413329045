using System;
using System.IO;
using UnityEngine;
using A;

// Owns the player profile; sits on the GameManager object. Awake loads the profile through RH from
// playerProfile.LITDSavedGame under Application.persistentDataPath. With no file, or one that RH
// refuses (its hash does not match its text), the profile starts new. Saving writes the whole
// file again through VH.
public class ProfileManager : MonoBehaviour
{
	// A level to load at once instead of the menus (debug; LevelDatabase.Load).
	public static string bootstrapLevelName;

	private const string profileFileName = "playerProfile.LITDSavedGame";

	private static ProfileManager _instance = null;
	public static ProfileManager instance
	{
		get
		{
			if (_instance == null)
				_instance = A.GameManager.Get<ProfileManager>();
			return _instance;
		}
	}

	public PlayerProfile playerProfile;

	// True when this launch found no saved profile.
	public bool isFirstSession;

	public static bool ActiveProfileIsFirstGameLaunch()
	{
		return instance.isFirstSession;
	}

	void Awake()
	{
		string path = FilePath(profileFileName);
		if (File.Exists(path))
		{
			try
			{
				RH reader = new RH(path);
				PlayerProfile profile = new PlayerProfile();
				if (reader.G("playerProfile", ref profile))
					playerProfile = profile;
				reader.F();
			}
			catch (Exception e)
			{
				Debug.LogWarning("ProfileManager: " + path + " was refused (" + e.GetType().Name + "); starting a new profile");
			}
		}

		isFirstSession = (playerProfile == null);
		if (isFirstSession)
			Clear();
	}

	public void SaveAllPlayerProfiles()
	{
		VH writer = new VH(FilePath(profileFileName));
		writer.G("playerProfile", ref playerProfile);
		writer.F();
	}

	// The sign-in attempt after the load has ended (AchievementManager); its outcome
	// (cancelledAuthentication) is kept in the saved profile.
	public void MarkPlayerProfileAsLoaded()
	{
		SaveAllPlayerProfiles();
	}

	public void Clear()
	{
		playerProfile = new PlayerProfile();
	}

	public void DeleteFile()
	{
		DeleteFile(profileFileName);
	}

	public void DeleteFile(string fileName)
	{
		File.Delete(FilePath(fileName));
	}

	private static string FilePath(string fileName)
	{
		return Path.Combine(Application.persistentDataPath, fileName);
	}
}
