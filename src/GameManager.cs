/*
 * Runs one level: Start resets the shared LevelDetails counters, fills the ammo, health and enemy
 * bars, and requests banner and interstitial ads. The public SetLife, SetAmmo, SetZombieDeath and
 * SetScore methods drive the bars and score text. Update watches remaining enemies and lives, and
 * on a win or loss freezes time, shows the result panel and the interstitial if loaded. Escape
 * pauses or resumes during play and returns to the season menu afterwards; OnDestroy releases the
 * ads and unfreezes time.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using System;
using Assets.Scripts;
using Random = UnityEngine.Random;
using ProgressBar;

public class GameManager : MonoBehaviour
{
	int[] magzine = { 3, 4, 3, 4 };
	public GameObject LevelCompleteImage;
	public GameObject LevelCompleteImageFail;
	public GameObject LevelCompleteImageComplete;
	public GameObject LevelPause;
	public GameObject loadingImage;
		
	private BannerView adMobBannerView;
	private AdRequest adMobBannerRequest;
	private AdRequest adMobInterstitialRequest;
	private InterstitialAd adMobInterstitial;

	public ProgressBarBehaviour zombieBar;
	public ProgressRadialBehaviour ammoBar;
	public ProgressBarBehaviour healthBar;

	/// <summary>
	/// Starting life count, captured in Start so each SetLife step is a fixed share of the starting
	/// lives.
	/// </summary>
	int o_health = 5;

    public static GameManager Instance = null;
	
	private int m_score;
	/// <summary>
	/// Static, but reloaded from Data.GetHighScore in each Start, then raised by SetScore for
	/// display.
	/// </summary>
	private static int m_hiscore;

	private int bulletsRemaining;

	private GUIText txt_hiscore;
	private GUIText txt_score;

	private float ammoBarStartingYPos;
	private int currentGameState = Constants.PLAYING;

	/// <summary>
	/// Sends message to android for our app urlS
	/// </summary>
	/// <param name="appName"></param> bundle ID of android app
	public void rateThisApp (string appName)
	{
		// Opens the store page through JNI by starting an ACTION_VIEW intent from Unity's current
		// activity, so it works only on Android.
		AndroidJavaClass uriClass = new AndroidJavaClass ("android.net.Uri");
		AndroidJavaObject uri = uriClass.CallStatic<AndroidJavaObject> ("parse", "market://details?id=" + appName + "&utm_source=app&utm_medium=moregames&utm_campaign=" + Constants.APP_NAME);
		AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
		AndroidJavaObject intent = new AndroidJavaObject ("android.content.Intent", intentClass.GetStatic<string> ("ACTION_VIEW"),
			                           uri);
		AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
		currentActivity.Call ("startActivity", intent);
	}  

	public void HandleAdLoaded(object sender, EventArgs args)
	{
		// Offset from the Y captured in Start rather than the current Y, so repeated load events
		// do not keep lowering the bar.
		float yPos = ammoBarStartingYPos - 90;
		ammoBar.transform.position = new Vector3(ammoBar.transform.position.x,yPos,ammoBar.transform.position.z);
	}
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
	}

	void Start ()
	{
		currentGameState = Constants.PLAYING;

		// Statics survive scene loads, so the enemy counters, level score and reload flag are reset
		// for each level.
		Data.SetLevelScore (-Data.GetLevelScore ());
		LevelDetails.enemeyAlive = 0;
		LevelDetails.totalEnemy = 0;
		// Instance is set here, not in Awake, so it is null or stale until this Start runs.
		Instance = this;
		o_health = LevelDetails.playerLife;
		LevelDetails.reload = false;

		LevelDetails.gunSelect (1);
		// gunSelect(1) sets a 60-round clip, so the bar and counter both start at 60.
		ammoBar.Value = LevelDetails.gunBulletsReload;
		bulletsRemaining = LevelDetails.gunBulletsReload;
		healthBar.Value = 100;
		zombieBar.Value = 100;
		ammoBarStartingYPos = ammoBar.transform.position.y;
   
		txt_hiscore = transform.Find ("hiscore").GetComponent<GUIText> ();

		m_hiscore = Data.GetHighScore ();
		txt_hiscore.text = "High Score " + m_hiscore;

		txt_score = transform.Find ("score").GetComponent<GUIText> ();

        
		adMobBannerView = new BannerView(Constants.AdMobBannerTopID, AdSize.Banner, AdPosition.TopRight);
		adMobBannerRequest = new AdRequest.Builder().Build();
			
		adMobBannerView.LoadAd(adMobBannerRequest);	
		// Register for ad events.
		this.adMobBannerView.OnAdLoaded += this.HandleAdLoaded;
		this.adMobBannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
			
		adMobInterstitial = new InterstitialAd (Constants.AdMobInterstitialID);
		adMobInterstitialRequest = new AdRequest.Builder().Build();
		adMobInterstitial.LoadAd(adMobInterstitialRequest);
	}
	

	void Update ()
	{
		// The state guard makes each outcome run once; the win branch is tested first, so it takes
		// priority when both hold, and a true reload flag holds off the win.
		if (LevelDetails.enemeyAlive<=0 && currentGameState != Constants.WON && !LevelDetails.reload) {
			
			currentGameState = Constants.WON;
			// Bonus: SetScore(2000) runs once per remaining life, so 3 lives give three calls.
			for (int i=0; i<LevelDetails.playerLife; i++) {
				SetScore (2000);
			}
			Data.SaveStars (true, 3);
			LevelCompleteImage.SetActive (true);
			LevelCompleteImageComplete.SetActive (true);
			if (Data.GetLevelScore () > Data.GetHighScore ()){
				// GameObject.Find sees only active objects, so this lookup relies on the panels
				// activated just above.
				Text newHighScore = GameObject.Find ("NewHighScore").GetComponent<Text> ();
				newHighScore.text = Data.GetLevelScore() + "\nNew High Score";
			} else {
				GameObject newHighScore = GameObject.Find ("NewHighScore");
				if (newHighScore != null){
				if (newHighScore.activeSelf){
						newHighScore.SetActive (false);
					}
				}
			}
			// Saved after the comparison with the stored best.
			Data.SaveHighScore (true);

			// Zero timescale halts physics and scaled time; OnDestroy restores it so the next
			// scene is not frozen.
			Time.timeScale = 0;
			adMobBannerView.Hide ();
            
			if (adMobInterstitial.IsLoaded ()) {
				adMobInterstitial.Show ();
			}

		} else  if (LevelDetails.playerLife <=0 && currentGameState != Constants.LOST) {
			
			currentGameState = Constants.LOST;
			LevelCompleteImage.SetActive (true);
			LevelCompleteImageFail.SetActive (true);

			Time.timeScale = 0;
			adMobBannerView.Hide ();
			if (adMobInterstitial.IsLoaded ()) {
				adMobInterstitial.Show ();
			}
		}
	}

	void LateUpdate ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (currentGameState == Constants.PLAYING) {
				if (Time.timeScale != 0) {
					LevelCompleteImage.SetActive (true);
					LevelPause.SetActive (true);
					GameObject.Find ("SeasonLevelText").GetComponent<Text> ().text = "S " + LevelDetails.gameToughLevel + " - L " + LevelDetails.gameLevel;
					Time.timeScale = 0;
				} else if (Time.timeScale == 0) {
					Time.timeScale = 1;
					LevelPause.SetActive (false);
					LevelCompleteImage.SetActive (false);
				}
			} else {
				// After a win or loss, Escape shows the loading image and loads the season menu
				// scene set by the level selection screen.
				LevelCompleteImage.SetActive (true);
				loadingImage.SetActive (true);
				if (PlayBackGroundMusic.Instance != null) {
					PlayBackGroundMusic.Instance.startAudio();
				}
				Application.LoadLevel (LevelDetails.season_menu);
			}
		}
	}
	void OnDestroy(){

		adMobBannerView.Destroy();
		adMobInterstitial.Destroy();
		Time.timeScale = 1;
	}
	
	public void SetScore (int score)
	{
		Data.SetLevelScore (score);
		m_score = Data.GetLevelScore ();
		if (m_score >= m_hiscore) {
			m_hiscore = m_score;
			txt_hiscore.text = "High Score " + m_hiscore;
		}
		txt_score.text = "Score " + m_score;

	}
	
	public void SetAmmo (int ammo)
	{
		// With a 60-round clip, 2 left and ammo 5, the counter goes to -3, then to 60 - 3 = 57.
		bulletsRemaining -= ammo;
		// Reaching zero or below uses one magazine and refills the bar to a full clip, less any overshoot.
		if (bulletsRemaining <= 0) {
			magzine [0]--;
			ammoBar.Value = LevelDetails.gunBulletsReload;
			bulletsRemaining = LevelDetails.gunBulletsReload + bulletsRemaining;
		}
		ammoBar.DecrementValue (ammo);
	}

	public void SetLife (int life)
	{
		// Integer division: 15 starting lives give a step of 6, and 5 lives give a step of 20.
		healthBar.DecrementValue (100/o_health);

	}
	public void SetZombieDeath ()
	{
		LevelDetails.enemeyAlive--;
		// Exact zero snaps the bar empty, absorbing rounding: with 3 enemies each kill removes 33,
		// and the last sets 0 instead of leaving 1.
		if (LevelDetails.enemeyAlive==0) {
			zombieBar.Value = 0;
		} else {
			zombieBar.DecrementValue (100 / LevelDetails.totalEnemy);
		}
	}


}
