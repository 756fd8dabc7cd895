using UnityEngine;

public class Enemy : MonoBehaviour {

	public int health = 10;
	public int score = 100;
	public float attackRange = 10.0f;
	public float attackRate = 1.0f;
	public PlayerTarget target;
	public GameObject popScore;
	private float attackTimer;

	void Start () {
		// GameManager.Start zeroes the counters, and wins once enemeyAlive is back to 0.
		LevelDetails.enemeyAlive++;
		LevelDetails.totalEnemy++;
	}

	void Update () {
		if (Vector3.Distance (transform.position, target.transform.position) <= attackRange) {
			attackTimer += Time.deltaTime;
			if (attackTimer >= attackRate) {
				attackTimer = 0;
				target.OnDamage (1);
			}
		}
	}

	/// <summary>
	/// Only the hit that kills counts, though more pellets may land in the same frame.
	/// </summary>
	public void OnDamage (int damage) {
		if (health > 0) {
			health -= damage;
			if (health <= 0) {
				GameManager.Instance.SetScore (score);
				GameManager.Instance.SetZombieDeath ();
				Instantiate (popScore, transform.position, Quaternion.identity);
				Destroy (gameObject);
			}
		}
	}
}
