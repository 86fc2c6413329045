// Stand-in for Unity's Application: levels by registered scene builders (see EngineLoop), data path, quit.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		internal static int m_loadedLevel;
		internal static string m_loadedLevelName = "";
		internal static bool quitRequested;

		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static int loadedLevel { get { return m_loadedLevel; } }
		public static string loadedLevelName { get { return m_loadedLevelName; } }

		// GAME_DATA, else <base>/data; created if missing.
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("GAME_DATA");
				if (string.IsNullOrEmpty(p))
					p = Path.Combine(AppContext.BaseDirectory, "data");
				Directory.CreateDirectory(p);
				return p;
			}
		}

		public static void LoadLevel(string name) { Engine.RequestLoad(name, -1, false); }
		public static void LoadLevelAdditive(string name) { Engine.RequestLoad(name, -1, true); }

		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

		// The player ends at the end of the frame: the stand-in sends OnApplicationQuit then.
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			quitRequested = true;
		}
	}
}
