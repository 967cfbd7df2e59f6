/*
 * Keeps inactive, pre-made copies of prefabs in lists keyed by prefab name. Spawn reuses the first
 * inactive copy, places and activates it, and then calls its OnSpawn. Despawn calls OnDespawn and
 * deactivates the copy. Active state alone marks a copy as in use, and the lists grow only through
 * CreatePool.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolManager : MonoBehaviour
{
	Dictionary<string, List<PoolObject>> poolObjectDictionary = new Dictionary<string, List<PoolObject>>();
	List<PoolObject> tempPoolList;
	static PoolManager instance;
	
	public static PoolManager Instance {
		get {
			if (instance == null)
				instance = FindObjectOfType<PoolManager>();

			return instance;
		}
	}

	void Awake ()
	{
		if ((instance != null) && (instance != this)) {
			Destroy (this);
			return;
		}
		
		instance = this;
	}
		
	public void CreatePool (PoolObject obj, int count)
	{
		// Calling again with the same name adds count more copies to the same list.
		if (!poolObjectDictionary.ContainsKey (obj.name)) {
			poolObjectDictionary.Add (obj.name, new List<PoolObject>());
		}
		
		tempPoolList = poolObjectDictionary [obj.name];
		for (int i = 0; i < count; i++) {
			PoolObject pObj = Instantiate (obj) as PoolObject;
			pObj.gameObject.SetActive (false);
			tempPoolList.Add (pObj);
		}
	}

	public T Spawn<T> (string prefabId, Vector3 position, Quaternion rotation) where T : PoolObject
	{
		// prefabId must be a name already passed to CreatePool, or the dictionary lookup throws.
		// When every copy is active the method returns null, so callers check for it.
		tempPoolList = poolObjectDictionary [prefabId];
		for (int i = 0; i < tempPoolList.Count; i++) {
			PoolObject pObj = tempPoolList [i];
			if (!pObj.gameObject.activeInHierarchy) {
				pObj.transform.position = position;
				pObj.transform.rotation = rotation;
				pObj.gameObject.SetActive (true);
			
				pObj.OnSpawn ();
			
				return (T)pObj;
			}
		}
		
		return null;
	}

	public void Despawn (PoolObject pObject)
	{
		// Despawning an inactive object does nothing, so despawning twice calls OnDespawn only
		// once.
		if (pObject.gameObject.activeInHierarchy) {
			pObject.OnDespawn ();
			pObject.gameObject.SetActive (false);
		}
	}
	
	public void DespawnAll ()
	{
		foreach (KeyValuePair<string, List<PoolObject>> keyVal in poolObjectDictionary) {
			foreach (PoolObject pObject in keyVal.Value) {
				Despawn (pObject);
			}
		}
	}
}
