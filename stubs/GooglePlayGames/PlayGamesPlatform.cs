// Stand-in for the Google Play Games plug-in's platform: Activate makes UnityEngine.Social answer as the (account-less) Play Games platform.
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Activate()
		{
			Social.str_platform = "PlayGames";
			Engine.Log.Add("PlayGamesPlatform.Activate");
			return new PlayGamesPlatform();
		}
	}
}
