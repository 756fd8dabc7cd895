using UnityEngine;
using System;
using Assets.Scripts;

/// <summary>
/// Menu-side store link; opens the same Play Store page as GameManager.rateThisApp.
/// </summary>
public class GoogleAnalyticsMainMenu : MonoBehaviour
{
	public string levelTitle;

	// Use this for initialization
	void Start ()
	{
			
	}

	/// <summary>
	/// Sends message to android for our app urlS
	/// </summary>
	/// <param name="appName"></param> bundle ID of android app
	public void rateThisApp (string appName)
	{
		AndroidJavaClass uriClass = new AndroidJavaClass ("android.net.Uri");
		// appName is concatenated as is, so it must be a bare package name; the campaign tag comes
		// from Constants.APP_NAME.
		AndroidJavaObject uri = uriClass.CallStatic<AndroidJavaObject> ("parse", "market://details?id=" + appName + "&utm_source=app&utm_medium=moregames&utm_campaign=" + Constants.APP_NAME);
		AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
		AndroidJavaObject intent = new AndroidJavaObject ("android.content.Intent", intentClass.GetStatic<string> ("ACTION_VIEW"),
			                           uri);
		AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
		currentActivity.Call ("startActivity", intent);
	}  


}
