// Stand-in for the Play Games sign-in and leaderboard service (not the service).
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		public static PlayGamesPlatform Activate ()
		{
			PlayGamesPlatform platform = new PlayGamesPlatform ();
			Social.Active = platform;
			return platform;
		}

		public void ShowLeaderboardUI (string leaderboardId)
		{
			Console.WriteLine ("Play Games: leaderboard " + leaderboardId + " shown");
		}
	}
}
