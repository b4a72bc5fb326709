// Replacement for the Google Play OBB downloader plug-in: it fronts a phone's download service; here the expansion
// folder is the one the host gives, and no store fetches anything (the file is there when someone puts it there).
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
	public static string expansionFolder;
	public static int versionCode = 115;

	public static bool RunningOnAndroid()
	{
		return Application.platform == RuntimePlatform.Android;
	}

	public static string GetExpansionFilePath()
	{
		return Directory.Exists(expansionFolder ?? string.Empty) ? expansionFolder : null;
	}

	public static string GetMainOBBPath(string expansionFilePath)
	{
		return Find(expansionFilePath, "main");
	}

	public static string GetPatchOBBPath(string expansionFilePath)
	{
		return Find(expansionFilePath, "patch");
	}

	public static void FetchOBB()
	{
		Debug.Log("FetchOBB: asked for main." + versionCode + " (no store here)");
	}

	static string Find(string folder, string kind)
	{
		if (folder == null || !Directory.Exists(folder)) return null;
		string[] files = Directory.GetFiles(folder, kind + "." + versionCode + ".*.obb");
		return files.Length > 0 ? files[0] : null;
	}
}
