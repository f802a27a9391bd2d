/*
 * Loads one interstitial and one rewarded video when the component starts, and lets other code
 * show them. The ad callbacks only set flags, and Update reads those flags each frame. When a
 * rewarded video closes after granting its reward, Update calls OpenGiftScreen on the
 * ControlCanvas of the object named "Hero". After that, interstitials are no longer shown.
 * IsLoadAd tracks, frame by frame, whether a rewarded video is ready.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class AdMob : MonoBehaviour
{
	RewardBasedVideoAd rewardBasedVideo;
	InterstitialAd interstitial;
	public bool IsLoadAd { get; set; }
	/// <summary>
	/// Set by the rewarded callback and consumed by the closed callback.
	/// </summary>
	bool reward;
	/// <summary>
	/// Passes the close event to Update, which handles it on the main loop.
	/// </summary>
	bool close;
	/// <summary>
	/// Becomes true after the first reward and is never reset here.
	/// </summary>
	bool rewardView;
	void Start()
	{
		IsLoadAd = false;
		rewardView = false;
		CreateInterstitial();
		CreateReward();
	}
	void CreateInterstitial()
	{
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		interstitial = new InterstitialAd(adUnitId);
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}
	private void CreateReward()
	{
		string adUnitId = "YOUR_REWARDED_AD_UNIT_ID";
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		AdRequest request = new AdRequest.Builder().Build();
		rewardBasedVideo.LoadAd(request, adUnitId);
	}
	void Update()
	{
		if (rewardBasedVideo.IsLoaded())
			IsLoadAd = true;
		else
			IsLoadAd = false;
		if (close)
		{
			GameObject.Find("Hero").GetComponent<ControlCanvas>().OpenGiftScreen();
			close = false;
			rewardView = true;
		}
	}
	private void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		reward = true;
	}
	private void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
	{
		// The gift opens only if the reward fired before the close. Clearing reward afterwards
		// means the next video must earn its own reward.
		if (reward)
			close = true;
		reward = false;
	}
	public void ShowRewardAd()
	{
		if (rewardBasedVideo.IsLoaded())
			rewardBasedVideo.Show();
	}
	public void ShowInterstitialAd()
	{
		// Once a reward has been granted, this check stops every later interstitial.
		if (!rewardView)
			if (interstitial.IsLoaded())
				interstitial.Show();
	}
}
