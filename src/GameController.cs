using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Game state kept across scenes; only the first instance survives, later copies destroy
/// themselves. Gold is stored as "rewardedGold".
/// </summary>
public class GameController : MonoBehaviour
{
	public static GameController instance;
	public static bool isMute;

	public bool reviveGamePlay;
	public int revive_Score;
	public float cakeRotatingSpeed;
	public bool gamePaused;
	public bool goalScore;
	public bool isRainbowVisile;
	public bool rainbowCollided;
	public int playerSelected;

	void Awake ()
	{
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (gameObject);
			PlayGamesPlatform.Activate ();
		} else {
			Destroy (gameObject);
		}
	}

	public void SetGoldRewarded (int gold)
	{
		PlayerPrefs.SetInt ("rewardedGold", PlayerPrefs.GetInt ("rewardedGold") + gold);
		PlayerPrefs.Save ();
	}

	public void MinusGoldRewarded (int gold)
	{
		SetGoldRewarded (-gold);
	}

	public void SetMainMenuRewardeGold ()
	{
		FindObjectOfType<MainMenu> ().GetRewardeGold ();
	}
}
