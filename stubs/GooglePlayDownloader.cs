// Stand-in for the Google Play expansion-file downloader plug-in: "running on Android", the expansion folder is expansion_path (host --obb; default obb/ beside this assembly).
using System;
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
	public static string expansion_path = Path.Combine(AppContext.BaseDirectory, "obb");

	public static bool RunningOnAndroid()
	{
		return true;
	}

	public static string GetExpansionFilePath()
	{
		return Directory.Exists(expansion_path) ? expansion_path : null;
	}

	public static string GetMainOBBPath(string expPath)
	{
		string[] arr_files = Directory.GetFiles(expPath, "main.*.obb");
		Array.Sort(arr_files, StringComparer.Ordinal);
		return arr_files.Length > 0 ? arr_files[0] : null;
	}

	public static void FetchOBB()
	{
		Engine.Log.Add("FetchOBB");
	}
}
