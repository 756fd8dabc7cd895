/*
 * On spawn, pushes every rigidbody whose collider lies within radius outward from this object's
 * position, and schedules this object's own destruction after ten seconds.
 */
using UnityEngine;

public class PiecesForce : MonoBehaviour {
	
	public float radius = 5.0f;
	public float power = 10.0f;
	
	void Start () {
		Vector3 explosionPos = transform.position;
		
		Collider[] colliders = Physics.OverlapSphere (explosionPos, radius);
		
		Destroy(gameObject, 10.0f);
		
		foreach (Collider hit in colliders) {
			if (hit && hit.GetComponent<Rigidbody>())
			{
				// The 3.0 upwards modifier adds lift to the push.
				hit.GetComponent<Rigidbody>().AddExplosionForce(power, explosionPos, radius, 3.0f);
			}
		}
	}
}
