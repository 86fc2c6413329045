// Stand-in for the Google Play OBB downloader (GooglePlayDownloader); not the library. Nothing is
// downloaded: the expansion folder is "obb" under Application.persistentDataPath, and the main expansion
// file is always present there (created empty if missing).
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
	public static string GetExpansionFilePath()
	{
		string path = Path.Combine(Application.persistentDataPath, "obb");
		Directory.CreateDirectory(path);
		return path;
	}

	public static string GetMainOBBPath(string expansionFilePath)
	{
		if (expansionFilePath == null)
			return null;
		string main = Path.Combine(expansionFilePath, "main.obb");
		if (!File.Exists(main))
		{
			Directory.CreateDirectory(expansionFilePath);
			File.WriteAllBytes(main, new byte[0]);
		}
		return main;
	}

	public static void FetchOBB()
	{
		Debug.Log("GooglePlayDownloader (stand-in): the main expansion file is already present");
	}
}
