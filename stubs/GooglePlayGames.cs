// Stand-in for the Google Play Games plug-in (sign-in and leaderboard, not rebuilt): Activate makes
// it Social.Active; it signs a local player in, keeps reported scores per leaderboard in memory,
// and ShowLeaderboardUI prints the board.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public sealed class PlayGamesPlatform : ISocialPlatform
	{
		sealed class LocalPlayer : ILocalUser
		{
			public bool authenticated { get; private set; }
			public void Authenticate(Action<bool> callback) { authenticated = true; callback(true); }
		}

		public static PlayGamesPlatform Instance { get; private set; }
		/// <summary>Host-side: the best score reported to each leaderboard.</summary>
		public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
		public ILocalUser localUser { get; } = new LocalPlayer();

		public static PlayGamesPlatform Activate()
		{
			Instance = new PlayGamesPlatform();
			Social.Active = Instance;
			return Instance;
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!localUser.authenticated) { callback(false); return; }
			Scores[board] = Math.Max(score, Scores.TryGetValue(board, out long old) ? old : long.MinValue);
			callback(true);
		}

		public void ShowLeaderboardUI()
		{
			foreach (var entry in Scores) Console.WriteLine("Leaderboard " + entry.Key + ": " + entry.Value);
		}
	}
}
