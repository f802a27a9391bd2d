/*
 * Runs the example's scene headless and checks what the game scripts do, asserting only on
 * positions, label texts, which screens are active, PlayerPrefs and the lines the stubs write to
 * the console. Each test gets a fresh instance, so the constructor resets the saved values and the
 * ad flag, rebuilds the scene and runs one frame so every script has had Start and one Update.
 * Helpers then look objects up through Engine.Active or GameObject.Find, both of which skip
 * inactive objects.
 */
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Drives the example's scene as the example does; the scene is static, so the tests of this one class run one at a time.
public class GameTests
{
	readonly StringWriter output = new StringWriter();
	readonly ControlCanvas control;

	public GameTests()
	{
		// Captures the lines that the ad and leaderboard stubs print, so tests can assert on them;
		// each test starts with an empty writer.
		Console.SetOut(output);
		// PlayerPrefs is static and outlives each test, so the record, coins and gift time are set
		// again here before the scene reads them.
		PlayerPrefs.SetInt("Record", 30);
		PlayerPrefs.SetInt("Bitcoin", 0);
		PlayerPrefs.SetInt("TimeGift", 0);
		RewardBasedVideoAd.ClosedEarly = false;
		Scene.Load();
		Frames(1);
		control = GameObject.Find("Hero").GetComponent<ControlCanvas>();
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame();
	}

	static T Find<T>(string path) => Engine.Active.First(o => Scene.Path(o.transform) == path).GetComponent<T>();

	/// <summary>
	/// Lists the active screens in this fixed order, so "EndScreen GiftScreen" means both are
	/// shown.
	/// </summary>
	static string Shown() => string.Join(" ", new[] { "MainScreen", "GameScreen", "EndScreen", "Shop", "GiftScreen" }.Where(name => GameObject.Find(name)));

	static T Script<T>() where T : UnityEngine.Object => (T)UnityEngine.Object.FindObjectOfType(typeof(T));

	/// <summary>
	/// Seconds since the start of 2000 in local time, the measure the tests use for TimeGift.
	/// </summary>
	static int Now() => (int)DateTime.Now.Subtract(new DateTime(2000, 1, 1)).TotalSeconds;

	[Fact]
	public void RocksAreLaidOutAheadAndNextMovesOneBeyondTheLast()
	{
		GameObject[] rocks = Engine.Active.Where(o => o.tag == "Rock").ToArray();
		// Fourteen rocks are expected at z = 40, 80, …, 560, so Next on the first one must move it
		// to 560 + 40 = 600.
		Assert.Equal(Enumerable.Range(1, 14).Select(i => i * 40f), rocks.Select(r => r.transform.position.z));
		Assert.All(rocks, r => Assert.True(r.transform.parent == GameObject.Find("Map").transform && Mathf.Abs(r.transform.position.x) <= 12));
		Script<Generation>().Next(rocks[0]);
		Assert.Equal(600, rocks[0].transform.position.z);
	}

	[Fact]
	public void CoinFollowsItsRockAndARemovedOneIsGoneAfterTwoSeconds()
	{
		Transform rock = GameObject.Find("Rock(Clone)").transform;
		// A coin may not exist yet, so rocks are recycled until one has been placed.
		while (!Script<Bitcoin>())
			Script<Generation>().Next(rock.gameObject);
		Bitcoin coin = Script<Bitcoin>();
		rock = coin.FollowObj;
		Script<Generation>().Next(rock.gameObject);
		Frames(1);
		Assert.Equal(rock.position + Vector3.up * 3, coin.transform.position);
		coin.Remove();
		Frames(115);
		Assert.True(coin && coin.transform.position.y == -7);
		Frames(10);
		Assert.False(coin);
	}

	[Fact]
	public void CameraFollowsTheHeroGoesDownForTheShopAndEscapeClosesItThenQuits()
	{
		Transform camera = GameObject.Find("Main Camera").transform;
		GameObject.Find("Hero").transform.position = new Vector3(0, 0, 50);
		control.ShowShop(true);
		Frames(1);
		// The camera starts at (0, 10, -10); with the hero at z 50 the expected first step is z 50
		// - 10 = 40 and y 10 - 0.5 = 9.5.
		Assert.Equal(new Vector3(0, 9.5f, 40), camera.position);
		Frames(20);
		// Falling at 0.5 a frame from 9.5, y reaches PositionDown 2 after 15 frames, so 20 frames
		// is enough.
		Assert.Equal(2, camera.position.y);
		Engine.Press(KeyCode.Escape);
		Frames(20);
		Assert.Equal("MainScreen", Shown());
		Assert.Equal(10, camera.position.y);
		bool quit = false;
		Application.quitting += () => quit = true;
		Engine.Press(KeyCode.Escape);
		Frames(1);
		Assert.True(quit);
	}

	[Fact]
	public void ScreensSwitchAndTheEndScreenShowsScoreRecordAndTheGiftTimer()
	{
		Assert.Equal("Record: 30", Find<Text>("Canvas/MainScreen/Record").text);
		control.ShowGameScreen();
		Assert.Equal("GameScreen", Shown());
		control.SetScore(12);
		control.SetBitcoin(7);
		// Leaves 3725 seconds of the 24 hours, shown as 01:02:05, or 01:02:04 if a second passes
		// before the check.
		PlayerPrefs.SetInt("TimeGift", Now() - 24 * 3600 + 3725);
		control.ShowEndScreen();
		Assert.Equal("EndScreen GiftScreen", Shown());
		Assert.Equal("12", Find<Text>("Canvas/EndScreen/Score").text);
		Assert.Equal("Record: 30", Find<Text>("Canvas/EndScreen/Record").text);
		Assert.Equal("7", Find<Text>("Canvas/Bitcoin").text);
		Assert.Matches("^01:02:0[45]$", Find<Text>("Canvas/GiftScreen/Timer").text);
		Assert.False(GameObject.Find("GiftButton"));
		control.ShowMainScreen();
		Assert.Equal("MainScreen GiftScreen", Shown());
	}

	[Fact]
	public void RewardedAdWatchedGivesTheGiftAndStopsInterstitials()
	{
		control.ShowEndScreen();
		Assert.False(GameObject.Find("Timer"));
		RectTransform button = Find<RectTransform>("Canvas/GiftScreen/GiftButton");
		List<float> widths = new List<float>();
		// Samples the gift button's width over 30 frames; it should pulse around its base of 180.
		for (int i = 0; i < 30; i++, Frames(1))
			widths.Add(button.sizeDelta.x);
		Assert.InRange(widths.Min(), 150, 160);
		Assert.InRange(widths.Max(), 200, 210);
		Script<AdMob>().ShowRewardAd();
		// Still 0 here: the reward only shows up after the next frame.
		Assert.Equal(0, PlayerPrefs.GetInt("Bitcoin", 0));
		Frames(1);
		Assert.Equal(50, PlayerPrefs.GetInt("Bitcoin", 0));
		Assert.Equal("50", Find<Text>("Canvas/Bitcoin").text);
		Assert.InRange(Now() - PlayerPrefs.GetInt("TimeGift", 0), 0, 1);
		Assert.True(control.giftScreen.Find("Bitcoin").gameObject.activeSelf && !button.gameObject.activeSelf);
		Script<AdMob>().ShowInterstitialAd();
		Assert.DoesNotContain("InterstitialAd", output.ToString());
	}

	[Fact]
	public void RewardedAdClosedEarlyGivesNothingAndWithoutAnAdTheGiftScreenStays()
	{
		Script<AdMob>().ShowInterstitialAd();
		Assert.Contains("InterstitialAd shown", output.ToString());
		RewardBasedVideoAd.ClosedEarly = true;
		Script<AdMob>().ShowRewardAd();
		Frames(1);
		Assert.Equal(0, PlayerPrefs.GetInt("Bitcoin", 0));
		control.ShowEndScreen();
		Assert.Equal("EndScreen", Shown());
	}

	[Fact]
	public void LeaderboardShowsTheRecordOnlyWhenSignedIn()
	{
		PlayGamesPlatform.RefuseSignIn = true;
		GooglePlayGamesAPI.ShowLeaderboard();
		Assert.False(GooglePlayGamesAPI.isAuthenticate || GooglePlayGamesAPI.isReportScore);
		Assert.Empty(output.ToString());
		PlayGamesPlatform.RefuseSignIn = false;
		GooglePlayGamesAPI.ShowLeaderboard();
		Assert.True(GooglePlayGamesAPI.isAuthenticate && GooglePlayGamesAPI.isReportScore);
		// The 30 is the record set in the constructor, reported once sign-in succeeds.
		Assert.Contains("YOUR_LEADERBOARD_ID: 30", output.ToString());
		PlayGamesPlatform.RefuseSignIn = true;
		GooglePlayGamesAPI.Init();
		GooglePlayGamesAPI.SendRecord(40);
		Assert.False(GooglePlayGamesAPI.isAuthenticate || GooglePlayGamesAPI.isReportScore);
	}
}
