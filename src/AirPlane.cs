using UnityEngine;

public class AirPlane : MonoBehaviour {

	// Set by the boost GameButton while it is held.
	public static bool BoostButtonClick = false;
	public float speed = 10.0f;

	void Update () {
		if (BoostButtonClick) {
			transform.Translate (0, 0, Time.deltaTime * speed);
		}
	}
}
