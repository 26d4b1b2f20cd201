// Stand-in for the Google Play Games plug-in's multiplayer types: named by the plug-in's delegates, never made.
namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation { }
	public class TurnBasedMatch { }
}
