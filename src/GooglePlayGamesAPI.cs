/*
 * Wraps the Google Play Games Social API in static calls. The results of sign-in and score reports
 * are stored in public flags, which ControlCanvas.PrintDebugInfo displays. The callbacks are
 * asynchronous, so each flag keeps its old value until the reply arrives. ShowLeaderboard chains
 * three steps: sign in, report the saved "Record", then open the leaderboard.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

static class GooglePlayGamesAPI
{
	public static bool isAuthenticate = false;
	public static bool isReportScore = false;
	private const string LeaderboardID = "YOUR_LEADERBOARD_ID";

	public static void Init()
	{
		PlayGamesPlatform.Activate();
		Social.localUser.Authenticate((bool success) =>
		{
			isAuthenticate = success;
		});
	}
	public static void SendRecord(int score)
	{
		Social.ReportScore(score, LeaderboardID, (bool success) =>
		{
			isReportScore = success;
		});
	}
	public static void ShowLeaderboard()
	{
		PlayGamesClientConfiguration config =
			new PlayGamesClientConfiguration.Builder()
			.Build();
		PlayGamesPlatform.InitializeInstance(config);
		// Activate the Play Games platform. This will make it the default
		// implementation of Social.Active
		PlayGamesPlatform.Activate();
		Social.localUser.Authenticate((bool success) =>
		{
			isAuthenticate = success;
			if (success)
			{
				// Nested inside the sign-in callback so the report is sent only after a successful
				// sign-in, and the UI opens only if the report also succeeds.
				Social.ReportScore(PlayerPrefs.GetInt("Record", 0), LeaderboardID, (bool success1) =>
				{
					isReportScore = success1;
					if (success1)
					{
						PlayGamesPlatform.Instance.ShowLeaderboardUI(LeaderboardID);
					}
				});
			}
		});
	}
}
