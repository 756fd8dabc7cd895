/*
 * Scene navigation for menu buttons and the Escape key. Each load shows the loading image first
 * and then calls Application.LoadLevel. Game levels go through LevelDetails.setSeasonLevel, and
 * the scene that is then loaded is read from LevelDetails.unity_scene_number.
 */
using UnityEngine;

public class LoadLevelMenu: MonoBehaviour {

	public GameObject loadingImage;

	public void loadMenu()
	{
		loadingImage.SetActive (true);
		// Music is restarted only if the persistent music object exists.
		if (PlayBackGroundMusic.Instance != null) {
			PlayBackGroundMusic.Instance.startAudio();
		}

		Application.LoadLevel (LevelDetails.season_menu);
	}

	public void loadLevel(int level)
	{
		loadingImage.SetActive (true);
		Application.LoadLevel (level);
	}

	public void loadGameLevel(int gameLevel)
	{
		LevelDetails.setSeasonLevel (gameLevel);
		loadingImage.SetActive (true);
		Application.LoadLevel (LevelDetails.unity_scene_number);
	}

	public void reLoadThisLevel()
	{
		LevelDetails.reload = true;
		LevelDetails.setSeasonLevel (LevelDetails.levelToLoadCase);
		loadingImage.SetActive (true);
		Application.LoadLevel (LevelDetails.unity_scene_number);
	}
	public void loadNextLevel()
	{
		// The next level is the current levelToLoadCase plus one, and no upper bound is checked
		// here.
		loadGameLevel (LevelDetails.levelToLoadCase + 1);
	}
	public void quitGame()
	{
		Application.Quit ();
	}

	// Update is called once per frame
	void LateUpdate () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			// Escape is handled by scene index: scene 1 quits, scenes 2 and 3 show the loading
			// image and return to scene 1, and other scenes ignore the key.
			switch(Application.loadedLevel)
			{
				case 1 :
					quitGame();
					break;

				case 2 :
					//loading menu
					loadingImage.SetActive(true);
					Application.LoadLevel(1);
					break;
					
				case 3 :
					loadingImage.SetActive(true);
					Application.LoadLevel(1);
					break;
					
				default:
					break;
			}
		}
	}
}
