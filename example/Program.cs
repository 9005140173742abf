// The start: plays the engine's part. It builds the three scenes as their scene files would hold
// them (sprites are blank placeholders, ids are samples), loads MainMenu and reads typed commands.
using System;
using System.Globalization;
using System.Linq;
using GoogleMobileAds.Api;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The builders below are registered by scene name, and Engine runs one each time that scene is
/// loaded. Each run makes fresh objects, so a reload rebuilds the whole scene except objects marked
/// to be kept.
/// </summary>
static class Program
{
	static void Main ()
	{
		// With the invariant culture, float.Parse in "wait" and the F2 output of "show" both use a
		// dot, whatever the machine's settings.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.scenes ["MainMenu"] = MainMenuScene;
		Engine.scenes ["GamePlay"] = GamePlayScene;
		Engine.scenes ["GameOver"] = GameOverScene;
		// LoadScene only records the name. The Step after it builds MainMenu, wakes its behaviours
		// and runs Start and Update once.
		SceneManager.LoadScene ("MainMenu");
		Engine.Step ();
		string line;
		// Each input line is one command, and the loop ends with the input. A missing argument or
		// an unknown object throws, and the catch below prints the error and goes on.
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			try {
				if (words.Length > 0)
					Command (words);
			} catch (Exception e) {
				Console.WriteLine ("cannot do " + line + ": " + e.Message);
			}
		}
	}

	static void Command (string[] words)
	{
		switch (words [0]) {
		case "tap":
			// The tap only sets a flag. The Step that follows is the one frame in which
			// Input.GetMouseButtonDown(0) is true.
			Engine.Tap ();
			Engine.Step ();
			break;
		case "wait":
			// Seconds become whole frames, so "wait 1" runs 50 Steps when deltaTime is 0.02. "wait
			// 0.005" rounds to 0 frames and a negative time runs none.
			for (int frames = (int)Math.Round (float.Parse (words [1]) / Time.deltaTime); frames > 0; frames--)
				Engine.Step ();
			break;
		case "click":
			// The optional fourth word is turned into the parameter's type, so "1" reaches an int
			// parameter as 1. If a method needs an argument and gets none, the conversion of null
			// throws, and the line is reported as "cannot do".
			if (!Find (words [1]).SendMessage (words [2], words.Length > 3 ? words [3] : null))
				Console.WriteLine ("no method " + words [2] + " on " + words [1]);
			break;
		case "hit":
			// Only the first object is told about the touch, and it receives the second object's
			// Collider. If the second object has no Collider, the method gets null.
			Find (words [1]).SendMessage ("OnTriggerEnter", Find (words [2]).GetComponent<Collider> ());
			break;
		case "leave":
			Find (words [1]).SendMessage ("OnTriggerExit", Find (words [2]).GetComponent<Collider> ());
			break;
		case "nofill":
		case "fill":
			// Both networks change together. The setting only affects later loads, so an ad
			// already loaded or cached stays ready.
			MobileAds.noFill = Chartboost.noFill = words [0] == "nofill";
			break;
		case "show":
			Show ();
			break;
		default:
			Console.WriteLine ("unknown command " + words [0]);
			break;
		}
	}

	static GameObject Find (string name)
	{
		// Throwing here sends a bad name to the loop's catch, which prints it.
		return GameObject.Find (name) ?? throw new ArgumentException ("no object " + name);
	}

	// The scene, the stored values, the player and every active object with its text, picture,
	// sound and place.
	static void Show ()
	{
		Console.WriteLine ("scene " + SceneManager.GetActiveScene ().name);
		Console.WriteLine ("prefs " + string.Join (" ", PlayerPrefs.values.Select (p => p.Key + "=" + p.Value)));
		Bird bird = UnityEngine.Object.FindObjectOfType<Bird> ();
		if (bird != null) {
			Quaternion tilt = bird.imageBird.transform.rotation;
			// Child 0 of Player is Picture and Picture's child 1 is Trail, because GamePlayScene
			// adds them in that order.
			Transform picture = bird.transform.GetChild (0);
			// The tilt is a turn about z: 2·atan2(z, w) in degrees, written as atan2·360/π. For a
			// 30° turn, z = sin 15° and w = cos 15°, so atan2 gives 15° and the line prints 30.0.
			Console.WriteLine ("player height {0:F2} speed {1:F2} tilt {2:F1} clip {3} trail {4}", bird.transform.position.y, bird.GetComponent<Rigidbody> ().velocity.y,
				Math.Atan2 (tilt.z, tilt.w) * 360 / Math.PI, picture.GetComponent<tk2dSpriteAnimator> ().clip, picture.GetChild (1).GetComponent<ParticleSystem> ().startColor);
		}
		// Inactive objects, and every object under an inactive parent, are not listed.
		foreach (GameObject o in Engine.Live ()) {
			string line = "object " + o.path;
			if (o.GetComponent<Text> () != null)
				line += " text " + o.GetComponent<Text> ().text;
			if (o.GetComponent<tk2dTextMesh> () != null)
				line += " alpha " + o.GetComponent<tk2dTextMesh> ().color.a.ToString ("F2");
			// An Image's sprite takes priority, and a SpriteRenderer's is used only when there is
			// no Image.
			Sprite sprite = o.GetComponent<Image> ()?.sprite ?? o.GetComponent<SpriteRenderer> ()?.sprite;
			if (sprite != null)
				line += " sprite " + sprite.name;
			if (o.GetComponent<AudioSource> ()?.isPlaying == true)
				line += " playing";
			// These are local positions, so a child is shown relative to its parent.
			Console.WriteLine (line + " at {0:F2} {1:F2}", o.transform.localPosition.x, o.transform.localPosition.y);
		}
	}

	static GameObject New (string name, GameObject parent = null, bool active = true)
	{
		GameObject o = new GameObject (name, parent);
		// An inactive object cannot be found by name and is not listed by "show" until something
		// activates it.
		o.SetActive (active);
		return o;
	}

	static T New<T> (string name, GameObject parent = null) where T : Component
	{
		// Scene builders run while Engine is building, so these components are not woken here.
		// Engine wakes them all once the builder returns.
		return new GameObject (name, parent).AddComponent<T> ();
	}

	static Text Label (string name, string text, GameObject parent = null)
	{
		Text label = New<Text> (name, parent);
		label.text = text;
		return label;
	}

	static GameObject Trigger (string name, GameObject parent, string tag)
	{
		GameObject o = New (name, parent);
		o.tag = tag;
		// The tag and the Collider let the "hit" and "leave" commands name this object as the
		// thing touched.
		o.AddComponent<Collider> ();
		return o;
	}

	static Sprite Art (string name)
	{
		// The sprite has only a name, which "show" prints.
		return new Sprite { name = name };
	}

	static GameObject[] Objects (params string[] names)
	{
		return names.Select (name => New (name)).ToArray ();
	}

	static void MainMenuScene ()
	{
		New<GameController> ("GameController");
		AdsManager ads = New<AdsManager> ("AdsManager");
		ads.AdmobAppID_Android = "sample-admob-app";
		ads.AdmobBanner_Android = "sample-banner";
		ads.AdmobInterstitial_Android = "sample-interstitial";
		ads.AdmobRewardedVideo_Android = "sample-rewarded-video";
		New<CharboostAdController> ("CharboostAdController");
		New<FacebookManager> ("FacebookManager");
		New<AudioSource> ("SoundManager");
		MainMenu menu = New<MainMenu> ("MainMenu");
		menu.bestScoreGoldText = Label ("Gold", "0").gameObject;
		menu.LoadingText = Label ("LoadingText", "Loading...").gameObject;
		menu.LoadingText.SetActive (false);
		menu.SparkleAnim = New ("SparkleAnim");
		menu.LoadingCandyAnim1 = New ("LoadingCandyAnim1", null, false);
		menu.LoadingCandyAnim2 = New ("LoadingCandyAnim2", null, false);
		menu.LoadingCandyAnim3 = New ("LoadingCandyAnim3", null, false);
		menu.animateObjects = Objects ("Logo", "GoldPanel", "PlayButton", "VideoButton", "LeaderboardButton");
		menu.backgrounds = Objects ("Background1", "Background2", "Background3");
		menu.RewardedObj = New ("RewardedNotice");
		menu.NotRewardedObj = New ("NotRewardedNotice", null, false);
		menu.playerTurn = new[] { Art ("Player1"), Art ("Player2"), Art ("Player3") };
		menu.player = New<Image> ("Player").gameObject;
		menu.sparklesFadeInOut = New<Image> ("Sparkles").gameObject;
		menu.leaderboardAndroid = "sample-leaderboard";
	}

	static void GamePlayScene ()
	{
		GameManager manager = New<GameManager> ("GameManager");
		// GamePlaySoundManager's Awake plays the AudioSource on its own object, so both must share
		// this object.
		New<AudioSource> ("GamePlaySoundManager").gameObject.AddComponent<GamePlaySoundManager> ();
		manager.score_Text = Label ("Score", "0");
		manager.coneSprites = new[] { Art ("cone1"), Art ("cone2"), Art ("cone3") };
		manager.topCones = new SpriteRenderer[4];
		manager.bottomCones = new SpriteRenderer[4];
		manager.topRainbows = new GameObject[4];
		manager.bottomRainbows = new GameObject[4];
		// Each column holds GateN with a Goal trigger, and a top and a bottom cone, each with a
		// hurdle trigger and a hidden rainbow. Names repeat, so a full path such as
		// "cone_top1/hurdle" picks one of them.
		for (int i = 0; i < 4; i++) {
			string column = (i + 1).ToString ();
			GameObject columnObject = New ("Column" + column);
			Trigger ("Goal" + column, New ("Gate" + column, columnObject), "Goal");
			// The out arguments fill the manager's rainbow arrays in the same pass as the cones.
			manager.topCones [i] = Cone ("top", column, columnObject, manager, out manager.topRainbows [i]);
			manager.bottomCones [i] = Cone ("bottom", column, columnObject, manager, out manager.bottomRainbows [i]);
		}
		Bird bird = New<Bird> ("Player");
		bird.gameObject.AddComponent<Rigidbody> ();
		bird.gameObject.AddComponent<AudioSource> ();
		bird.gameObject.AddComponent<Collider> ();
		// The order of children matters to "show", which takes Picture as Player's child 0 and
		// Trail as Picture's child 1.
		bird.imageBird = New ("Picture", bird.gameObject);
		bird.imageBird.AddComponent<tk2dSpriteAnimator> ();
		bird.sparklesFadeInOut = New<SpriteRenderer> ("Sparkles", bird.imageBird).gameObject;
		bird.sparklesFadeInOut.SetActive (false);
		New<ParticleSystem> ("Trail", bird.imageBird);
		bird.candyTail = New ("CandyTail", bird.gameObject);
		// The player writes to the same Text the manager uses for the score.
		bird.score_Text = manager.score_Text;
		Trigger ("ConeRecycler", null, "Untagged").AddComponent<ChangeConeSpriteOnCollision> ();
	}

	static SpriteRenderer Cone (string side, string column, GameObject columnObject, GameManager manager, out GameObject rainbow)
	{
		SpriteRenderer cone = New<SpriteRenderer> ("cone_" + side + column, columnObject);
		// Every cone starts with the first sprite until it is recycled.
		cone.sprite = manager.coneSprites [0];
		Trigger ("hurdle", cone.gameObject, "hurdle");
		rainbow = Trigger ("rainbow_" + side + column, cone.gameObject, "rainbow");
		// The rainbow starts hidden, so it cannot be found by name until a SetActive…Rainbow call
		// shows it.
		rainbow.SetActive (false);
		return cone;
	}

	static void GameOverScene ()
	{
		GameOver over = New<GameOver> ("GameOver");
		over.gameOver_Score = Label ("Score", "");
		over.gameOver_HighScore = Label ("BestScore", "");
		over.rewardedGoldText = Label ("Gold", "");
		over.scoopGUI = New ("Scoop");
		over.colliders = New ("Colliders", over.scoopGUI);
		// The third argument makes this a user interface object with a RectTransform. It starts
		// off to the side at x = 1500.
		over.endScreenGUI = new GameObject ("EndScreen", null, true);
		over.endScreenGUI.transform.localPosition = new Vector3 (1500f, 0f, 0f);
		over.ReviveObj = New ("ReviveNotice", over.endScreenGUI);
		// Each "Not" notice starts hidden while the notice it pairs with is shown.
		over.NotReviveObj = New ("NotReviveNotice", over.endScreenGUI, false);
		over.RewardedObj = New ("RewardedNotice", over.endScreenGUI);
		over.NotRewardedObj = New ("NotRewardedNotice", over.endScreenGUI, false);
		over.backgrounds = Objects ("Background1", "Background2", "Background3");
		over.leaderboardAndroid = "sample-leaderboard";
		New<tk2dTextMesh> ("GameOverText").gameObject.AddComponent<FadeOut> ();
	}
}
