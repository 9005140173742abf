/*
 * Wraps the AdMob interstitial and rewarded-video ads for the whole game in one object that
 * survives scene loads. Awake keeps the first instance, binds the shared rewarded-video object,
 * starts its first load and hooks its events, and Start loads the first interstitial. Each closed
 * interstitial or rewarded video triggers a fresh load, so an ad is usually waiting for the next
 * call. Show_InterstitialAd shows an interstitial only on some game-over counts, and the reward
 * handler pays out according to the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using System;

public class AdsManager : MonoBehaviour
{
	public enum GameScenes
	{
		none,
		menu
	}

	//A static reference to this script for faster calling 
	public static AdsManager _instance;

	//Admob AD variables--------------------------------
	#region AdmobAds
	[Header ("Admob")]
	[Header ("      ***** ANDROID ***** ")]
	public string AdmobAppID_Android;
	public string AdmobBanner_Android;
	public string AdmobInterstitial_Android;
	public string AdmobRewardedVideo_Android;

	[Header ("     ***** IOS ***** ")]
	public string AdmobAppID_IOS;
	public string AdmobBanner_IOS;
	public string AdmobInterstitial_IOS;
	public string AdmobRewardedVideo_IOS;

	InterstitialAd interstitial;
	RewardBasedVideoAd rewardBasedVideo;
	private BannerView bannerView;
	/// <summary>
	/// Static and reset only when the first instance wakes, so it keeps counting game-over screens
	/// across scene loads.
	/// </summary>
	static int gameoverAdCounter;

	#endregion

	//Unity ad variables---------------------------------
	#region UnityVariable

	[Space (10)]
	[Header ("UnityAds")]
	public string UnityID_Android;
	public string UnityID_IOS;
	public string UnityZoneID;

	public static GameScenes currentScene =GameScenes.none;
	public static GameScenes previousScene = GameScenes.none;
	public string unityAdsVideoPlacementId = "rewardedVideo";

	#endregion

	//This function allows public access to the static _instance (basic singleton)
	protected AdsManager ()
	{
	}	// direct create constructor call is not permitted now
	public static AdsManager Instance {
		get{ return _instance; }
	}

	//A function that should insure that there is only one instance and be called imediatly upon loading--------
	void Awake ()
	{
		//If this static refference is emty it will set it to this class making it lovaly and static
		if (_instance == null) {
			_instance = this;
			//Allows the script to be across multiple scenes
			DontDestroyOnLoad (this.gameObject);

			// The rewarded-video object is one shared SDK instance; MainMenu and GameOver fetch
			// the same one to ask whether a video is loaded.
			rewardBasedVideo = RewardBasedVideoAd.Instance;

			RequestRewardBasedVideo ();
			RewardedVideoDelegates ();
			gameoverAdCounter = 0;
		}
		//Other wise it should destroy the reduntant script and leave the first one here
		else {
			Destroy (this.gameObject);
		}
	}

	void Start ()
	{
		RequestInterstitial_Admob ();
	}


	//Admob INTERSTITIAL--------------------------------
	#region AdmobInterstitial

	public void Initialize_Admob ()
	{
		MobileAds.Initialize (AdmobAppID_Android);
	}

	public void RequestInterstitial_Admob ()
	{
		// Each call makes a new ad object and hooks the close handler on it, so the handler
		// reloads whichever interstitial was last requested.
		interstitial = new InterstitialAd (AdmobInterstitial_Android);
		interstitial.OnAdClosed += HandleInterstialAdClosed;

		AdRequest request = new AdRequest.Builder ()
			.Build ();
		interstitial.LoadAd (request);
	}

	public void HandleInterstialAdClosed (object sender, EventArgs args)
	{
		// A shown interstitial is destroyed and replaced by a new request, so the next game over
		// has a fresh ad loading.
		if (interstitial != null) {
			interstitial.Destroy ();
		}
		RequestInterstitial_Admob ();
	}

	#endregion


	//Admob VIDEO--------------------------------
	#region AdmobVideo

	public void RequestRewardBasedVideo ()
	{
		AdRequest request = new AdRequest.Builder ()
			.Build ();

		rewardBasedVideo.LoadAd (request, AdmobRewardedVideo_Android);
	}

	private void RewardedVideoDelegates ()
	{
		// RewardBasedVideo events
		rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
		rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
		rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
	}

	#endregion

	//Admob BANNER--------------------------------
	#region AdmobBanner

	public void RequestAdmobBanner ()
	{
		// Each call builds and shows a new bottom smart banner and stores it in bannerView.
		bannerView = new BannerView (AdmobBanner_Android, AdSize.SmartBanner, AdPosition.Bottom);

		// create an empty ad request
		AdRequest request = new AdRequest.Builder ()
			.Build ();

		// Load the banner with the request.
		bannerView.LoadAd (request);
		bannerView.Show ();
	}

	/// <summary>
	/// The banner handlers below only print the event and keep no state.
	/// </summary>
	public void HandleOnAdLoaded (object sender, EventArgs args)
	{
		MonoBehaviour.print ("HandleAdLoaded event received");
	}

	public void HandleOnAdFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print ("HandleFailedToReceiveAd event received with message: "
		+ args.Message);
	}

	public void HandleOnAdOpened (object sender, EventArgs args)
	{
		MonoBehaviour.print ("HandleAdOpened event received");
	}

	public void HandleOnAdClosed (object sender, EventArgs args)
	{
		MonoBehaviour.print ("HandleAdClosed event received");
	}

	public void HandleOnAdLeavingApplication (object sender, EventArgs args)
	{
		MonoBehaviour.print ("HandleAdLeavingApplication event received");
	}



	#endregion

	public void Show_InterstitialAd ()
	{
		gameoverAdCounter++;

		// Shows only when the count is a prime above 3. Counts 5, 7, 11 and 13 qualify, while 6
		// fails on 6 % 2 == 0 and 9 fails on 9 % 3 == 0, so interstitials come further apart as
		// more games end.
		if (isPrime (gameoverAdCounter) && gameoverAdCounter > 3) {
			
			if (interstitial.IsLoaded ()) {
				interstitial.Show ();
			} else {
				// If not ready on a qualifying count, that chance is skipped, the unready ad
				// destroyed and a new load started.
				interstitial.Destroy ();
				RequestInterstitial_Admob ();
			}
		}
	}

	bool isPrime (int number)
	{
		if (number == 1)
			return false;
		else if (number == 2)
			return true;

		// Trial division up to the rounded-up square root. For 25 the limit is 5 and 25 % 5 == 0
		// gives false. For 7 the limit is ceil(2.65) = 3, no divisor is found, so it returns true.
		float limit = Mathf.Ceil (Mathf.Sqrt (number));

		for (int i = 2; i <= limit; i++)
			if (number % i == 0)
				return false;


		return true;
	}

	double rand ()
	{
		// Gives a float from 0 to 1, both ends included, logs it and returns it widened to double.
		double randomValue = UnityEngine.Random.Range (0f, 1f);
		Debug.Log (" randomValue *** jallania :" + randomValue);
		return randomValue;
	}

	#region AdmobVideo
	public void ShowRewardedVideo ()
	{
		

		// When nothing is loaded, this only starts a load and shows nothing; the caller must try
		// again later.
		if (rewardBasedVideo.IsLoaded ()) {
			rewardBasedVideo.Show ();
		} else {
			RequestRewardBasedVideo ();
		}
	}

	//Video delefates
	public void HandleRewardBasedVideoLoaded (object sender, EventArgs args)
	{
		MonoBehaviour.print ("HandleRewardBasedVideoLoaded event received");
	}

	public void HandleRewardBasedVideoFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print (
			"HandleRewardBasedVideoFailedToLoad event received with message: "
		+ args.Message);
	}

	public void HandleRewardBasedVideoOpened (object sender, EventArgs args)
	{
		MonoBehaviour.print ("HandleRewardBasedVideoOpened event received");


	}

	public void HandleRewardBasedVideoStarted (object sender, EventArgs args)
	{
		MonoBehaviour.print ("HandleRewardBasedVideoStarted event received");
	}

	public void HandleRewardBasedVideoClosed (object sender, EventArgs args)
	{
		MonoBehaviour.print ("HandleRewardBasedVideoClosed event received");
		// Loading the next video as soon as one closes lets IsLoaded turn true again for the next
		// button press once the load finishes.
		RequestRewardBasedVideo ();


	}

	public void HandleRewardBasedVideoRewarded (object sender, Reward args)
	{
		string type = args.Type;
		double amount = args.Amount;
		MonoBehaviour.print (
			"HandleRewardBasedVideoRewarded event received for "
		+ amount.ToString () + " " + type);


		// The payout depends on the active scene. MainMenu adds 25 gold and refreshes the menu
		// gold, GamePlay does nothing, and any other scene calls GameOver.instance to revive the
		// run, so that scene must hold a GameOver.
		if (SceneManager.GetActiveScene () == SceneManager.GetSceneByName ("MainMenu")) {
			GameController.instance.SetGoldRewarded (25);
			GameController.instance.SetMainMenuRewardeGold ();

		} else if (SceneManager.GetActiveScene () == SceneManager.GetSceneByName ("GamePlay")) {
	
		} else {
			GameOver.instance.RewardedVideoCompleted ();
		}
	}

	public void HandleRewardBasedVideoLeftApplication (object sender, EventArgs args)
	{
		MonoBehaviour.print ("HandleRewardBasedVideoLeftApplication event received");
	}

	#endregion

	//Unity Ad Code
	#region UnityAds

	public void ShowUnityVideo ()
	{
	}

	public void Initialize_UnityAd ()
	{

	}

	#endregion
}
