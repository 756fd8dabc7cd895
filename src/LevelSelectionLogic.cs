using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;


/// <summary>
/// Builds a season's level map from PlayerPrefs and loads a level on a short tap.
/// </summary>
public class LevelSelectionLogic : MonoBehaviour
{
	private Vector2 touchPos;
	private CameraControls cam;
	private float touchTime;
	private float reactTime = 0.25f;
	public int gameSeasonSceneMenu = 2;
	public int gameToughLevel = 1;
	public List<LevelList> levelList = new List <LevelList> ();
	public GameObject loadingImage;
	
	// Use this for initialization

	void Awake ()
	{
		cam = Camera.main.GetComponent<CameraControls> ();

		// Stored in statics so the level scene knows the season and which menu scene Escape
		// returns to.
		LevelDetails.gameToughLevel = gameToughLevel;
		LevelDetails.season_menu = gameSeasonSceneMenu;

		//if there already exists camera position in the playerprefs
		if (PlayerPrefs.HasKey ("currentCamPos")) {
			if (cam.cameraPosition == CameraControls.CameraPosition.LastPosition) {
				cam.defaultPosition = PlayerPrefsX.GetVector3 ("currentCamPos");
			}
		}


		//checks if save file to see the unlocking of the level
		String Level = "S" + LevelDetails.season_menu + "L";
		foreach (LevelList list in levelList) {
			if (PlayerPrefs.HasKey ("isFinished" + Level + list.LevelIndex.ToString ())) {
				list.isFinished = PlayerPrefsX.GetBool ("isFinished" + Level + list.LevelIndex.ToString ());
			}

			//Loads the savefile to see how many stars achieved in a season
			if (PlayerPrefs.HasKey ("startsCount" + Level + list.LevelIndex.ToString ())) {
				list.starsCount = PlayerPrefs.GetInt ("startsCount" + Level + list.LevelIndex.ToString ());
			}
		}

		//Sets image for the star after finishing an Level
		for (int i=0; i<levelList.Count; i++) {
			if (levelList [i].isFinished) {
				if (levelList [i].starsCount == 1) {
					levelList [i].Stats.sprite = levelList [i].levelSettings.OneStar;
				}
				
				if (levelList [i].starsCount == 2) {
					levelList [i].Stats.sprite = levelList [i].levelSettings.TwoStars;
				}
				
				if (levelList [i].starsCount == 3) {
					levelList [i].Stats.sprite = levelList [i].levelSettings.ThreeStars;
				}
				
				// A finished level unlocks the next entry in list order, not by LevelIndex; the
				// last entry has none.
				if (i + 1 <= levelList.Count - 1) {
					//Unlocks the next level
					levelList [i + 1].unlocked = true;

					//When finished, if the camera position was set to finish goto it will just focus the next level stright away.
					if (cam.cameraPosition == CameraControls.CameraPosition.WithNextLevel) {
						// Later finished levels overwrite this, so the camera ends on the level
						// after the last finished one.
						cam.defaultPosition = levelList [i + 1].LevelObject.transform.position;
					}
				}
			}

			/*
              Applys some changes base on the unlocked state for the level, the star placement will remain hidden utill a set LevelSettings is selected
              and the default unlocked and locked images will be used for non selected LevelSettings
            */
			if (levelList [i].unlocked) {
				levelList [i].Stats.gameObject.SetActive (true);
				levelList [i].LevelObject.sprite = levelList [i].levelSettings.LevelUnlocked;
			} else {
				levelList [i].Stats.gameObject.SetActive (false);
				levelList [i].LevelObject.sprite = levelList [i].levelSettings.LevelLocked;
			}
		}
	}

	void LateUpdate ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			loadingImage.SetActive (true);
			// Escape always goes to scene 1.
			Application.LoadLevel (1);
		}
	}
	
	void Update ()
	{

		if (Input.GetMouseButton (0)) {
			//checks time of the input to see if its a slide or touch
			touchPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			// Time accumulates while held, so a press of 0.25 s or more counts as a slide, not a
			// tap.
			touchTime += Time.deltaTime;
		}
		if (Input.GetMouseButtonUp (0)) {
			for (int i = 0; i < levelList.Count; i++) {

				//checks if level unlocked, checks if click occured in the bounds of a level and if it took place within the react time
				if (levelList [i].unlocked) {
					if (levelList [i].LevelObject.bounds.Contains (touchPos) && touchTime < reactTime) {

						//Calls LevelDetails and sets enviroment for next scene
						LevelDetails.setSeasonLevel (levelList [i].LevelIndex);
						loadingImage.SetActive (true);
						// setSeasonLevel must run first, since it computes unity_scene_number.
						Application.LoadLevel (LevelDetails.unity_scene_number);

						//Games saves last camera position into memory, for return use
						PlayerPrefsX.SetVector3 ("currentCamPos", cam.transform.position);
					}
				}	
			}
			// Reset on every release, whether or not a level was hit.
			touchTime = 0;
		}
	}
}
