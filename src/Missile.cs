/*
 * A pooled homing missile rides on a jet until Launch gives it a target transform. Once launched,
 * it turns toward the target's x and y and slowly speeds up. Within 50 units of the target it
 * posts GameEnded and despawns. Enough damage destroys it first.
 */
using UnityEngine;

public class Missile : PoolObject
{
	public ParticleSystem fumesPS;
	public ParticleSystem boom_PS;
	public ParticleSystem PlayerHit_PS;
	public float health = 20;
	public float maxSpeed = 100;
	
	bool hasLaunched;
	Transform target;

	public BoxCollider2D mCollider;
	// Use this for initialization
	void Awake ()
	{
		
	}

	public override void OnSpawn ()
	{
		health = 20;
		maxSpeed = 100;
		hasLaunched = false;
		NotificationCenter.AddListener (HandleGameEnd, NotificationType.GameEnded);
		// The collider stays off while the missile is attached, so it cannot be hit before launch;
		// Update turns it on.
		mCollider.enabled = false;
	}

	public override void OnDespawn ()
	{
		NotificationCenter.RemoveListener (HandleGameEnd, NotificationType.GameEnded);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (hasLaunched) {
			mCollider.enabled = true;
			// The missile keeps its own z, so it steers only toward the target's x and y.
			Vector3 pos = new Vector3 (target.position.x, target.position.y, transform.position.z);
			Vector3 direction = pos - transform.position;
			Quaternion rotation = Quaternion.LookRotation (direction);
			// Slerp by 2 times deltaTime turns only part of the way each frame, which curves the
			// flight path.
			transform.rotation = Quaternion.Slerp (transform.rotation, rotation, 2 * Time.deltaTime);
	
			transform.position += transform.forward * maxSpeed * Time.deltaTime;
			// Speed grows by 1 unit per second of flight; from 100 it reaches 105 after 5 seconds.
			maxSpeed += 1 * Time.deltaTime;
	
			if (Vector3.Distance (transform.position, pos) < 50) {
				// The flag is cleared before GameEnded is posted. This missile's own HandleGameEnd
				// listener despawns it during that post, so the Despawn below finds it inactive
				// and does nothing.
				hasLaunched = false;
				
				NotificationCenter.Post (NotificationType.GameEnded);
				Instantiate (PlayerHit_PS, transform.position, Quaternion.identity);
				PoolManager.Instance.Despawn (this);
			}
		}
	}

	void HandleGameEnd (Notification note)
	{
		PoolManager.Instance.Despawn (this);
	}
	
	public void Launch (Transform hitPoint)
	{
		fumesPS.Play ();
		hasLaunched = true;
		target = hitPoint;
	}

	public void ApplyDamage (float damage)
	{
		health -= damage;
		
		if (health <= 0) {
			Instantiate (boom_PS, transform.position, Quaternion.identity);
			PoolManager.Instance.Despawn (this);
		}
	}
}
