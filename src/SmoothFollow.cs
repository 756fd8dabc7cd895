/*
 * On each LateUpdate, eases this object toward a point height above and distance behind the
 * target, in the target's local space, and turns it toward the target smoothly or at once.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	
	public Transform target;
	public float distance = 3.0f;
	public float height = 3.0f;
	public float damping = 5.0f;
	public bool smoothRotation = true;
	public float rotationDamping = 10.0f;
	
	
	void LateUpdate ()
	{
		Vector3 wantedPosition;
			wantedPosition = target.TransformPoint(0, height, -distance);
 
		// With damping 5 at 60 fps, this closes about 8% of the gap each frame.
		transform.position = Vector3.Lerp (transform.position, wantedPosition, Time.deltaTime * damping);
		
		if (smoothRotation) {
			Quaternion wantedRotation = Quaternion.LookRotation (target.position - transform.position, target.up);
			transform.rotation = Quaternion.Slerp (transform.rotation, wantedRotation, Time.deltaTime * rotationDamping);
		} else
			transform.LookAt (target, Vector3.up);
	}
}
