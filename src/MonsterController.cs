/*
 * Shows one selectable monster and whether it is unlocked, based on the body count saved in
 * PlayerPrefs. Setting IsUnlocked switches each skinned mesh between its original shader and
 * GameController's alphaBlackShader and tints sprites white or black. It also shows the lock
 * sprite and the rotating rays only while the monster is locked. Lock state is recomputed in Awake
 * and on every enable.
 */
using UnityEngine;

public class MonsterController : MonoBehaviour
{
	public Transform bodyTransform;
	public Transform[] hitPoints;
	public string monsterName;

	bool isUnlocked;
	public tk2dSprite lockSprite;
	public Transform rays;
	Shader unlitTransparentShader;

	public int unlockThreshold;

	void Awake ()
	{
		// The first skinned mesh's shader is saved as the unlocked look, before UpdateLockStatus
		// can replace it.
		unlitTransparentShader = GetComponentInChildren<SkinnedMeshRenderer> ().material.shader;
		UpdateLockStatus ();
	}

	public bool IsUnlocked {
		get {
			return isUnlocked;
		}
		set {
			isUnlocked = value;
			
			SkinnedMeshRenderer[] skinnedMeshes = GetComponentsInChildren<SkinnedMeshRenderer> ();
			foreach (SkinnedMeshRenderer s in skinnedMeshes) {
				s.material.shader = isUnlocked ? unlitTransparentShader : GameController.Instance.alphaBlackShader;    
			}
			
			SpriteRenderer[] spriteRenderers = GetComponentsInChildren<SpriteRenderer> ();
			foreach (SpriteRenderer s in spriteRenderers) {
				s.color = isUnlocked ? Color.white : Color.black;
			}
			
			lockSprite.renderer.enabled = !isUnlocked;
			rays.gameObject.SetActive (!isUnlocked);
		}
	}
	
	void Update ()
	{
		rays.Rotate (0, 0, 1 * Time.deltaTime * 10);
	}
	
	public Transform GetRandomHitTransform ()
	{
		// The integer Random.Range excludes its upper bound, so any hit point can be picked;
		// hitPoints must not be empty.
		return hitPoints [Random.Range (0, hitPoints.Length)];
	}

	void OnDrawGizmos ()
	{
		foreach (Transform p in hitPoints) {
			Gizmos.color = Color.red;
			Gizmos.DrawSphere (p.position, 20);
		}
	}

	public void UpdateLockStatus ()
	{
		int bodyCount = PlayerPrefs.GetInt (GameSettings.BODY_COUNT_KEY, 0);
		// With a threshold of 50, a saved count of 49 stays locked and 50 unlocks; a missing key
		// counts as 0.
		IsUnlocked = (unlockThreshold <= bodyCount);
	}

	void OnEnable ()
	{
		UpdateLockStatus ();
	}
}
