using UnityEngine;

/// <summary>
/// Gameplay music: the first copy is kept across scenes, so a revive keeps the music going; a
/// later copy destroys itself.
/// </summary>
public class GamePlaySoundManager : MonoBehaviour
{
	public static GamePlaySoundManager instance;

	void Awake ()
	{
		if (instance != null) {
			Destroy (gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
		if (!GameController.isMute)
			GetComponent<AudioSource> ().Play ();
	}

	public void stopGameSound ()
	{
		GetComponent<AudioSource> ().Stop ();
		Destroy (gameObject);
		instance = null;
	}
}
