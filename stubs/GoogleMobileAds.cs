// Stand-in for the ad plug-in (GoogleMobileAds.Api): no network. An ad is ready once loaded and used up
// when shown; Show writes a line naming the ad. A rewarded ad is watched to the end unless ClosedEarly is set.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class Reward : EventArgs
	{
	}

	public abstract class Ad
	{
		protected string adUnitId;
		bool loaded;
		protected void Load(string adUnitId) => (this.adUnitId, loaded) = (adUnitId, true);
		public bool IsLoaded() => loaded;
		public virtual void Show()
		{
			loaded = false;
			Console.WriteLine(GetType().Name + " shown: " + adUnitId);
		}
	}

	public class InterstitialAd : Ad
	{
		public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;
		public void LoadAd(AdRequest request) => Load(adUnitId);
	}

	public class RewardBasedVideoAd : Ad
	{
		public static bool ClosedEarly;
		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;
		public void LoadAd(AdRequest request, string adUnitId) => Load(adUnitId);
		public override void Show()
		{
			base.Show();
			if (!ClosedEarly)
				OnAdRewarded?.Invoke(this, new Reward());
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
