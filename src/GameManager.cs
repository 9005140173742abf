/*
 * Keeps the score of one run and the look of the cones and rainbows in four columns, and ends the
 * run. AddScore raises GameController.instance.revive_Score and shows it in score_Text, and at
 * each multiple of five it sets that controller's isRainbowVisile flag. The numbered parameterless
 * methods each pick one column and side and either give its cone a random sprite and hide its
 * rainbow, or show the rainbow and clear rainbowCollided. GameOver sets end and loads the GameOver
 * scene one second later. SetBestScore keeps the higher of the run's score and the stored
 * "HighScore".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// One round of play: the score, the cones' looks and their rainbows, and the end of the run.
/// Cones and rainbows are listed by column, 1 to 4 at index 0 to 3.
/// </summary>
public class GameManager : MonoBehaviour
{
	/// <summary>
	/// The members are numbered from 1, so currentPlayer, a static field, holds 0 until it is set,
	/// and 0 names no member.
	/// </summary>
	public enum Players
	{
		Player1 = 1,
		Player2 = 2,
		Player3 = 3
	}

	public static GameManager instance;
	public static Players currentPlayer;

	/// <summary>
	/// GameOver sets this to true and nothing here clears it, but each GamePlay load builds a new
	/// GameManager that starts false.
	/// </summary>
	public bool end;
	public Text score_Text;
	public SpriteRenderer[] topCones;
	public SpriteRenderer[] bottomCones;
	public GameObject[] topRainbows;
	public GameObject[] bottomRainbows;
	public Sprite[] coneSprites;

	void Awake ()
	{
		// This overwrites instance on every Awake without checking for a copy, so the most recent
		// GameManager wins, unlike GameController, which keeps its first instance.
		instance = this;
	}

	/// <summary>
	/// The run's score is GameController.revive_Score; every fifth point makes the next recycled
	/// cone show a rainbow.
	/// </summary>
	public void AddScore (string scorer)
	{
		Debug.Log ("Score by " + scorer);
		// The score rises before the test. Going from 4 to 5 gives 5 % 5 == 0 and sets the flag,
		// as 10 and 15 do later. The flag is never reset here.
		addRainbowScore ();
		if (GameController.instance.revive_Score % 5 == 0)
			GameController.instance.isRainbowVisile = true;
	}

	public void addRainbowScore ()
	{
		GameController.instance.revive_Score++;
		score_Text.text = GameController.instance.revive_Score.ToString ();
	}

	/// <summary>
	/// The column runs from 1 to 4. Any other value goes outside the arrays and throws.
	/// </summary>
	public void changeColliderAfterRainbow (int column)
	{
		topRainbows [column - 1].SetActive (false);
		bottomRainbows [column - 1].SetActive (false);
	}

	void SetConeSpriteRandomly (SpriteRenderer cone, GameObject rainbow)
	{
		// The upper bound is exclusive, so with three sprites this picks index 0, 1 or 2. An empty
		// array throws here.
		cone.sprite = coneSprites [Random.Range (0, coneSprites.Length)];
		// A recycled cone drops its rainbow, so a rainbow appears again only through a
		// SetActive…Rainbow call.
		rainbow.SetActive (false);
	}

	void SetActiveRainbow (GameObject rainbow)
	{
		rainbow.SetActive (true);
		// Clearing this flag lets the new rainbow be collected again.
		GameController.instance.rainbowCollided = false;
	}

	/// <summary>
	/// Column n uses index n - 1 in each array.
	/// </summary>
	public void SetTopConeSpriteRandomly1 () { SetConeSpriteRandomly (topCones [0], topRainbows [0]); }
	public void SetTopConeSpriteRandomly2 () { SetConeSpriteRandomly (topCones [1], topRainbows [1]); }
	public void SetTopConeSpriteRandomly3 () { SetConeSpriteRandomly (topCones [2], topRainbows [2]); }
	public void SetTopConeSpriteRandomly4 () { SetConeSpriteRandomly (topCones [3], topRainbows [3]); }
	public void SetBottomConeSpriteRandomly1 () { SetConeSpriteRandomly (bottomCones [0], bottomRainbows [0]); }
	public void SetBottomConeSpriteRandomly2 () { SetConeSpriteRandomly (bottomCones [1], bottomRainbows [1]); }
	public void SetBottomConeSpriteRandomly3 () { SetConeSpriteRandomly (bottomCones [2], bottomRainbows [2]); }
	public void SetBottomConeSpriteRandomly4 () { SetConeSpriteRandomly (bottomCones [3], bottomRainbows [3]); }
	public void SetActiveTopRainbow1 () { SetActiveRainbow (topRainbows [0]); }
	public void SetActiveTopRainbow2 () { SetActiveRainbow (topRainbows [1]); }
	public void SetActiveTopRainbow3 () { SetActiveRainbow (topRainbows [2]); }
	public void SetActiveTopRainbow4 () { SetActiveRainbow (topRainbows [3]); }
	public void SetActiveBottomRainbow1 () { SetActiveRainbow (bottomRainbows [0]); }
	public void SetActiveBottomRainbow2 () { SetActiveRainbow (bottomRainbows [1]); }
	public void SetActiveBottomRainbow3 () { SetActiveRainbow (bottomRainbows [2]); }
	public void SetActiveBottomRainbow4 () { SetActiveRainbow (bottomRainbows [3]); }

	public void GameOver ()
	{
		end = true;
		// The scene switch waits one second of game time, and end is already true during that
		// wait.
		Invoke ("LoadGameOver", 1f);
	}

	void LoadGameOver ()
	{
		SceneManager.LoadScene ("GameOver");
	}

	public void SetBestScore ()
	{
		// PlayerPrefs.GetInt gives 0 for a missing key, so the first positive score is stored and
		// a score of 0 never is. PlayerPrefs.Save is not called here.
		if (GameController.instance.revive_Score > PlayerPrefs.GetInt ("HighScore"))
			PlayerPrefs.SetInt ("HighScore", GameController.instance.revive_Score);
	}
}
