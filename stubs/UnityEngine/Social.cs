// Stand-in for the engine's social API (UnityEngine.Social, UnityEngine.SocialPlatforms): calls go
// to Social.Active; without a platform, sign-in and score reports fail.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowLeaderboardUI();
	}
}

namespace UnityEngine
{
	public static class Social
	{
		sealed class NoUser : ILocalUser
		{
			public void Authenticate(Action<bool> callback) => callback(false);
			public bool authenticated => false;
		}

		sealed class NoPlatform : ISocialPlatform
		{
			public ILocalUser localUser { get; } = new NoUser();
			public void ReportScore(long score, string board, Action<bool> callback) => callback(false);
			public void ShowLeaderboardUI() { }
		}

		static ISocialPlatform active;
		public static ISocialPlatform Active { get => active ??= new NoPlatform(); set => active = value; }
		public static ILocalUser localUser => Active.localUser;
		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
		public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
	}
}
