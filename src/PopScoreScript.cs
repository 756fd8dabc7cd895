using UnityEngine;
using System.Collections;

public class PopScoreScript : MonoBehaviour {

	private float speed = 1.1f;
	private float destroyTime = 0.75f;
	
	// Use this for initialization
	void Start () {
		StartCoroutine(DestroyAfter(destroyTime));
	}
	
	// Update is called once per frame
	void Update () {
		// The popup rises 1.1 units per second, about 0.8 units over its 0.75 second life.
		float translation = Time.deltaTime * speed; 
		
		transform.Translate(0, translation , 0); 
	}
	
	IEnumerator DestroyAfter(float seconds)
	{
		// This waits in scaled time, so the popup stays while the game is paused.
		yield return new WaitForSeconds(seconds);   
		Destroy(gameObject);
	}
}
