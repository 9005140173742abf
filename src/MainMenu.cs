/*
 * Runs the main menu: it shows the saved gold, scrolls the background and plays or pauses the
 * SoundManager music according to GameController.isMute. Every 0.3 s it steps the shown player
 * through three sprites and saves each step as selectedPlayer, so the player in view when Play is
 * pressed is the one stored. Play stops the cycling, shows that player's loading animation and
 * slides the menu away. When the last slide ends, GamePlay loads in the background. The
 * rewarded-video button tries CharboostAdController, then AdMob, and otherwise shows a short
 * notice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using GooglePlayGames;

public class MainMenu : MonoBehaviour
{
	private RewardBasedVideoAd rewardBasedVideo;
	public GameObject bestScoreGoldText;
	public GameObject LoadingText;
	public GameObject SparkleAnim;
	public GameObject LoadingCandyAnim1;
	public GameObject LoadingCandyAnim2;
	public GameObject LoadingCandyAnim3;

	public GameObject[] animateObjects;
	public GameObject[] backgrounds;
	public GameObject RewardedObj;
	public GameObject NotRewardedObj;

	private int bestScore;

	public int playerNumber;
	public Sprite[] playerTurn;
	public GameObject player;

	public string leaderboardiOS;
	public string leaderboardAndroid;

	public GameObject sparklesFadeInOut;


	// Use this for initialization

	void Start ()
	{

		// selectedPlayer is used as a 1-based index; the very first launch stores player 1.
		if (!PlayerPrefs.HasKey ("selectedPlayer"))
			PlayerPrefs.SetInt ("selectedPlayer", 1);
		int selectedPlayer = PlayerPrefs.GetInt ("selectedPlayer");
		Debug.Log ("TELVOVIO start = " + selectedPlayer);
		// selectedPlayer - 1 indexes playerTurn, so the stored value must be 1 to 3 and the array
		// must hold three sprites.
		player.GetComponent<Image> ().sprite = playerTurn [selectedPlayer - 1];

		GetRewardeGold ();
		MoveBackgrounds ();

		rewardBasedVideo = RewardBasedVideoAd.Instance;
		if (!GameController.isMute) {
			GameObject.Find ("SoundManager").GetComponent<AudioSource> ().Play ();
		} else {
			GameObject.Find ("SoundManager").GetComponent<AudioSource> ().Pause ();
		}

		InvokeRepeating ("changePlayer", 0.3f, 0.3f);
	}



	public void changePlayer ()
	{
		playerNumber = PlayerPrefs.GetInt ("selectedPlayer");
		Debug.Log ("TELVOVIO startchange = " + playerNumber);

		// Wraps after the third player: a stored 3 becomes 4, then 1.
		playerNumber++;
		if (playerNumber > 3) {
			playerNumber = 1;
		}
		player.GetComponent<Image> ().sprite = playerTurn [playerNumber - 1];
		PlayerPrefs.SetInt ("selectedPlayer", playerNumber);
		PlayerPrefs.Save ();

	}

	public void SetCurrentPlayer (int currentPlayer)
	{
		GameController.instance.playerSelected = currentPlayer;
		PlayerPrefs.SetInt ("selectedPlayer", GameController.instance.playerSelected);
		PlayerPrefs.Save ();
		GameManager.currentPlayer = (GameManager.Players)currentPlayer;
	}

	public void GetRewardeGold ()
	{
		int rewardedGold = PlayerPrefs.GetInt ("rewardedGold");
		bestScoreGoldText.GetComponent<Text> ().text = rewardedGold.ToString ();
	}

	public void OnClickPlayButton ()
	{
		AnimateObjectsOnPlyBtnclicked ();

	}

	public void OnClickRewardeVideoButton ()
	{
		Debug.Log ("jallania");
		if (CharboostAdController.instance.isRewardedVideoAvailable ()) {
			CharboostAdController.instance.ShowRewardedVideoAds ();
		}
		else if (rewardBasedVideo.IsLoaded ()) {
			AdsManager._instance.ShowRewardedVideo ();

		}
		else {
			RewardedObj.SetActive (false);
			NotRewardedObj.SetActive (true);

			Invoke ("SetRewardedTextAgain", 2f);
			AdsManager._instance.RequestRewardBasedVideo ();
		}
	}

	public void SetRewardedTextAgain ()
	{
		RewardedObj.SetActive (true);
		NotRewardedObj.SetActive (false);
	}

	public void OnLeaderboardButtonClicked ()
	{
		OnShowLeaderBoard ();
	}

	public void OnShowLeaderBoard ()
	{
		((PlayGamesPlatform)Social.Active).ShowLeaderboardUI (leaderboardAndroid);
	}

	void MoveBackgrounds ()
	{
		iTween.MoveTo (backgrounds [0], iTween.Hash ("x", -25f, "time", 2f, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.loop));
		iTween.MoveTo (backgrounds [1], iTween.Hash ("x", -25f, "time", 1.5f, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.loop));
		iTween.MoveTo (backgrounds [2], iTween.Hash ("x", -25f, "time", 1f, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.loop));
	}

	//Animates UI objects 
	void AnimateObjectsOnPlyBtnclicked ()
	{
		// Cancels every pending Invoke on this script, which stops the player cycling so
		// selectedPlayer stays fixed while loading.
		CancelInvoke ();
		LoadingText.SetActive (true);
		SparkleAnim.SetActive (false);
		player.SetActive (false);

		// A stored value outside 1 to 3 shows no loading animation.
		switch (PlayerPrefs.GetInt ("selectedPlayer")) {

		case 1:
			LoadingCandyAnim1.SetActive (true);
			break;

		case 2:
			LoadingCandyAnim2.SetActive (true);
			break;

		case 3:
			LoadingCandyAnim3.SetActive (true);
			break;

		}
		iTween.MoveTo (animateObjects [0], iTween.Hash ("x", 1500f, "time", 1f, "islocal", true, "easeType", iTween.EaseType.linear));
		iTween.MoveTo (animateObjects [1], iTween.Hash ("x", -1500f, "time", 1f, "islocal", true, "easeType", iTween.EaseType.linear));
		iTween.MoveTo (animateObjects [2], iTween.Hash ("y", -1500f, "time", 1f, "islocal", true, "easeType", iTween.EaseType.linear));

		iTween.MoveTo (animateObjects [3], iTween.Hash ("x", -1500f, "time", 1f, "delay", 0f, "islocal", true, "easeType", iTween.EaseType.linear));
		// Only this last tween carries the completion callback. All five tweens last one second
		// with no delay, so LoadNextScene runs as the slides end.
		iTween.MoveTo (animateObjects [4], iTween.Hash ("x", -1500f, "time", 1f, "delay", 0f, "islocal", true, "easeType", iTween.EaseType.linear, "oncomplete", "LoadNextScene", "oncompletetarget", this.gameObject));
	}

	void LoadNextScene ()
	{
		// Setting isGameReset to 1 makes the first game over of this run open on the scoop panel.
		PlayerPrefs.SetInt ("isGameReset", 1);
		StartCoroutine (AsynchronousLoad ());

	}

	IEnumerator AsynchronousLoad ()
	{
	
		// Waiting one frame lets the loading text and animation appear before the load begins.
		yield return null;

		AsyncOperation ao = SceneManager.LoadSceneAsync ("GamePlay");
		// With activation held back, Unity stops progress at 0.9. The loop then allows activation
		// and keeps yielding until the scene is done.
		ao.allowSceneActivation = false;

		while (!ao.isDone) {
			// Loading completed
			if (ao.progress == 0.9f) {
				Debug.Log ("Press a key to start");
				ao.allowSceneActivation = true;
			}

			yield return null;
		}
	}

	/// <summary>
	/// Fades the sparkle image from opaque to clear over f seconds and back over f seconds. It then
	/// restarts itself with 1.5 s per half, so it loops until this object is disabled or destroyed.
	/// </summary>
	public IEnumerator FadeInOutEffect (float f)
	{
		Debug.Log ("TELVOVIO: fadding");
		Image t = sparklesFadeInOut.GetComponent<Image> ();
		t.color = new Color (t.color.r, t.color.g, t.color.b, 1);

		while (t.color.a > 0.0f) {
			t.color = new Color (t.color.r, t.color.g, t.color.b, t.color.a - (Time.deltaTime / f));
			yield return null;
		}
		t.color = new Color (t.color.r, t.color.g, t.color.b, 0f);

		while (t.color.a < 1.0f) {
			t.color = new Color (t.color.r, t.color.g, t.color.b, t.color.a + (Time.deltaTime / f));
			yield return null;
		}
		Debug.Log ("TELVOVIO closing");
		StartCoroutine (FadeInOutEffect (1.5f));
	}
}
