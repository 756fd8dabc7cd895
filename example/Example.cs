// The start: does Unity's part for the game's scripts. It builds each scene from the project's
// classes, as Unity's scene files would, reads commands from standard input as the player's
// input, runs frames on the engine stand-in in stubs/ and prints the screen after each command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ProgressBar;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Example
{
	/// <summary>
	/// Seconds per frame before Engine.Frame scales by Time.timeScale; one second is Frames(1) = 50
	/// frames.
	/// </summary>
	public const float step = 0.02f;
	const string packageName = "com.example.airplane";
	// The buttons of the current screen and what their OnClick calls.
	static Dictionary<GameObject, Action> buttons = new Dictionary<GameObject, Action> ();
	static bool built;

	static void Main ()
	{
		// Must come before the first frame, which calls Engine.BuildScene without a null check
		// once a level is pending.
		Register ();
		Application.LoadLevel (0);
		Run (step);
		Console.Write (Show ());
		string line;
		// Ends at end of input, where ReadLine gives null, or after a script calls
		// Application.Quit.
		while (!Application.hasQuit && (line = Console.ReadLine ()) != null) {
			Command (line);
			Console.Write (Show ());
		}
	}

	public static void Register ()
	{
		Engine.BuildScene = Build;
	}

	public static void Command (string line)
	{
		// A blank line gives no words, so FirstOrDefault is null, nothing runs and Main still
		// prints the screen.
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (words.FirstOrDefault ()) {
			case null:
				break;
			case "wait":
				Run (Number (words[1]));
				break;
			// A bare key throws at words[1] and prints the usage; key with another word falls to
			// the default case.
			case "key" when words[1] == "escape":
				// Engine.Frame clears keyDown at its end, so GetKeyDown sees Escape in one frame
				// only.
				Input.keyDown = KeyCode.Escape;
				Run (step);
				break;
			case "tap":
				Input.mousePosition = new Vector3 (Number (words[1]), Number (words[2]), 0);
				// Every frame clears mouseHeld, so it is set before each one: tap 10 20 0.5 holds
				// for 25 frames, then releases in one more.
				for (int i = Frames (words.Length > 3 ? Number (words[3]) : step); i > 0; i--) {
					Input.mouseHeld = true;
					Engine.Frame (step);
				}
				Input.mouseUp = true;
				Run (step);
				break;
			case "press":
			case "release":
				// Find sees only active objects, and one without a GameButton gives null too, so
				// both print the same message.
				GameButton button = GameObject.Find (words[1])?.GetComponent<GameButton> ();
				if (button == null) {
					Console.WriteLine ("no game button " + words[1]);
				} else if (words[0] == "press") {
					button.OnPointerDown (new PointerEventData ());
				} else {
					button.OnPointerUp (new PointerEventData ());
				}
				Run (step);
				break;
			case "click":
				GameObject clicked = GameObject.Find (words[1]);
				// Find skips inactive objects, so a button under a hidden panel cannot be clicked
				// until the panel and its parents are active.
				if (clicked != null && buttons.ContainsKey (clicked)) {
					buttons[clicked] ();
				} else {
					Console.WriteLine ("no button " + words[1]);
				}
				Run (step);
				break;
			default:
				Console.WriteLine ("unknown command: " + line);
				break;
			}
		} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException) {
			Console.WriteLine ("commands: wait SECONDS, key escape, tap X Y [SECONDS], press NAME, release NAME, click NAME");
		}
	}

	static float Number (string word)
	{
		return float.Parse (word, CultureInfo.InvariantCulture);
	}

	static int Frames (float seconds)
	{
		// Rounds to whole frames, never fewer than one: 0.5 / 0.02 gives 25, and 0 or a negative
		// time gives 1.
		return Math.Max (1, (int)Math.Round (seconds / step));
	}

	static void Run (float seconds)
	{
		for (int i = Frames (seconds); i > 0 && !Application.hasQuit; i--) {
			Engine.Frame (step);
		}
		// A scene built at a frame's end wakes in the next one, before the screen shows it.
		if (built) {
			built = false;
			Engine.Frame (step);
		}
	}

	public static string Show ()
	{
		// Lists the scene index, then one line per object active through all its parents, in
		// Engine.objects order, which is creation order.
		List<string> lines = new List<string> { "scene " + Application.loadedLevel };
		foreach (GameObject go in Engine.objects.Where (go => go.activeInHierarchy)) {
			List<string> parts = new List<string> { "  " + go.name };
			// A missing component or sprite gives null; the join below drops nulls and empty
			// strings, so a bare object shows only its name.
			parts.Add (go.GetComponent<Text> ()?.text);
			parts.Add (go.GetComponent<GUIText> ()?.text);
			parts.Add (go.GetComponent<SpriteRenderer> ()?.sprite?.name);
			parts.Add (go.GetComponent<ProgressBarBehaviour> ()?.Value.ToString (CultureInfo.InvariantCulture));
			if (go.GetComponent<AudioSource> ()?.isPlaying == true) {
				parts.Add ("playing");
			}
			Rigidbody body = go.GetComponent<Rigidbody> ();
			if (body != null && !body.velocity.Equals (Vector3.zero)) {
				parts.Add ("velocity " + body.velocity);
			}
			if (go.GetComponent<AirPlane> () != null || go.GetComponent<Camera> () != null) {
				// Vector3.ToString keeps at most two decimals: one boosted frame at speed 10,
				// unrotated, moves the plane from (0, 2, 0) to (0, 2, 0.2).
				parts.Add ("at " + go.transform.position);
			}
			lines.Add (string.Join (" ", parts.Where (p => !string.IsNullOrEmpty (p))));
		}
		return string.Join ("\n", lines) + "\n";
	}

	static void Build (int scene)
	{
		// Engine.Frame has just destroyed the old scene's root objects, except those kept by
		// DontDestroyOnLoad, so their click actions go too.
		buttons.Clear ();
		built = true;
		// Indexes 0 to 3 have their own layouts and every higher one builds the same Level;
		// Engine.Frame loads only indexes of 0 or more.
		switch (scene) {
		case 0:
			Add<SplashScreen> ("SplashScreen").splashImage = Make ("splashImage", null, false);
			break;
		case 1:
			Menu ();
			break;
		case 2:
			Map ();
			break;
		case 3:
			Add<LoadLevelMenu> ("LoadLevelMenu").loadingImage = Make ("loadingImage", null, false);
			break;
		default:
			Level ();
			break;
		}
	}

	/// <summary>
	/// An inactive object, and all under it, is skipped by Find, Show, Update and physics until
	/// activated.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject (name);
		go.transform.parent = parent?.transform;
		go.SetActive (active);
		return go;
	}

	/// <summary>
	/// The component's Awake and Start wait for a later frame, so fields set right after Add, such
	/// as splashImage, are in place for them.
	/// </summary>
	static T Add<T> (string name, GameObject parent = null) where T : Component, new()
	{
		return Make (name, parent).AddComponent<T> ();
	}

	static void Button (string name, GameObject parent, Action onClick)
	{
		buttons[Make (name, parent)] = onClick;
	}

	static Sprite Blank (string name)
	{
		return new Sprite { name = name };
	}

	static void Menu ()
	{
		LoadLevelMenu menu = Add<LoadLevelMenu> ("LoadLevelMenu");
		menu.loadingImage = Make ("loadingImage", null, false);
		GoogleAnalyticsMainMenu analytics = Add<GoogleAnalyticsMainMenu> ("GoogleAnalyticsMainMenu");
		PlayBackGroundMusic music = Add<PlayBackGroundMusic> ("music");
		music.backgroundAudioMenu = music.gameObject.AddComponent<AudioSource> ();
		music.backgroundAudioMenu.clip = new AudioClip { name = "music" };
		Button ("play", null, () => menu.loadLevel (2));
		Button ("rate", null, () => analytics.rateThisApp (packageName));
		Button ("sound-off", null, () => PlayBackGroundMusic.Instance.stopAudio ());
		Button ("sound-on", null, () => PlayBackGroundMusic.Instance.startAudio ());
		Button ("quit", null, menu.quitGame);
	}

	// Level N stands at (2N, 0) on the map.
	static void Map ()
	{
		Camera camera = Add<Camera> ("camera");
		camera.transform.position = new Vector3 (0, 0, -10);
		camera.gameObject.AddComponent<CameraControls> ().defaultPosition = camera.transform.position;
		LevelSelectionLogic map = Add<LevelSelectionLogic> ("LevelSelectionLogic");
		LevelSettings settings = new LevelSettings {
			LevelUnlocked = Blank ("LevelUnlocked"), LevelLocked = Blank ("LevelLocked"),
			OneStar = Blank ("OneStar"), TwoStars = Blank ("TwoStars"), ThreeStars = Blank ("ThreeStars")
		};
		// Only Level1 starts unlocked; each Stars object is a child of its level.
		for (int i = 1; i <= 4; i++) {
			SpriteRenderer level = Add<SpriteRenderer> ("Level" + i);
			level.transform.position = new Vector3 (2 * i, 0, 0);
			map.levelList.Add (new LevelList {
				LevelObject = level, Stats = Add<SpriteRenderer> ("Stars" + i, level.gameObject),
				LevelIndex = i, unlocked = i == 1, levelSettings = settings
			});
		}
		map.loadingImage = Make ("loadingImage", null, false);
	}

	// The plane at (0, 2, 0) flies along +z toward three zombies standing on the ground.
	static void Level ()
	{
		// Everything under the panel starts hidden: retry, next, menu and rate can be clicked only
		// once it is active, continue only once LevelPause is too.
		GameObject panel = Make ("LevelCompleteImage", null, false);
		GameObject fail = Make ("LevelCompleteImageFail", panel, false);
		GameObject complete = Make ("LevelCompleteImageComplete", panel, false);
		Add<Text> ("NewHighScore", complete);
		GameObject pause = Make ("LevelPause", panel, false);
		Add<Text> ("SeasonLevelText", pause);
		GameObject loading = Make ("loadingImage", null, false);

		GameManager manager = Add<GameManager> ("GameManager");
		Add<GUIText> ("hiscore", manager.gameObject);
		Add<GUIText> ("score", manager.gameObject);
		manager.LevelCompleteImage = panel;
		manager.LevelCompleteImageFail = fail;
		manager.LevelCompleteImageComplete = complete;
		manager.LevelPause = pause;
		manager.loadingImage = loading;
		manager.zombieBar = Add<ProgressBarBehaviour> ("zombieBar");
		manager.healthBar = Add<ProgressBarBehaviour> ("healthBar");
		manager.ammoBar = Add<ProgressRadialBehaviour> ("ammoBar");
		manager.ammoBar.transform.position = new Vector3 (0, 100, 0);

		AirPlane plane = Add<AirPlane> ("plane");
		plane.transform.position = new Vector3 (0, 2, 0);
		Shooter shooter = plane.gameObject.AddComponent<Shooter> ();
		shooter.muzzles = Make ("muzzles", plane.gameObject).transform;
		shooter.fireAudioSource = plane.gameObject.AddComponent<AudioSource> ();
		shooter.fireSound = new AudioClip { name = "fire" };
		shooter.engineSound = new AudioClip { name = "engine" };
		shooter.impactprefab = Make ("impact", null, false).AddComponent<Explosion> ().transform;
		shooter.blood = Make ("blood", null, false);
		shooter.blood.AddComponent<PiecesForce> ();
		// << binds tighter than |, so this is 256 | 512 = 768, the zombies' layer 8 and the
		// ground's layer 9.
		shooter.mask = 1 << 8 | 1 << 9;
		PlayerTarget target = plane.gameObject.AddComponent<PlayerTarget> ();

		Camera camera = Add<Camera> ("camera");
		camera.transform.position = new Vector3 (0, 5, -5);
		camera.gameObject.AddComponent<SmoothFollow> ().target = plane.transform;
		Add<GameButton> ("fire").isBulletFireButton = true;
		Add<GameButton> ("boost").isBoostButton = true;
		PausePlay pausePlay = Add<PausePlay> ("PausePlay");
		pausePlay.LevelCompleteImage = panel;
		pausePlay.LevelPause = pause;
		LoadLevelMenu menu = Add<LoadLevelMenu> ("LoadLevelMenu");
		menu.loadingImage = loading;
		Button ("continue", pause, pausePlay.continuePlay);
		Button ("retry", panel, menu.reLoadThisLevel);
		Button ("next", panel, menu.loadNextLevel);
		Button ("menu", panel, menu.loadMenu);
		Button ("rate", panel, () => manager.rateThisApp (packageName));

		// Centre (0, -0.5, 50) and size (100, 1, 200) span x -50 to 50, y -1 to 0 and z -50 to
		// 150.
		Collider ground = Add<Collider> ("ground");
		ground.gameObject.layer = 9;
		ground.transform.position = new Vector3 (0, -0.5f, 50);
		ground.size = new Vector3 (100, 1, 200);
		GameObject popScore = Make ("popScore", null, false);
		popScore.AddComponent<PopScoreScript> ();
		for (int i = 1; i <= 3; i++) {
			Enemy zombie = Add<Enemy> ("zombie" + i);
			zombie.tag = "enemy";
			zombie.gameObject.layer = 8;
			// Zombies at z 9, 13 and 17; each 2 by 2 by 1 box spans y 0 to 2, level with the
			// plane's height.
			zombie.transform.position = new Vector3 (0, 1, 5 + 4 * i);
			zombie.gameObject.AddComponent<Collider> ().size = new Vector3 (2, 2, 1);
			zombie.gameObject.AddComponent<Rigidbody> ();
			// All share the plane's PlayerTarget: zombie1 starts sqrt(1 + 81) ≈ 9.06 away, inside
			// the default attack range of 10; zombie2, about 13.04, is outside.
			zombie.target = target;
			zombie.popScore = popScore;
		}
	}
}
