/*
 * A pooled human walks right at a random speed and goes back to the pool once it is well past the
 * left of the view. Damage takes it down once and scores one point.
 */
using UnityEngine;
using tk2dRuntime.TileMap;

public class Human : PoolObject
{
	public tk2dSprite spriteRenderer;
	public tk2dSpriteAnimator animator;
	public ParticleSystem destructionPS;
	const float MIN_SPEED = 10;
	const float MAX_SPEED = 50;
	
	float speed;
	public float health = 30;
	bool wasDestroyed;

	// Update is called once per frame
	void Update ()
	{
		// A viewport x below -0.8 means well past the left edge; the human is handed to
		// HumanGenerator.RemoveHuman before it is despawned.
		if (Camera.main.WorldToViewportPoint (transform.position).x < -0.8f) {
			HumanGenerator.Instance.RemoveHuman (this);
			PoolManager.Instance.Despawn (this);
		}

		transform.localPosition += Vector3.right * Time.deltaTime * speed;
	}

	public override void OnSpawn ()
	{
		health = 30;
		// These values are reset on each spawn because pooled instances are reused, and the random
		// start frame keeps a group of humans out of step.
		speed = Random.Range (MIN_SPEED, MAX_SPEED);
		spriteRenderer.renderer.enabled = true;
		collider2D.enabled = true;
		animator.SetFrame (Random.Range (0, 15));
		animator.Play ();
		wasDestroyed = false;
	}
	
	public override void OnDespawn ()
	{
		
	}
	
	public void ApplyDamage (float damage)
	{
		health -= damage;
		
		// wasDestroyed stops a second hit from scoring again while the hidden object is still in
		// the scene.
		if (health <= 0 && !wasDestroyed) {
			ScoreController.Instance.Score++;
			collider2D.enabled = false;
			wasDestroyed = true;
			spriteRenderer.renderer.enabled = false;
			destructionPS.Play ();
		}
	}
}
