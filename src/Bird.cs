/*
 * Drives the player character: taps make it jump, its sprite tilts with vertical speed, and
 * trigger contacts with hurdles, goals and rainbows drive game over, scoring and colour swaps. Run
 * state lives in the GameController and GameManager singletons. The goalScore and rainbowCollided
 * flags there stop one contact from counting more than once. A rainbow hit stores a new random
 * colour in PlayerPrefs, copies it into GameManager.currentPlayer, and then changes the sprite
 * animation and the tail particle colours. FadeInOutEffect is a coroutine that fades the sparkle
 * sprite in and then out.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class Bird : MonoBehaviour {

	#region Variables

	/// <summary>
	/// Size of the upward impulse applied on each accepted tap.
	/// </summary>
	public float jumpForce = 5f;
	/// <summary>
	/// Target Euler rotation for the sprite, which Update eases towards; only its z component is
	/// rewritten each frame.
	/// </summary>
	public Vector3 lookRotation;
	public GameObject imageBird;
    public GameObject camera;
    public Vector3 shakeAmount;
    public float shakeTime;
	public GameObject fallGlow;
    public GameObject candyTail;
	private int score;
    public Text score_Text;
	public GameObject[] players;
	public GameObject sparklesFadeInOut;
	public GameObject sparkleAnimation;
    public ParticleSystem psEffect;
	private RewardBasedVideoAd rewardBasedVideo;

	#endregion

	#region Unity Lifecycle
	private void OnEnable(){
		if(gameObject.name.Equals("Player1")){
		}
		if(gameObject.name.Equals("Player2")){
		}
		if(gameObject.name.Equals("Player3")){
		}
	}

	void Start () {
		// On a revive the saved score is restored and shown; otherwise the revive flag is cleared
		// and the cake speed is set back to 10.
		if (GameController.instance.reviveGamePlay) {
			score = GameController.instance.revive_Score;
			score_Text.text = score + "";
		}
		else {
			GameController.instance.reviveGamePlay = false;
			GameController.instance.cakeRotatingSpeed = 10f;
		}

		rewardBasedVideo = RewardBasedVideoAd.Instance;
        
	}

    // Update is called once per frame
    void Update () {
		if (Input.GetMouseButtonDown (0)) {
			// Taps are ignored above y 1.8, after the game has ended, or while paused.
			if (transform.position.y < 1.8f && !GameManager.instance.end && !GameController.instance.gamePaused) {
				// Velocity is zeroed first so every jump has the same height, however fast the
				// bird was falling.
				GetComponent<Rigidbody> ().velocity = Vector3.zero;
				GetComponent<Rigidbody> ().AddForce (0f, jumpForce, 0f, ForceMode.Impulse);
				GetComponent<AudioSource> ().Play ();
			}
		}
		// Tilt follows vertical speed: at vy 5 the target is 70 degrees, and at vy -3 it is -10
		// degrees.
		lookRotation.z = (GetComponent<Rigidbody> ().velocity.y * 10f) + 20f;
		Quaternion endRotate = Quaternion.Euler (lookRotation);
		// RotateTowards turns the sprite at most 5 degrees per frame, which smooths sudden tilt
		// changes.
		imageBird.transform.rotation = Quaternion.RotateTowards (imageBird.transform.rotation, endRotate, 5f);

    }


    public void CandyTailHide(){
        candyTail.SetActive(false);
    }


    public void OnTriggerEnter(Collider other){
		if (other.tag == "hurdle") {
			// The bird is sent downward and its target tilt is set to -90, so Update turns it
			// nose-down as it falls.
			GetComponent<Rigidbody> ().velocity = new Vector3 (0f, -3f, 0f);
			lookRotation = new Vector3 (0f, 0f, -90f);
			GetComponent<AudioSource> ().Stop ();
			GameManager.instance.GameOver ();

		} else if (other.gameObject.tag == "Goal") {
        	// A goal trigger may fire more than once while the bird is inside it, so the flag
        	// allows one score until OnTriggerExit clears it.
        	if (!GameController.instance.goalScore) {
        		GameController.instance.goalScore = true;
        		GameController.instance.isRainbowVisile = false;
       		 	Debug.Log ("JD: goal hit");
        		// The name of the goal's grandparent object is passed to AddScore.
        		GameManager.instance.AddScore (other.transform.parent.parent.name);
        	}
      }
      else if (other.tag == "rainbow") {
			// The flag allows one colour change per rainbow; it is not cleared in this class.
			if (!GameController.instance.rainbowCollided) {
				GameController.instance.rainbowCollided = true;
				ChangeColor ();
				GameManager.instance.addRainbowScore ();
				string str = other.gameObject.name;

				// The column is the last character of the object's name, so "rainbow3" gives 3;
				// only one digit is read, and a non-digit last character makes int.Parse throw.
				int clumnNumber = int.Parse (str[str.Length-1].ToString());
				GameManager.instance.changeColliderAfterRainbow(clumnNumber);
			}
	  }
    }


    void OnTriggerExit(Collider other){
		if (other.gameObject.tag.Equals ("Goal")) {
			GameController.instance.goalScore = false;
		}

   }

	private void SetCurrentPlayer(){
		int selectedPlayer = PlayerPrefs.GetInt ("selectedPlayer");
		// Turns the stored int into the GameManager.Players enum, so this must run after
		// PlayerPrefs has been written.
		GameManager.currentPlayer = (GameManager.Players)selectedPlayer;

	}

	public void ChangeColor(){
		// Starts from the stored colour; a missing key reads as 0, which
		// SetCurrentPlayerAfterRainbow ignores.
		ChangeCurrentPlayerColor (PlayerPrefs.GetInt ("selectedPlayer"));
	}

	public void ChangeCurrentPlayerColor(int player){
        SetCurrentPlayerAfterRainbow(player);
	}

    /// <summary>
    /// Sets the tail's start colour and a lifetime gradient from that colour to white, with alpha
    /// going from 1 to 0. The module structs write through to the particle system. Numbers other
    /// than 1 to 3 leave it unchanged.
    /// </summary>
    public void changeTailColor(ref ParticleSystem psEffect, int playerNumber){
        switch (playerNumber){
            case (1): // cream tail
                var main = psEffect.main;
				main.startColor = new Color(255/255f, 245/255f, 194/255f, 255/255f);

                var gradient1= new Gradient();
                gradient1.SetKeys(
                    new[] { new GradientColorKey(new Color(255/255f, 245/255f, 194/255f, 255/255f), 0.0f), new GradientColorKey(new Color(255/255f, 255/255f, 255/255f), 1.0f)},
                    new[] { new GradientAlphaKey(1.0f, 0.0f), new GradientAlphaKey(0.0f, 1.0f) }
                );
                var colOverLifeTime= psEffect.colorOverLifetime;
                colOverLifeTime.enabled = true;
                colOverLifeTime.color = gradient1;
                break;
            case (2): // pink tail
                var main1 = psEffect.main;
                main1.startColor = new Color(255/255f, 0/255f, 152/255f, 255/255f);

                var gradient2= new Gradient();
                gradient2.SetKeys(
                    new[] { new GradientColorKey(new Color(255/255f, 0/255f, 152/255f, 1.0f), 0.0f), new GradientColorKey(new Color(255 / 255f, 255 / 255f, 255 / 255f), 1.0f) },
                    new[] { new GradientAlphaKey(1.0f, 0.0f), new GradientAlphaKey(0.0f, 1.0f) }
                );
                var colOverLifeTime2= psEffect.colorOverLifetime;
                colOverLifeTime2.enabled = true;
                colOverLifeTime2.color = gradient2;
       
               break;
            case (3): // brown tail
                var main2 = psEffect.main;
                main2.startColor = new Color(107 / 255f, 48 / 255f, 21 / 255f, 1.0f);

                var gradient3 = new Gradient();
                gradient3.SetKeys(
                   new[] { new GradientColorKey(new Color(107 / 255f, 48 / 255f, 21 / 255f, 1.0f), 0.0f), new GradientColorKey(new Color(255 / 255f, 255 / 255f, 255 / 255f), 1.0f) },
                   new[] { new GradientAlphaKey(1.0f, 0.0f), new GradientAlphaKey(0.0f, 1.0f) }
                );
		
                var colOverLifeTime3= psEffect.colorOverLifetime;
                colOverLifeTime3.enabled = true;
                colOverLifeTime3.color = gradient3;
       
                break;
       }
    }

    
    /// <summary>
    /// Picks one of the other two colours at random, using an integer Random.Range(0, 2) that gives
    /// 0 or 1. Each branch saves the choice, syncs GameManager, plays the matching animation and
    /// recolours the tail. An input other than 1, 2 or 3 does nothing.
    /// </summary>
    public void SetCurrentPlayerAfterRainbow(int currentPlayer){

		if (currentPlayer == 1) {
            int n = Random.Range (0, 2);
            // randomly change color which player doesn't have
            if (n == 0) {
				PlayerPrefs.SetInt ("selectedPlayer",2);
				PlayerPrefs.Save ();
				SetCurrentPlayer ();
                transform.GetChild(0).GetComponent<tk2dSpriteAnimator>().Play("Player2");
                // The psEffect field is replaced with the particle system on the first child's
                // second child.
                psEffect = transform.GetChild(0).GetChild(1).GetComponent<ParticleSystem>();
                changeTailColor(ref psEffect,2);
            } else if (n == 1){
				PlayerPrefs.SetInt ("selectedPlayer",3);
				PlayerPrefs.Save ();
				SetCurrentPlayer ();
                transform.GetChild(0).GetComponent<tk2dSpriteAnimator>().Play("Player3");
                psEffect = transform.GetChild(0).GetChild(1).GetComponent<ParticleSystem>();
                changeTailColor(ref psEffect,3);


            }
		} else if (currentPlayer == 2) {
			// randomly change color which player doesn't have
			int n = Random.Range(0, 2);
			if (n == 0){
				
				PlayerPrefs.SetInt ("selectedPlayer",3);
				PlayerPrefs.Save ();
				SetCurrentPlayer ();
                transform.GetChild(0).GetComponent<tk2dSpriteAnimator>().Play("Player3");
                psEffect = transform.GetChild(0).GetChild(1).GetComponent<ParticleSystem>();
                changeTailColor(ref psEffect,3);
			}
			else if (n == 1){
				PlayerPrefs.SetInt ("selectedPlayer",1);
				PlayerPrefs.Save ();
				SetCurrentPlayer ();
                transform.GetChild(0).GetComponent<tk2dSpriteAnimator>().Play("Player1");
                psEffect = transform.GetChild(0).GetChild(1).GetComponent<ParticleSystem>();
                changeTailColor(ref psEffect,1);
			}
		} else if(currentPlayer == 3){

			int n = Random.Range (0, 2);
			// randomly change color which player doesn't have
			if (n == 0) {
				PlayerPrefs.SetInt ("selectedPlayer",2);
				PlayerPrefs.Save ();
				SetCurrentPlayer ();
                transform.GetChild(0).GetComponent<tk2dSpriteAnimator>().Play("Player2");
                psEffect = transform.GetChild(0).GetChild(1).GetComponent<ParticleSystem>();
                changeTailColor(ref psEffect, 2);
            }
			else if (n == 1){
				PlayerPrefs.SetInt ("selectedPlayer",1);
				PlayerPrefs.Save ();
				SetCurrentPlayer ();
                transform.GetChild(0).GetComponent<tk2dSpriteAnimator>().Play("Player1");
                psEffect = transform.GetChild(0).GetChild(1).GetComponent<ParticleSystem>();
                changeTailColor(ref psEffect, 1);
            }
		}
	}


	/// <summary>
	/// Must be started with StartCoroutine. Each phase changes alpha by deltaTime / f per frame, so
	/// f is roughly the seconds per phase: at f = 0.5 and 60 fps, alpha moves about 0.033 per frame
	/// and takes about 30 frames each way.
	/// </summary>
	public IEnumerator FadeInOutEffect(float f){
		Debug.Log ("JD: fadding");
		sparklesFadeInOut.SetActive (true);
		SpriteRenderer t = sparklesFadeInOut.GetComponent<SpriteRenderer>();
		t.color = new Color (t.color.r, t.color.g, t.color.b, 0f);
		// fade in
		while (t.color.a < 1.0f)
		{
			t.color = new Color(t.color.r, t.color.g, t.color.b, t.color.a + Time.deltaTime / f);
			yield return null;
		}

		// fade out
		while (t.color.a > 0f){
			t.color = new Color(t.color.r, t.color.g, t.color.b, t.color.a - Time.deltaTime / f);
			yield return null;
		}

		// The fade-out loop can stop slightly below zero, so alpha is forced to exactly 0 before
		// the object is hidden.
		t.color = new Color (t.color.r, t.color.g, t.color.b, 0f);
		Debug.Log ("JD closing");
		sparklesFadeInOut.SetActive (false);
	}

	#endregion
}
