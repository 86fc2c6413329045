using System;
using System.IO;
using UnityEngine;
using A;

// Owns the player profile; sits on the GameManager object. Awake loads the profile through SaveReader from
// playerProfile.LITDSavedGame under Application.persistentDataPath. With no file, or one that SaveReader
// refuses (its hash does not match its text), the profile starts new. Saving writes the whole
// file again through SaveWriter.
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
				SaveReader reader = new SaveReader(path);
				PlayerProfile profile = new PlayerProfile();
				if (reader.Serialize("playerProfile", ref profile))
					playerProfile = profile;
				reader.Close();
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
		SaveWriter writer = new SaveWriter(FilePath(profileFileName));
		writer.Serialize("playerProfile", ref playerProfile);
		writer.Close();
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
