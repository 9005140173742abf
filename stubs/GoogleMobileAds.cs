// Stand-in for the AdMob ad service (not the service): loading fills an ad unless the network is
// set to no fill; showing a loaded ad plays its events at once and uses it up. Each call prints a line.
using System;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		// Set by the start's "nofill" and "fill" commands.
		public static bool noFill;

		public static void Initialize (string appId)
		{
			Console.WriteLine ("AdMob: initialized " + appId);
		}

		internal static bool Load (string what, EventHandler<EventArgs> loaded, EventHandler<AdFailedToLoadEventArgs> failed, object sender)
		{
			Console.WriteLine ("AdMob: " + what + (noFill ? " failed to load" : " loaded"));
			// The loaded and failed events fire inside the load call itself, while the real
			// service answers later from the network.
			if (noFill)
				failed?.Invoke (sender, new AdFailedToLoadEventArgs { Message = "No fill" });
			else
				loaded?.Invoke (sender, EventArgs.Empty);
			return !noFill;
		}
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build ()
			{
				return new AdRequest ();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class Reward : EventArgs
	{
		public string Type;
		public double Amount;
	}

	// A loaded ad is shown once.
	public class LoadedAd
	{
		protected bool loaded;

		public bool IsLoaded ()
		{
			return loaded;
		}

		protected bool Use (string what)
		{
			if (!loaded)
				return false;
			loaded = false;
			Console.WriteLine ("AdMob: " + what + " shown");
			return true;
		}
	}

	public class InterstitialAd : LoadedAd
	{
		string unitId;
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public InterstitialAd (string unitId)
		{
			this.unitId = unitId;
		}

		public void LoadAd (AdRequest request)
		{
			loaded = MobileAds.Load ("interstitial " + unitId, OnAdLoaded, OnAdFailedToLoad, this);
		}

		public void Show ()
		{
			if (!Use ("interstitial " + unitId))
				return;
			OnAdOpening?.Invoke (this, EventArgs.Empty);
			OnAdClosed?.Invoke (this, EventArgs.Empty);
		}

		public void Destroy ()
		{
			loaded = false;
			Console.WriteLine ("AdMob: interstitial " + unitId + " destroyed");
		}
	}

	public class RewardBasedVideoAd : LoadedAd
	{
		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd ();
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd (AdRequest request, string unitId)
		{
			loaded = MobileAds.Load ("rewarded video " + unitId, OnAdLoaded, OnAdFailedToLoad, this);
		}

		public void Show ()
		{
			if (!Use ("rewarded video"))
				return;
			OnAdOpening?.Invoke (this, EventArgs.Empty);
			OnAdStarted?.Invoke (this, EventArgs.Empty);
			// The reward is always 25 coins here, whatever the ad unit is set to give.
			OnAdRewarded?.Invoke (this, new Reward { Type = "coins", Amount = 25 });
			OnAdClosed?.Invoke (this, EventArgs.Empty);
		}
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize ();
	}

	public enum AdPosition
	{
		Bottom
	}

	public class BannerView
	{
		string unitId;

		public BannerView (string unitId, AdSize size, AdPosition position)
		{
			// Size and position are ignored, and Show always reports the bottom.
			this.unitId = unitId;
		}

		public void LoadAd (AdRequest request)
		{
			MobileAds.Load ("banner " + unitId, null, null, this);
		}

		public void Show ()
		{
			Console.WriteLine ("AdMob: banner " + unitId + " shown at the bottom");
		}
	}
}
