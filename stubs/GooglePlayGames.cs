// Stand-in for the games-services plug-in (GooglePlayGames, GooglePlayGames.BasicApi) and the engine's Social
// API that it plugs into: no network. Signing in succeeds unless RefuseSignIn is set; the leaderboards keep
// the best score reported by a signed-in user, and ShowLeaderboardUI writes it.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active { get; set; }
		public static ILocalUser localUser => Active.localUser;
		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
	}
}

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
		}
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static bool RefuseSignIn;
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
		readonly Dictionary<string, long> best = new Dictionary<string, long>();
		bool signedIn;
		public ILocalUser localUser => this;
		public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration)
		{
		}
		public static void Activate() => Social.Active = Instance;
		public void Authenticate(Action<bool> callback) => callback(signedIn = !RefuseSignIn);
		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (signedIn)
				best[board] = Math.Max(score, best.GetValueOrDefault(board, long.MinValue));
			callback(signedIn);
		}
		public void ShowLeaderboardUI(string board) => Console.WriteLine("Leaderboard " + board + ": " + best.GetValueOrDefault(board));
	}
}
