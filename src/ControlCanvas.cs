/*
 * Switches between the main, game and end screens, and opens or closes the shop together with the
 * camera height. It also runs a timed gift. ShowEndScreen copies the score and saved record into
 * the end screen. It then shows either the gift button or a countdown, based on the seconds since
 * "TimeGift" in PlayerPrefs and whether AdMob has a rewarded video loaded. AdMob calls
 * OpenGiftScreen after a reward; that method stamps the time, adds 50 to "Bitcoin" and reveals the
 * Bitcoin child. Start must cache the score text before SetScore or ShowEndScreen run.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlCanvas : MonoBehaviour
{
	public GameObject canvas;
	public GameObject mainScreen;
	public GameObject gameScreen;
	public GameObject endScreen;
	public GameObject shop;
	public Transform giftScreen;

	public int TimeToGift;

	/// <summary>
	/// The setter is empty, so assigning to this property has no effect.
	/// </summary>
	public bool EnabledShop { get { return shop.activeSelf; } set { } }

	public void ShowShop(bool show)
	{
		shop.SetActive(show);
		if (show)
			GameObject.Find("Main Camera").GetComponent<FolowingCamera>().CamearaDown();
		else
			GameObject.Find("Main Camera").GetComponent<FolowingCamera>().CamearaUp();
	}
	public void ShowMainScreen()
	{
		mainScreen.SetActive(true);
		gameScreen.SetActive(false);
		endScreen.SetActive(false);
	}
	public void ShowGameScreen()
	{
		gameScreen.SetActive(true);
		mainScreen.SetActive(false);
		endScreen.SetActive(false);
	}
	/// <summary>
	/// Null until Start fills it from the game screen's "Score" child.
	/// </summary>
	Text score;
	public void ShowEndScreen()
	{
		endScreen.SetActive(true);
		endScreen.transform.Find("Score").GetComponent<UnityEngine.UI.Text>().text = score.text;
		// The "$R" token is overwritten in place. On later calls there is no token left to
		// replace, so the text keeps the record from the first call.
		endScreen.transform.Find("Record").GetComponent<UnityEngine.UI.Text>().text = endScreen.transform.Find("Record").GetComponent<UnityEngine.UI.Text>().text.Replace("$R", PlayerPrefs.GetInt("Record", 0).ToString());

		mainScreen.SetActive(false);
		gameScreen.SetActive(false);

		// Seconds since 2000-01-01 in local time. OpenGiftScreen uses the same epoch, so the two
		// values can be compared.
		double timer = System.DateTime.Now.Subtract(new System.DateTime(2000, 01, 01)).TotalSeconds;
		// TimeToGift is in hours; for example, 24 gives 86400 seconds.
		int cooldown = TimeToGift * 60 * 60;
		// If no gift was ever taken, the stored value is 0, so elapsed is the whole timer and the
		// cooldown has already passed.
		int elapsed = (int)timer - PlayerPrefs.GetInt("TimeGift", 0);

		// Once the gift's Bitcoin child is visible, the gift screen is left exactly as it is.
		if (giftScreen.Find("Bitcoin").gameObject.activeSelf)
			return;

		// cooldown - elapsed is the remaining wait. E.g. 86400 - 90000 = -3600 means the cooldown is over;
		// exactly 0 still shows the timer at 00:00:00.
		if ((cooldown - elapsed) < 0)
		{
			// Even after the cooldown, nothing is shown unless a rewarded video is ready to be
			// watched.
			if (!GameObject.Find("Main Camera").GetComponent<AdMob>().IsLoadAd)
				return;
			giftScreen.gameObject.SetActive(true);
			giftScreen.Find("GiftButton").gameObject.SetActive(true);
			giftScreen.Find("Timer").gameObject.SetActive(false);
		}
		else
		{
			giftScreen.gameObject.SetActive(true);
			System.TimeSpan t = System.TimeSpan.FromSeconds(cooldown - elapsed);
			// Hours are not wrapped at 24. For example, 90061 seconds shows as 25:01:01.
			int hour = (int)t.TotalHours;
			int min = (int)t.TotalMinutes % 60;
			int sec = (int)t.TotalSeconds % 60;
			giftScreen.Find("Timer").GetComponent<UnityEngine.UI.Text>().text = FirstZero(hour) + ":" + FirstZero(min) + ":" + FirstZero(sec);
			giftScreen.Find("Timer").gameObject.SetActive(true);
			giftScreen.Find("GiftButton").gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Pads values below 10 with a leading zero, so 5 becomes "05".
	/// </summary>
	string FirstZero(int num)
	{
		if (num < 10)
			return "0" + num;
		else
			return num.ToString();
	}
	public void OpenGiftScreen()
	{
		PlayerPrefs.SetInt("TimeGift", (int)System.DateTime.Now.Subtract(new System.DateTime(2000, 1, 1)).TotalSeconds);
		PlayerPrefs.SetInt("Bitcoin", PlayerPrefs.GetInt("Bitcoin", 0) + 50);
		PlayerPrefs.Save();
		// Reads the total back from PlayerPrefs, so the label matches the stored value.
		SetBitcoin(PlayerPrefs.GetInt("Bitcoin", 0));
		giftScreen.Find("Bitcoin").gameObject.SetActive(true);
		giftScreen.Find("Timer").gameObject.SetActive(false);
		giftScreen.Find("GiftButton").gameObject.SetActive(false);
	}

	public void SetBitcoin(int bitcoin)
	{
		canvas.transform.Find("Bitcoin").GetComponent<UnityEngine.UI.Text>().text = bitcoin.ToString();
	}
	public void SetScore(int score)
	{
		this.score.text = score.ToString();
	}
	// Use this for initialization
	void Start()
	{
		score = gameScreen.transform.Find("Score").GetComponent<UnityEngine.UI.Text>();
		mainScreen.transform.Find("Record").GetComponent<UnityEngine.UI.Text>().text = mainScreen.transform.Find("Record").GetComponent<UnityEngine.UI.Text>().text.Replace("$R", PlayerPrefs.GetInt("Record", 0).ToString());
	}

	/// <summary>
	/// Direction of the gift button's pulse; flips when the size leaves the 160–200 range.
	/// </summary>
	bool sizeToBig = true;

	float speedResize = 6;
	// Update is called once per frame
	void Update()
	{
		Transform button = giftScreen.Find("GiftButton");
		if (button.gameObject.activeSelf)
		{
			if (sizeToBig)
				button.GetComponent<RectTransform>().sizeDelta += new Vector2(speedResize / Time.timeScale, speedResize / Time.timeScale);
			else
				button.GetComponent<RectTransform>().sizeDelta -= new Vector2(speedResize / Time.timeScale, speedResize / Time.timeScale);
			// The size can overshoot a bound by one step before the direction flips.
			if (button.GetComponent<RectTransform>().sizeDelta.x > 200 || button.GetComponent<RectTransform>().sizeDelta.x < 160)
				sizeToBig = !sizeToBig;
		}
		// Escape closes an open shop first, and quits the app only when no shop is open.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (EnabledShop)
				ShowShop(false);
			else
				Application.Quit();
		}
	}
	/// <summary>
	/// Writes the GooglePlayGamesAPI status flags into the Canvas/Admin/Text label.
	/// </summary>
	void PrintDebugInfo()
	{
		Text text;
		text = GameObject.Find("Canvas").transform.Find("Admin").Find("Text").GetComponent<Text>();
		text.text = "isAuthenticate: " + GooglePlayGamesAPI.isAuthenticate + "\n" +
		"isReportScore: " + GooglePlayGamesAPI.isReportScore;
	}
}
