/*
 * Reads prefab and count pairs set in the inspector and has PoolManager prebuild each pool at
 * Start.
 */
using UnityEngine;

public class Pool : MonoBehaviour
{
	public ObjectPool[] objectPools;
	
	// Use this for initialization
	void Start ()
	{
		foreach (ObjectPool o in objectPools) {
			PoolManager.Instance.CreatePool (o.prefab, o.count);
		}
	}
}

[System.Serializable]
public class ObjectPool
{
	public PoolObject prefab;
	public int count;
}
