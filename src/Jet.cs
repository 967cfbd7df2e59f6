/*
 * A pooled enemy jet follows the Bezier spline given by AssignPathSpline and carries a pooled
 * missile at missileAttachment. Soon after entering the view it fires the missile at a random hit
 * point on the current monster. It despawns at the end of its path, when damage destroys it
 * (scoring two points), or when the game ends. Despawning also returns a missile that is still
 * attached.
 */
using UnityEngine;
using System.Collections;

public class Jet : PoolObject
{
	public ParticleSystem boom_PS;
	public BezierSplineComponent m_spline;
	BaseSpline.SplineIterator m_iter;
	public Missile missilePrefab;
	public Missile cMissile;
	public Transform missileAttachment;
	
	public float health;

	bool launchedMissile;

	public float m_speed = 1f;
	public Vector3 m_up = Vector3.up;
	
	// Update is called once per frame
	void Update ()
	{
		Vector3 viewportPos = Camera.main.WorldToViewportPoint (transform.position);
		
		// A viewport x below 1 means the jet has entered from the right; the flag limits the
		// launch to once per spawn.
		if (!launchedMissile && viewportPos.x < 1) {
			launchedMissile = true;
			StartCoroutine (LaunchMissileCoroutine ());
		}
		
		// m_iter is set only by AssignPathSpline, so a spline must be assigned right after Spawn
		// and before the first Update, as JetController does.
		m_iter.Iterate (m_speed * Time.deltaTime);
		transform.position = m_iter.GetPosition ();
		transform.rotation = Quaternion.LookRotation (m_iter.GetTangent (), transform.up);
		
		if (m_iter.GetOffsetPercent () > 0.99f) {
			PoolManager.Instance.Despawn (this);
		}
	}

	public override void OnSpawn ()
	{
		health = 70;
		launchedMissile = false;
		
		// This subscription is paired with the removal in OnDespawn, so a reused jet is registered
		// once per spawn.
		NotificationCenter.AddListener (HandleGameEnd, NotificationType.GameEnded);

		// Each jet carries its own pooled missile, attached at missileAttachment until launch.
		// When the pool is used up, the jet flies without one.
		cMissile = PoolManager.Instance.Spawn<Missile> (missilePrefab.name, Vector3.zero, Quaternion.identity);
		if (cMissile != null) {
			cMissile.transform.parent = missileAttachment;
			cMissile.transform.localPosition = Vector3.zero;
			cMissile.transform.localRotation = Quaternion.identity;
		}
	}

	public override void OnDespawn ()
	{
		NotificationCenter.RemoveListener (HandleGameEnd, NotificationType.GameEnded);
		
		// Stopping coroutines cancels a pending launch, so a despawned jet cannot fire later.
		StopAllCoroutines ();
		
		if (cMissile != null)
			if (cMissile.transform.parent == missileAttachment) {
				cMissile.transform.parent = null;
				PoolManager.Instance.Despawn (cMissile);
			}
	}

	public void AssignPathSpline (BezierSplineComponent splineComp)
	{
		m_spline = splineComp;
		m_iter = m_spline.Spline.GetIterator ();
		m_iter.SetTransform (m_spline.transform);
		m_iter.Iterate (0);
		
		transform.position = m_iter.GetPosition ();
	}

	void HandleGameEnd (Notification note)
	{
		PoolManager.Instance.Despawn (this);
	}

	IEnumerator LaunchMissileCoroutine ()
	{
		yield return new WaitForSeconds (Random.Range (0, 1f));
		
		if (cMissile != null) {
			// The missile is detached first so it moves in world space, independent of the jet.
			cMissile.transform.parent = null;
			MonsterController m = GameController.Instance.currentMonster;
			cMissile.Launch (m.GetRandomHitTransform ());
		}
	}

	public void ApplyDamage (float damage)
	{
		health -= damage;
		
		if (health <= 0) {
			ScoreController.Instance.Score += 2;
			Instantiate (boom_PS, transform.position, Quaternion.identity);
			// Despawn runs OnDespawn, which also returns the unlaunched missile.
			PoolManager.Instance.Despawn (this);
			
		}
	}
}
