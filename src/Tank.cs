/*
 * Once in view, a tank fires a particle effect every 2 to 3 seconds. It turns its cannon toward
 * the current monster's body while that aim stays within 20 degrees of its starting rotation, and
 * it destroys itself well past the left edge.
 */
using UnityEngine;
using System.Collections;

public class Tank : MonoBehaviour
{
	public Transform cannonPivot;
	bool isReadyToLaunch;
	public ParticleSystem fire_PS;
	public Transform target;
	Quaternion baseRotation;

	void Awake ()
	{
		// The target is fixed when the tank is created, so a later monster change does not
		// retarget existing tanks.
		target = GameController.Instance.currentMonster.bodyTransform;
		baseRotation = cannonPivot.rotation;
	}

	void Update ()
	{
		Vector3 viewportPos = Camera.main.WorldToViewportPoint (transform.position);
		
		// Like a human, a tank is gone once it is well past the left edge of the viewport.
		if (viewportPos.x < -0.8f) {
			Destroy (gameObject);
		}

		if (!isReadyToLaunch && viewportPos.x < 1) {
			isReadyToLaunch = true;
			StartCoroutine (FireCoroutine ());
		}

		Vector3 direction = new Vector3 (target.position.x, target.position.y, cannonPivot.position.z) - cannonPivot.position;
		Quaternion rotation = Quaternion.LookRotation (direction);
		
		// Outside the 20 degree cone around the starting aim, the cannon keeps its last in-range
		// rotation.
		if (Quaternion.Angle (rotation, baseRotation) < 20f) {
			cannonPivot.rotation = rotation;
		}
	}
	
	IEnumerator FireCoroutine ()
	{
		while (true) {
			yield return new WaitForSeconds (Random.Range (2f, 3f));
			fire_PS.Play ();
		}
	}
}
