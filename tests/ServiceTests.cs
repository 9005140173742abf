/*
 * Checks the ad, Chartboost and Facebook managers through the lines they log and the objects
 * listed in snapshots. BackHome plays a round, crashes, goes home and takes a snapshot, so a test
 * can see whether returning to the menu leaves a second copy of a manager object.
 */
using Xunit;

public class ServiceTests
{
	const string BackHome = Play.StartRound + "\n" + Play.Crash + "\nclick GameOver OnHomeButtonClicked\nwait 0.1\nshow";

	[Fact]
	public void AdsManagerLoadsAdsAndKeepsOneCopy ()
	{
		// AdsManager methods are clicked directly. "nofill" and then "fill" sit around the menu
		// videos, and the whole run must log exactly two video loads and one interstitial load.
		string output = Play.Run ("click AdsManager Initialize_Admob", "click AdsManager RequestAdmobBanner", "nofill", "click MainMenu OnClickRewardeVideoButton", "fill",
			"click MainMenu OnClickRewardeVideoButton", BackHome);
		// The output must begin with the AdMob video load and then the interstitial load, before
		// anything else is printed.
		Assert.StartsWith ("AdMob: rewarded video sample-rewarded-video loaded\nAdMob: interstitial sample-interstitial loaded\n", output);
		Assert.Contains ("AdMob: initialized sample-admob-app", output);
		Assert.Contains ("AdMob: banner sample-banner loaded\nAdMob: banner sample-banner shown", output);
		Assert.Contains ("AdMob: rewarded video shown", output);
		Assert.Equal (2, Play.Count (output, "AdMob: rewarded video sample-rewarded-video loaded"));
		Assert.Equal (1, Play.Count (output, "AdMob: interstitial sample-interstitial loaded"));
		Assert.Equal (1, Play.Count (Play.Shows (output) [0], "object AdsManager"));
	}

	[Fact]
	public void ChartboostCachesShowsAndKeepsOneCopy ()
	{
		string output = Play.Run ("click CharboostAdController ShowInterstitialAds", BackHome, "click CharboostAdController ShowInterstitialAds");
		// The substring starts at the first Chartboost line, skipping earlier logs. Each
		// interstitial shown is followed directly by a new cache, twice in all.
		Assert.StartsWith ("Chartboost: interstitial cached\nChartboost: rewarded video cached\n", output.Substring (output.IndexOf ("Chartboost:")));
		Assert.Equal (2, Play.Count (output, "Chartboost: interstitial shown\nChartboost: interstitial cached"));
		Assert.Equal (1, Play.Count (Play.Shows (output) [0], "object CharboostAdController"));
	}

	// A video completed during play rewards nothing, from either network.
	[Fact]
	public void VideoDuringPlayGivesNothing ()
	{
		// Both networks' videos complete during GamePlay, yet "rewardedGold" must appear nowhere
		// in the output.
		string output = Play.Run (Play.StartRound, "click CharboostAdController ShowRewardedVideoAds", "click AdsManager ShowRewardedVideo", "wait 0.5", "show");
		Assert.Contains ("Chartboost: rewarded video shown", output);
		Assert.Contains ("AdMob: rewarded video shown", output);
		Assert.StartsWith ("GamePlay", Play.Shows (output) [0]);
		Assert.DoesNotContain ("rewardedGold", output);
	}

	[Fact]
	public void FacebookInitialisesThenActivatesOnce ()
	{
		string output = Play.Run (BackHome);
		// Activation follows initialization and logs once, even after the return to the menu.
		Assert.Contains ("Facebook: initialized\nNorrobex - Facebook initialized\nFacebook: app activated", output);
		Assert.Equal (1, Play.Count (output, "Facebook: app activated"));
		Assert.Equal (1, Play.Count (Play.Shows (output) [0], "object FacebookManager"));
	}
}
