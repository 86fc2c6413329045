// Stand-in for the Google Play OBB downloader (GooglePlayDownloader); not the library. It answers from the data
// folder: the expansion folder is "obb" under Application.persistentDataPath, the main expansion file's path
// is given only while the file is there, and the fetch writes it (nothing is downloaded).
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
		return File.Exists(main) ? main : null;
	}

	public static void FetchOBB()
	{
		Debug.Log("GooglePlayDownloader (stand-in): the main expansion file is fetched");
		File.WriteAllBytes(Path.Combine(GetExpansionFilePath(), "main.obb"), new byte[0]);
	}
}
