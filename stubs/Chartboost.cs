// Stand-in for the Chartboost ad service (not the service): caching fills unless set to no fill,
// showing a cached ad plays its events at once and uses it up. Each call prints a line.
using System;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation ();
	}

	public static class Chartboost
	{
		// Set by the start's "nofill" and "fill" commands.
		public static bool noFill;
		static bool interstitial, rewardedVideo;
		public static event Action<CBLocation> didCacheInterstitial, didCloseInterstitial, didCacheRewardedVideo, didCloseRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		public static void cacheInterstitial (CBLocation location)
		{
			Console.WriteLine ("Chartboost: interstitial " + (noFill ? "not cached" : "cached"));
			interstitial = !noFill;
			if (interstitial)
				didCacheInterstitial?.Invoke (location);
		}

		public static void cacheRewardedVideo (CBLocation location)
		{
			Console.WriteLine ("Chartboost: rewarded video " + (noFill ? "not cached" : "cached"));
			rewardedVideo = !noFill;
			if (rewardedVideo)
				didCacheRewardedVideo?.Invoke (location);
		}

		public static bool hasInterstitial (CBLocation location)
		{
			return interstitial;
		}

		public static bool hasRewardedVideo (CBLocation location)
		{
			return rewardedVideo;
		}

		public static void showInterstitial (CBLocation location)
		{
			if (!interstitial)
				return;
			interstitial = false;
			Console.WriteLine ("Chartboost: interstitial shown");
			didCloseInterstitial?.Invoke (location);
		}

		public static void showRewardedVideo (CBLocation location)
		{
			if (!rewardedVideo)
				return;
			rewardedVideo = false;
			Console.WriteLine ("Chartboost: rewarded video shown");
			didCompleteRewardedVideo?.Invoke (location, 25);
			didCloseRewardedVideo?.Invoke (location);
		}
	}
}
