/*
 * Turns pointer press and release into a held isClick flag, copied each frame into Shooter's
 * static fire flag or AirPlane's boost flag; fire wins if both role flags are set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GameButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler{
	public bool isClick;

	public bool isBulletFireButton;
	public bool isBoostButton;

	void Update () {
	
		if (isBulletFireButton) {
			if (isClick) {
				Shooter.shootButtonClick = true;
			} else {
				Shooter.shootButtonClick = false;
			}
		} else if (isBoostButton) {
			if (isClick) {
				AirPlane.BoostButtonClick=true;
			} else {
				AirPlane.BoostButtonClick=false;
			}
		}
	}

	/// <summary>
	/// Sets the flag at once so a press registers before the next Update.
	/// </summary>
	public void OnPointerDown(PointerEventData eventData) {

		if (!isClick) {
			if (isBulletFireButton) {
				Shooter.shootButtonClick = true;
			} else if (isBoostButton) {
				AirPlane.BoostButtonClick = true;
			}
			isClick = true;
		}
	}
	public void OnPointerUp(PointerEventData eventData) {
		isClick = false;
	}
}
