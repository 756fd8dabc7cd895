using UnityEngine;

public class CameraControls : MonoBehaviour {

	public enum CameraPosition { LastPosition, WithNextLevel }

	public CameraPosition cameraPosition;
	// LevelSelectionLogic sets it in Awake, before Start moves the camera there.
	public Vector3 defaultPosition;

	void Start () {
		transform.position = defaultPosition;
	}
}
