/*
 * Base for pooled objects; PoolManager calls OnSpawn after activation and OnDespawn before
 * deactivation.
 */
using UnityEngine;

public abstract class PoolObject : MonoBehaviour
{
	public abstract void OnSpawn ();
	public abstract void OnDespawn ();
}
