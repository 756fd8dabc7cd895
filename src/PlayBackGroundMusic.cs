/*
 * Singleton music player that is kept alive across scene loads. A later copy destroys its own
 * object in Awake. startAudio and stopAudio act only on the surviving instance, and only when the
 * playback state would change.
 */
using UnityEngine;

public class PlayBackGroundMusic : MonoBehaviour {

	
	public AudioSource backgroundAudioMenu;
	private static PlayBackGroundMusic instance = null;
	
	public static PlayBackGroundMusic Instance
	{
		get { return instance; }
	}

	void Awake() 
	{
		if (instance != null && instance != this) 
		{
			Destroy(this.gameObject);
			// The return skips DontDestroyOnLoad for the duplicate that is being destroyed.
			return;
		} 
		else 
		{
			instance = this;
		}
		DontDestroyOnLoad(this);
	}

	void Start () 
	{
		startAudio ();
	}
	
	public void startAudio ()
	{
		if (instance != null && instance == this && !backgroundAudioMenu.isPlaying) {
			backgroundAudioMenu.Play(); 
		}
	}

	public void stopAudio ()
	{
		if (instance != null && instance == this && backgroundAudioMenu.isPlaying) {
			backgroundAudioMenu.Stop();		
		}
	}
}
