/*
 * Plays the game end to end through its scenes. Each test resets shared state in the constructor,
 * loads a scene by index and then drives it with text commands such as wait, tap, press, release,
 * key and click passed to Example.Command. It then asserts on named scene objects, saved
 * preferences, the loaded level index and captured console output. The static helpers only wrap
 * lookups by object name and component.
 */
using System;
using System.IO;
using System.Linq;
using ProgressBar;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each job as a player runs it: the example's scenes, driven by its commands.
public class JobTests
{
	/// <summary>
	/// Collects everything written to the console. The ad and store tests search its whole text,
	/// and because xUnit builds a new instance per test, the text holds only the current test's
	/// output.
	/// </summary>
	StringWriter output = new StringWriter ();

	public JobTests ()
	{
		// Preferences and the quit flag are reset before Register runs, so stars and scores saved
		// by an earlier test don't carry over.
		Console.SetOut (output);
		PlayerPrefs.DeleteAll ();
		Application.hasQuit = false;
		Example.Register ();
	}

	static void Load (int scene)
	{
		Application.LoadLevel (scene);
		// The short 0.02 wait lets the new scene advance before the test looks at its objects.
		Example.Command ("wait 0.02");
	}

	static void PlayLevelOne ()
	{
		// Scene 2 is the level map, and the tap at 2 0 selects level one. The pause test shows
		// that this loads scene 4, which is 3 + level as set by setSeasonLevel.
		Load (2);
		Example.Command ("tap 2 0");
	}

	static GameObject Find (string name)
	{
		return GameObject.Find (name);
	}

	static string SpriteOf (string name)
	{
		return Find (name).GetComponent<SpriteRenderer> ().sprite.name;
	}

	static float Bar (string name)
	{
		return Find (name).GetComponent<ProgressBarBehaviour> ().Value;
	}

	static int Playing ()
	{
		// Only objects named music with a playing AudioSource count. For an object without an
		// AudioSource, ?. yields null, and == true treats that as not playing.
		return Engine.objects.Count (go => go.GetComponent<AudioSource> ()?.isPlaying == true && go.name == "music");
	}

	[Fact]
	public void SplashGoesToTheMenuAfterASecondAndASecondVisitQuits ()
	{
		// The splash must still be scene 0 at about 0.92 seconds and scene 1 by about 1.12.
		// Loading it a second time sets hasQuit.
		Load (0);
		Assert.NotNull (Find ("splashImage"));
		Example.Command ("wait 0.9");
		Assert.Equal (0, Application.loadedLevel);
		Example.Command ("wait 0.2");
		Assert.Equal (1, Application.loadedLevel);
		Assert.False (Application.hasQuit);
		Load (0);
		Assert.True (Application.hasQuit);
	}

	[Fact]
	public void MapShowsSavedStarsAndLoadsOnlyATapOnAnUnlockedLevel ()
	{
		// Level one of season 2 is saved as finished with two stars. The map must show TwoStars on
		// it, unlock only level 2, and keep level 3 locked with no Stars3 object.
		PlayerPrefsX.SetBool ("isFinishedS2L1", true);
		PlayerPrefs.SetInt ("startsCountS2L1", 2);
		Load (2);
		Assert.Equal ("TwoStars", SpriteOf ("Stars1"));
		Assert.Equal ("LevelUnlocked", SpriteOf ("Level2"));
		Assert.Equal ("LevelLocked", SpriteOf ("Level3"));
		Assert.Null (Find ("Stars3"));
		// Neither of these taps leaves the map, while the plain tap at 4 0 on the unlocked level
		// two loads its scene 5.
		Example.Command ("tap 4 0 0.3");
		Example.Command ("tap 6 0");
		Assert.Equal (2, Application.loadedLevel);
		Example.Command ("tap 4 0");
		Assert.Equal (5, Application.loadedLevel);
		Load (2);
		Example.Command ("key escape");
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void LevelWonByHoldingFireThenAReplayThatScoresLess ()
	{
		PlayLevelOne ();
		Example.Command ("press fire");
		Example.Command ("wait 20");
		// With playerLife at 15, the expected best is 300 + 2000 * 15 = 30300.
		int best = 3 * 100 + 2000 * LevelDetails.playerLife;
		Assert.Equal ("Score " + best, Find ("score").GetComponent<GUIText> ().text);
		Assert.Equal (0, Bar ("zombieBar"));
		// startsCountS2L1 holds the star count, which rises to 3 after this win.
		Assert.Equal (3, PlayerPrefs.GetInt ("startsCountS2L1"));
		Assert.Equal (best, Data.GetHighScore ());
		Assert.NotNull (Find ("LevelCompleteImageComplete"));
		Assert.Equal (best + "\nNew High Score", Find ("NewHighScore").GetComponent<Text> ().text);
		Assert.Contains ("AdMob interstitial ca-app-pub-3940256099942544/1033173712 shown", output.ToString ());

		Example.Command ("release fire");
		Example.Command ("click retry");
		// Retry resets the level score to 0. After a 10-second delay before firing, the replay
		// must score between 1 and best - 1, keep the high score at best, and show no NewHighScore
		// object.
		Assert.Equal (0, Data.GetLevelScore ());
		Example.Command ("wait 10");
		Example.Command ("press fire");
		Example.Command ("wait 20");
		Assert.InRange (Data.GetLevelScore (), 1, best - 1);
		Assert.Equal (best, Data.GetHighScore ());
		Assert.NotNull (Find ("LevelCompleteImageComplete"));
		Assert.Null (Find ("NewHighScore"));

		// Escape from the finished level returns to map scene 2, which now shows three stars on
		// level one.
		Example.Command ("key escape");
		Assert.Equal (2, Application.loadedLevel);
		Assert.Equal ("ThreeStars", SpriteOf ("Stars1"));
		Assert.Equal ("LevelUnlocked", SpriteOf ("Level2"));
	}

	[Fact]
	public void LevelLostToTheZombiesAttacks ()
	{
		PlayLevelOne ();
		Example.Command ("wait 5.5");
		// Expected health is 100 - 5 * 6 = 70 after 5.5 seconds and 100 - 15 * 6 = 10 after
		// another 10. Only the second check requires the fail image and a timeScale of 0.
		Assert.Equal (100 - 5 * 6, Bar ("healthBar"));
		Assert.Null (Find ("LevelCompleteImageFail"));
		Example.Command ("wait 10");
		Assert.Equal (100 - 15 * 6, Bar ("healthBar"));
		Assert.NotNull (Find ("LevelCompleteImageFail"));
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void PauseWithTheBackKeyAndContinueRetryNextAndMenu ()
	{
		PlayLevelOne ();
		Example.Command ("key escape");
		// Escape pauses by setting timeScale to 0, and continue restores it to 1.
		Assert.Equal (0, Time.timeScale);
		Assert.Equal ("S 1 - L 1", Find ("SeasonLevelText").GetComponent<Text> ().text);
		Example.Command ("click continue");
		Assert.Equal (1, Time.timeScale);
		Assert.Null (Find ("LevelCompleteImage"));
		// Two further escapes open and close the pause again, so LevelPause is gone.
		Example.Command ("key escape");
		Example.Command ("key escape");
		Assert.Null (Find ("LevelPause"));
		Example.Command ("key escape");
		Example.Command ("click retry");
		// Retry reloads level one's scene 4 with no pause panel, next loads scene 5, and menu
		// returns to the map.
		Assert.Equal (4, Application.loadedLevel);
		Assert.Null (Find ("LevelPause"));
		Example.Command ("key escape");
		Example.Command ("click next");
		Assert.Equal (5, Application.loadedLevel);
		Example.Command ("key escape");
		Example.Command ("click menu");
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void RateOpensTheStorePageOfThePackage ()
	{
		Load (1);
		Example.Command ("click rate");
		Assert.Contains ("startActivity(android.content.Intent(android.content.Intent.ACTION_VIEW, android.net.Uri.parse(market://details?id=com.example.airplane&utm_source=app&utm_medium=moregames&utm_campaign=AirPlane)))", output.ToString ());
	}

	[Fact]
	public void MusicPlaysOnceAcrossScenesAndStopsAndStarts ()
	{
		// Going from scene 1 to 2 and back to 1 must leave exactly one playing music object rather
		// than one per visit.
		Load (1);
		Load (2);
		Load (1);
		Assert.Equal (1, Playing ());
		Example.Command ("click sound-off");
		Assert.Equal (0, Playing ());
		Example.Command ("click sound-on");
		Assert.Equal (1, Playing ());
	}

	[Fact]
	public void BoostMovesThePlaneAndTheCameraFollows ()
	{
		PlayLevelOne ();
		float camera = Find ("camera").transform.position.z;
		Example.Command ("press boost");
		Example.Command ("wait 1");
		Example.Command ("release boost");
		float plane = Find ("plane").transform.position.z;
		Example.Command ("wait 1");
		// One second of boost must bring the plane to z between 9.5 and 10.5. It must not move in
		// the second after release, and the camera must end between its start + 9 and the plane's
		// z.
		Assert.InRange (plane, 9.5f, 10.5f);
		Assert.Equal (plane, Find ("plane").transform.position.z);
		Assert.InRange (Find ("camera").transform.position.z, camera + 9, plane);
	}

	[Fact]
	public void ImpactAndBloodPushBodiesInTheirRadiusAndTheScorePopsUp ()
	{
		PlayLevelOne ();
		Shooter shooter = Find ("plane").GetComponent<Shooter> ();
		// An impact at z 6 and blood at z 16 must push zombie1 and zombie3 forward in z and
		// zombie2 back, with zombie1 given no x velocity.
		UnityEngine.Object.Instantiate (shooter.impactprefab, new Vector3 (0, 1, 6), Quaternion.identity);
		UnityEngine.Object.Instantiate (shooter.blood, new Vector3 (0, 1, 16), Quaternion.identity);
		Example.Command ("wait 0.02");
		Assert.True (Find ("zombie1").GetComponent<Rigidbody> ().velocity.z > 0);
		Assert.True (Find ("zombie2").GetComponent<Rigidbody> ().velocity.z < 0);
		Assert.True (Find ("zombie3").GetComponent<Rigidbody> ().velocity.z > 0);
		Assert.Equal (0, Find ("zombie1").GetComponent<Rigidbody> ().velocity.x);

		Enemy zombie = Find ("zombie1").GetComponent<Enemy> ();
		// A score popped at the origin must rise to y 0.5–0.6 within half a second and be
		// destroyed by 0.8 seconds.
		UnityEngine.Object.Instantiate (zombie.popScore, Vector3.zero, Quaternion.identity);
		Example.Command ("wait 0.5");
		Assert.InRange (Find ("popScore(Clone)").transform.position.y, 0.5f, 0.6f);
		Example.Command ("wait 0.3");
		Assert.Null (Find ("popScore(Clone)"));
	}

	[Fact]
	public void ALoadedBannerMovesTheAmmoBarDownAndTheBarRefillsWhenTheClipIsEmptied ()
	{
		PlayLevelOne ();
		// With a banner shown, the ammo bar's y is expected at 100 - 90 = 10.
		Assert.Equal (100 - 90, Find ("ammoBar").transform.position.y);
		Assert.Contains ("AdMob banner ca-app-pub-3940256099942544/6300978111 shown", output.ToString ());
		// After 60 single shots, 60 being gun 1's clip size in RuleTests, the bar reads 60 - 1 =
		// 59 rather than 0.
		for (int shot = 0; shot < 60; shot++)
			GameManager.Instance.SetAmmo (1);
		Assert.Equal (60 - 1, Bar ("ammoBar"));
	}
}
