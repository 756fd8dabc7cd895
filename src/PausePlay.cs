using UnityEngine;

public class PausePlay : MonoBehaviour {

	public GameObject LevelCompleteImage;
	public GameObject LevelPause;


	/// <summary>
	/// Both panels are hidden and time is restored to normal, whichever panel was open.
	/// </summary>
	public void continuePlay()
	{
		Time.timeScale = 1f;
		LevelPause.SetActive (false);
		LevelCompleteImage.SetActive (false);
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
