/*
 * A pooled barrel blows up on any damage, hiding its sprite and damaging every listed human within
 * 200 local units. It despawns once it is past the left edge.
 */
using UnityEngine;

public class Tnt : PoolObject
{
	public ParticleSystem explosionPS;
	public tk2dSprite barrelSprite;
	public AudioSource explosionAS;

	void Update ()
	{
		if (Camera.main.WorldToViewportPoint (transform.position).x < -1.005f) {
			PoolManager.Instance.Despawn (this);
		}
	}

	public void ApplyDamage (float damage)
	{
		explosionPS.Play ();
		barrelSprite.renderer.enabled = false;
		collider2D.enabled = false;
		
		explosionAS.Play ();
		
		foreach (Human h in HumanGenerator.Instance.humanList) {
			if (Vector3.Distance (h.transform.localPosition, transform.localPosition) < 200) {
				// 1000 damage far exceeds a human's reset health of 30, so each human in range is
				// destroyed.
				h.ApplyDamage (1000);
			}
		}
	}
	
	public override void OnSpawn ()
	{
		barrelSprite.renderer.enabled = true;
		collider2D.enabled = true;
	}

	public override void OnDespawn ()
	{
		
	}
}
