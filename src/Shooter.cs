/*
 * Fires hitscan bursts while the player has life and other code has set the static
 * shootButtonClick flag. Update calls Shoot on each frame the flag is on. Shoot counts down a
 * cooldown, and when it runs out it starts dofire, shows the muzzles, reports one shot to
 * GameManager and clears the flag. dofire casts projectilecount randomly spread rays and plays the
 * fire sound, then goes back to the engine sound after fireRate seconds.
 */
using UnityEngine;
using System.Collections;

public class Shooter : MonoBehaviour {

    public  static bool shootButtonClick             =   false;

    public AudioSource fireAudioSource;
    public AudioClip fireSound;
    public AudioClip engineSound;

    public int projectilecount = 3;
    public float inaccuracy = 0.1f;
    public float force = 500;
    public float damage = 50;
    public float range = 100;
    public float fireRate = 0.3f;
    public Transform impactprefab;
    public LayerMask mask;
    bool isfiring;
    public Transform muzzles;
    public GameObject blood;
    private float m_shootTimer;

	void Start ()
    {
		muzzles.gameObject.SetActive(false);
		Screen.lockCursor = true; // hide cursor

	}
    
    void Update()
    {
        if (LevelDetails.playerLife <= 0)
        {
            return;
        }

        if (shootButtonClick)
        {
            Shoot();
        }
        else
        {
            muzzles.gameObject.SetActive(false);
        }
	}

    public void Shoot()
    {
 
        // The timer drops only while the flag keeps Shoot being called, so a held request fires
        // once the remaining 0.1 s has passed.
        m_shootTimer -= Time.deltaTime;

        if (m_shootTimer <= 0.0f)
        {
            Screen.lockCursor = true; // hide cursor
            m_shootTimer = 0.1f;
            StartCoroutine(dofire());
            muzzles.gameObject.SetActive(true);
            GameManager.Instance.SetAmmo(1);

            shootButtonClick = false;
        }
    }

    IEnumerator dofire()
    {
        // isfiring stops bursts from overlapping, so a shot within fireRate of the last still
        // takes ammo and shows the muzzles but casts no rays.
        if (!isfiring)
        {
            isfiring = true;
            for (int i = 0; i < projectilecount; i++)
            {
                fire();
            }
            fireAudioSource.clip = fireSound;
            fireAudioSource.pitch = 0.9f + 0.2f * Random.value;
            fireAudioSource.Play();
            yield return new WaitForSeconds(fireRate);
            fireAudioSource.Stop();
            fireAudioSource.clip = engineSound;
            fireAudioSource.Play();
            isfiring = false;
        }
    }

    void fire()
    {
        Vector2 circle = Random.insideUnitCircle;
        Vector3 fwd = transform.forward;
        Vector3 up = transform.up;
        Vector3 right = transform.right;
        Vector3 dir = fwd;
        // Tilts forward by up to inaccuracy along up and right, which with 0.1 is at most 0.1 on
        // each axis.
        dir += Random.Range(-inaccuracy, inaccuracy) * up + Random.Range(-inaccuracy, inaccuracy) * right;

        Ray ray = new Ray(transform.position, dir);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, range, mask))
        {
            if (hit.rigidbody)
                hit.rigidbody.AddForceAtPosition(force*fwd, hit.point);
            hit.transform.SendMessageUpwards("Damage", damage, SendMessageOptions.DontRequireReceiver);
            if (hit.transform.tag.CompareTo("enemy") == 0)
            {
                Enemy enemy = hit.transform.GetComponent<Enemy>();
                enemy.OnDamage(LevelDetails.gunBulletDestroyStrength);
                Instantiate(blood, hit.point, hit.transform.rotation);
            }
            else
            {
                // Other hits get an impact turned to the surface normal and parented to the hit
                // object, so it moves with it.
                Transform clone = (Transform)Instantiate(impactprefab, hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal));
                clone.parent = hit.transform;
            }
        }
    }
}
