/*
 * Runs the game-over screen: it shows the last score and the saved high score, lets AdsManager
 * count this game over for an interstitial, forces a rewarded video every sixth game over, and
 * adds the score to the gold total kept in PlayerPrefs. The PlayerPrefs flag isGameReset picks the
 * layout. When the flag is not 1, the end screen shows at once and gold is paid in Start; when it
 * is 1, the scoop panel stays until a click moves it away, and gold is paid then. Reviving, by
 * paying 100 gold or finishing a rewarded video, sets the flag to 0 and reloads GamePlay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using GooglePlayGames;

public class GameOver : MonoBehaviour
{
	/// <summary>
	/// Reassigned on every Awake, so it points at the latest game-over screen; AdsManager's reward
	/// handler calls through it.
	/// </summary>
	public static GameOver instance = null;

	public Text gameOver_Score;
	public Text gameOver_HighScore;
	public Text rewardedGoldText;

	public GameObject scoopGUI;
	public GameObject endScreenGUI;
	public GameObject GameOverUI_Gold;
	public GameObject colliders;

	public GameObject ReviveObj;
	public GameObject NotReviveObj;

	public GameObject RewardedObj;
	public GameObject NotRewardedObj;


	private RewardBasedVideoAd rewardBasedVideo;
	public GameObject[] backgrounds; 


	public string leaderboardiOS;
	public string leaderboardAndroid;

	public bool onClick;
	public bool isScopeMoved;

	public GameObject meltingAnimation;

	/// <summary>
	/// Static, so it keeps counting across scene reloads until the sixth game over resets it.
	/// </summary>
	public static int dieCount;
		

	// Use this for initialization

	void Awake ()
	{
		instance = this;
		rewardBasedVideo = RewardBasedVideoAd.Instance;
	}

	void Start ()
	{
		gameOver_Score.text = GameController.instance.revive_Score.ToString ();

		int bestScore = PlayerPrefs.GetInt ("HighScore");
		gameOver_HighScore.text = bestScore.ToString ();

		onClick = true;
		isScopeMoved = false;

		MoveBackgrounds ();

		AdsManager._instance.Show_InterstitialAd ();
		 
		int rewardedGold = PlayerPrefs.GetInt ("rewardedGold");
		rewardedGoldText.text = rewardedGold.ToString ();

		if (PlayerPrefs.GetInt ("isGameReset") != 1) {
			
			endScreenGUI.GetComponent<RectTransform> ().localPosition = Vector3.zero;
			scoopGUI.SetActive (false);
			// Credits gold and saves the best score only on this path; otherwise crediting waits
			// until the scoop panel is moved out. The scoop counts as moved, so it credits no more.
			isScopeMoved = true;
			GetRewardeGold ();
		}
		gameOverVideoAd ();

	}

	private void gameOverVideoAd ()
	{
		dieCount++;
		Debug.LogError ("TELVOVIO count" + dieCount);

		// On the sixth game over it tries CharboostAdController first, then AdMob. It resets to 0
		// even if neither had a video, so the next forced try comes six game overs later.
		if (dieCount == 6) {
			Debug.LogError ("TELVOVIO called ad");

			if (CharboostAdController.instance.isRewardedVideoAvailable ()) {
				CharboostAdController.instance.ShowRewardedVideoAds ();
			}
			else if (rewardBasedVideo.IsLoaded ()) {
				AdsManager._instance.ShowRewardedVideo ();
			}

			dieCount = 0;
		}
	}

	public void GetRewardeGold ()
	{
		// The label shows the old total first; ShowRewardGoldText replaces it with the new total
		// two seconds later.
		int rewardedGold = PlayerPrefs.GetInt ("rewardedGold");
		rewardedGoldText.text = rewardedGold.ToString ();
		GameManager.instance.SetBestScore ();
		// The score is added to the stored gold: a score of 12 with 40 stored saves 52.
		int gold = GameController.instance.revive_Score + PlayerPrefs.GetInt ("rewardedGold");
		PlayerPrefs.SetInt ("rewardedGold", gold);
		// The gold is credited now, but the new total is shown two seconds later so the player
		// first sees the old total and then the new one.
		Invoke ("ShowRewardGoldText", 2f);
	}

	void ShowRewardGoldText ()
	{
		int rewardedGold = PlayerPrefs.GetInt ("rewardedGold");
		rewardedGoldText.text = rewardedGold.ToString ();
		int bestScore = PlayerPrefs.GetInt ("HighScore");
		gameOver_HighScore.text = bestScore.ToString ();
	}

	public void RewardedVideoCompleted ()
	{
		PlayerPrefs.SetInt ("isGameReset", 0);
		GameController.instance.reviveGamePlay = true;
		// Reached from AdsManager when a rewarded video pays out outside MainMenu and GamePlay.
		// Setting the flag to 0 makes the next game over open straight on the end screen.
		instance.LoadGamePlay ();
	}

	public void LoadGamePlay ()
	{
		Invoke ("NextScene", .2f);
	}

	void NextScene ()
	{
		SceneManager.LoadScene ("GamePlay");
	}

	public void MoveOutScoopUI ()
	{
		GetRewardeGold ();
		// The scoop starts leaving after 0.3 s and the end screen arrives after 0.8 s, so the two
		// slides overlap.
		iTween.MoveTo (scoopGUI, iTween.Hash ("x", -1500f, "time", 1f, "delay", 0.3f, "easeType", iTween.EaseType.easeInOutBack));
		MoveInEndScreenGUI ();

	}

	public void MoveInEndScreenGUI ()
	{
		colliders.SetActive (false);
		iTween.MoveTo (endScreenGUI, iTween.Hash ("x", 0f, "time", 1f, "delay", 0.8f, "islocal", true, "easeType", iTween.EaseType.easeInOutBack));

	}

	public void OnReviveButtonClicked ()
	{
		// Reviving costs 100 gold. With 99, nothing is spent and the Revive button is swapped for
		// the not-enough notice for two seconds.
		if (PlayerPrefs.GetInt ("rewardedGold") >= 100) {
			PlayerPrefs.SetInt ("isGameReset", 0);
			GameController.instance.MinusGoldRewarded (100);

			GameController.instance.reviveGamePlay = true;
			SceneManager.LoadScene ("GamePlay");
		} else {
			ReviveObj.SetActive (false);
			NotReviveObj.SetActive (true);

			Invoke ("SetReviveTextAgain", 2f);
		}
	}

	void SetReviveTextAgain ()
	{
		ReviveObj.SetActive (true);
		NotReviveObj.SetActive (false);
	}

	public void OnRewardedVideoButtonClicked ()
	{
	
		// CharboostAdController is tried before AdMob. If neither has a video, a notice shows for
		// two seconds and an AdMob load starts for the next press.
		if (CharboostAdController.instance.isRewardedVideoAvailable ()) {
			CharboostAdController.instance.ShowRewardedVideoAds ();

		} else if (rewardBasedVideo.IsLoaded ()) {
			AdsManager._instance.ShowRewardedVideo ();

		} else {
			RewardedObj.SetActive (false);
			NotRewardedObj.SetActive (true);

			Invoke ("SetRewardedTextAgain", 2f);
			AdsManager._instance.RequestRewardBasedVideo ();
		}
	}

	void SetRewardedTextAgain ()
	{
		RewardedObj.SetActive (true);
		NotRewardedObj.SetActive (false);
	}

	public void OnHomeButtonClicked ()
	{
		GameController.instance.revive_Score = 0;
		GamePlaySoundManager.instance.stopGameSound ();
		SceneManager.LoadScene ("MainMenu");
	}

	public void OnReplayButtonClicked ()
	{
		GameController.instance.revive_Score = 0;
		GamePlaySoundManager.instance.stopGameSound ();
		SceneManager.LoadScene ("GamePlay");
		Debug.Log ("TELVOVIO: reset");
		// Marks the coming run as a fresh game, so its game over opens on the scoop panel.
		PlayerPrefs.SetInt ("isGameReset", 1);
	}

	public void OnLeaderboardButtonClicked ()
	{
		OnShowLeaderBoard ();
	}

	/// <summary>
	/// Social.Active must be a PlayGamesPlatform, or the cast throws InvalidCastException.
	/// </summary>
	public void OnShowLeaderBoard ()
	{

		((PlayGamesPlatform)Social.Active).ShowLeaderboardUI (leaderboardAndroid);
	}

	public void OnCollidersClick ()
	{
		// Guards against a second click. The Start path has already set this flag, so gold is paid
		// only once per screen.
		if (!isScopeMoved) {
			isScopeMoved = true;
			MoveOutScoopUI ();
		}
	}


	// Update is called once per frame
	void Update ()
	{

	}

	void MoveBackgrounds ()
	{
		iTween.MoveTo (backgrounds [0], iTween.Hash ("x", -35f, "time", 1f, "islocal", true, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.loop));
		iTween.MoveTo (backgrounds [1], iTween.Hash ("x", -35f, "time", 1f, "islocal", true, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.loop));
		iTween.MoveTo (backgrounds [2], iTween.Hash ("x", -35f, "time", 1f, "islocal", true, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.loop));
	}
}
