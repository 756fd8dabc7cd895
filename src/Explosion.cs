/*
 * When spawned, pushes each rigidbody within radius outward with upward lift, sends Damage to
 * every overlapping collider, then destroys itself after five seconds.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {
	public float radius = 5.0f;
	public float power = 10.0f;
	public float damage = 50.0f;

	void Start () {
		Vector3 explosionPos = transform.position;
		Collider[] colliders = Physics.OverlapSphere (explosionPos, radius);
		Destroy (gameObject, 5.0f);
		foreach (Collider hit in colliders) {
			if (hit && hit.GetComponent<Rigidbody> ()) {
				hit.GetComponent<Rigidbody> ().AddExplosionForce (power, explosionPos, radius, 3.0f);
			}
			hit.SendMessage ("Damage", damage, SendMessageOptions.DontRequireReceiver);
		}
	}
}
