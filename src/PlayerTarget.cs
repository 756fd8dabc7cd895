/*
 * Subtracts damage from the shared LevelDetails.playerLife, reports the new value to GameManager,
 * and unlocks the cursor once life is zero or less.
 */
using UnityEngine;

public class PlayerTarget : MonoBehaviour {
	
	public Transform	 m_transform;
	private Transform	 m_muzzlepoint;
	
	private float m_camHeight = 0.50f;
	
	void Start () {
		m_transform = transform;
	}

	public void OnDamage(int damage)
	{
		LevelDetails.playerLife -= damage;
		GameManager.Instance.SetLife (LevelDetails.playerLife);
		if (LevelDetails.playerLife <= 0) {
			Screen.lockCursor = false;
		}
	}
	
}
