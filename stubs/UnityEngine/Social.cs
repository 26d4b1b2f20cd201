// Stand-in for Unity's Social API: no account exists here, reported achievements are kept and shown in Engine.Log.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		public static string str_platform = "Local";
		public static Dictionary<string, double> achievements = new Dictionary<string, double>();
		public static ILocalUser localUser = new LocalUser();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			achievements[achievementID] = progress;
			Engine.Log.Add("ReportProgress " + achievementID + " " + progress);
			callback(true);
		}

		public static void ShowAchievementsUI()
		{
			List<string> list = new List<string>();
			foreach (KeyValuePair<string, double> kv in achievements)
				list.Add(kv.Key + "=" + kv.Value);
			Engine.Log.Add("ShowAchievementsUI " + str_platform + ": " + (list.Count == 0 ? "none" : string.Join(", ", list)));
		}

		private class LocalUser : ILocalUser
		{
			public void Authenticate(Action<bool> callback)
			{
				Engine.Log.Add("Authenticate " + str_platform + ": no account");
				callback(false);
			}
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	/// <summary>
	/// Unity's ILocalUser extends IUserProfile and also has friends, authenticated, underage and
	/// LoadFriends; this stub declares only Authenticate.
	/// </summary>
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}
}
