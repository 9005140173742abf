/*
 * Keeps one persistent Chartboost object that preloads an interstitial and a rewarded video at the
 * default location and shows them on request. It requests a new ad after each one closes, and also
 * when a show call or availability check finds nothing ready. The first instance to run Start
 * claims the static instance and subscribes to the SDK events, while later copies destroy
 * themselves. A completed rewarded video is routed by the active scene.
 */
using UnityEngine;
using ChartboostSDK;
using UnityEngine.SceneManagement;


public class CharboostAdController : MonoBehaviour
{
    /// <summary>
    /// Set in Start by the first instance only, so it is null until that Start has run.
    /// </summary>
    public static CharboostAdController instance;


    // Start is called before the first frame update
    void Start()
    {
        if (instance == null)
        {
            instance = this;

            initChartboostInter();
            initChartboostRewardVideo();
            DontDestroyOnLoad(gameObject);

            Chartboost.didCacheRewardedVideo += Chartboost_didCacheRewardedVideo;
            Chartboost.didCloseRewardedVideo += Chartboost_didCloseRewardedVideo;
            Chartboost.didCompleteRewardedVideo += Chartboost_didCompleteRewardedVideo;

            Chartboost.didCacheInterstitial += Chartboost_didCacheInterstitial;
            Chartboost.didCloseInterstitial += Chartboost_didCloseInterstitial;
        }
        else
        {
            // Later copies are removed before subscribing, so each SDK event reaches one handler.
            Destroy(gameObject);
        }
    }

    private void initChartboostInter()
    {
        Chartboost.cacheInterstitial(CBLocation.Default);
    }

    private void initChartboostRewardVideo()
    {
        Chartboost.cacheRewardedVideo(CBLocation.Default);
    }

    public void ShowInterstitialAds()
    {
        Debug.Log("Show Interstitial Ads ****** Jallania");

        // Check if there is a Interstitial available to be presented
        if (Chartboost.hasInterstitial(CBLocation.Default))//Check default location, can also use location variable
        {
            // Show Interstitial with optional location parameter
            Chartboost.showInterstitial(CBLocation.Default);
        }
        else
        {
            // No ad is ready, so this only requests one; the caller must try again later.
            initChartboostInter();
        }
    }

    public void ShowRewardedVideoAds()
    {
        Debug.Log("Show Rewarded Ads ****** Jallania");

        if (Chartboost.hasRewardedVideo(CBLocation.Default))
        {
            Chartboost.showRewardedVideo(CBLocation.Default);
        }
        else
        {
            initChartboostRewardVideo();
        }
    }

    private void Chartboost_didCloseInterstitial(CBLocation obj)
    {
        // Requests the next interstitial once the shown one closes, so a later show call can find
        // one cached.
        initChartboostInter();
    }

    private void Chartboost_didCacheInterstitial(CBLocation obj)
    {
    }

    private void Chartboost_didCompleteRewardedVideo(CBLocation arg1, int arg2)
    {
        // The main menu grants 25 gold; in the GamePlay scene neither branch runs and completion
        // is only logged.
        if(SceneManager.GetActiveScene() == SceneManager.GetSceneByName("MainMenu"))
        {
            GameController.instance.SetGoldRewarded(25);
            GameController.instance.SetMainMenuRewardeGold();
        }
        else if(SceneManager.GetActiveScene() != SceneManager.GetSceneByName("GamePlay"))
        {
            GameOver.instance.RewardedVideoCompleted();
        }


        Debug.Log("Rin: coins updated");

    }

    private void Chartboost_didCloseRewardedVideo(CBLocation obj)
    {
        initChartboostRewardVideo();
    }

    private void Chartboost_didCacheRewardedVideo(CBLocation obj)
    {
        Debug.Log("Rin: Chartboost Rewarded Video is Loaded");
    }

    public bool isRewardedVideoAvailable()
    {
        if (Chartboost.hasRewardedVideo(CBLocation.Default))
        {
            return true;
        }
        else
        {
            initChartboostRewardVideo();
            // A false result also starts a load, so a later check may return true.
            return false;
        }
    }
}
