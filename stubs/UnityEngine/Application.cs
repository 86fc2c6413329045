// Stand-in for Unity's Application: levels by registered scene builders (see EngineLoop), data path, quit.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		internal static int m_loadedLevel;
		internal static string m_loadedLevelName = "";
		internal static bool quitRequested;

		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static int loadedLevel { get { return m_loadedLevel; } }
		public static string loadedLevelName { get { return m_loadedLevelName; } }
		public static int levelCount { get { return Engine.scenes.Count; } }
		public static bool isLoadingLevel { get { return Engine.pendingLoads.Count > 0; } }
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static string version { get { return "1.0"; } }
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static string temporaryCachePath { get { return persistentDataPath; } }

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
		public static void LoadLevel(int index) { Engine.RequestLoad(null, index, false); }
		public static void LoadLevelAdditive(string name) { Engine.RequestLoad(name, -1, true); }
		public static void LoadLevelAdditive(int index) { Engine.RequestLoad(null, index, true); }

		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

		// The player would end here; the stand-in sends OnApplicationQuit at the end of the frame and
		// reports EngineLoop.QuitRequested to the host.
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			quitRequested = true;
			if (!Engine.inFrame)
				EngineLoop.Quit();
		}
	}
}
