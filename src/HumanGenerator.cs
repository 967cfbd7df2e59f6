using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// During a game, places a pooled human, now and then a TNT barrel instead, at this object's
/// position and under the foreground, so both share its local space and scroll with it.
/// </summary>
public class HumanGenerator : MonoBehaviour
{
	const float TNT_CHANCE = 0.2f;
	public Human humanPrefab;
	public Tnt tntPrefab;
	public Transform foregroundTransform;
	public float waitTime;
	public float minWaitTime;
	public List<Human> humanList = new List<Human> ();
	static HumanGenerator instance;

	public static HumanGenerator Instance {
		get {
			if (instance == null)
				instance = FindObjectOfType<HumanGenerator> ();

			return instance;
		}
	}

	void Awake ()
	{
		NotificationCenter.AddListener (HandleGameStart, NotificationType.GameStart);
		NotificationCenter.AddListener (HandleGameEnd, NotificationType.GameEnded);
	}

	void OnDestroy ()
	{
		NotificationCenter.RemoveListener (HandleGameStart, NotificationType.GameStart);
		NotificationCenter.RemoveListener (HandleGameEnd, NotificationType.GameEnded);
	}

	void HandleGameStart (Notification note)
	{
		StartCoroutine (GenerateHumansCoroutine ());
	}

	void HandleGameEnd (Notification note)
	{
		StopAllCoroutines ();
	}

	IEnumerator GenerateHumansCoroutine ()
	{
		while (true) {
			yield return new WaitForSeconds (Random.Range (minWaitTime, waitTime));
			PoolObject spawned;
			if (Random.Range (0f, 1f) < TNT_CHANCE) {
				spawned = PoolManager.Instance.Spawn<Tnt> (tntPrefab.name, transform.position, Quaternion.identity);
			} else {
				Human human = PoolManager.Instance.Spawn<Human> (humanPrefab.name, transform.position, Quaternion.identity);
				if (human != null)
					humanList.Add (human);
				spawned = human;
			}

			// Null when every pooled one is in use.
			if (spawned != null)
				spawned.transform.parent = foregroundTransform;
		}
	}

	public void RemoveHuman (Human human)
	{
		humanList.Remove (human);
	}
}
