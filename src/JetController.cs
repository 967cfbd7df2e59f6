/*
 * Spawns pooled jets at this object's position while a game runs, each on a randomly chosen child
 * spline. Game start rewinds and plays the animation and starts the spawn loop; game end stops
 * both.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JetController : MonoBehaviour
{
	BezierSplineComponent[] splines;
	public Jet jetPrefab;
	public float waitTime;
	public float minWaitTime;
	
	public Animation anim;

	// Use this for initialization
	void Awake ()
	{
		// Splines are gathered once, so at least one child BezierSplineComponent must exist before
		// jets can be given a path.
		splines = GetComponentsInChildren<BezierSplineComponent> ();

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
		anim.Rewind ();
		anim.Play ();
		StartCoroutine (GenerateJetsCoroutine ());
	}

	void HandleGameEnd (Notification note)
	{
		anim.Stop ();
		StopAllCoroutines ();
	}

	IEnumerator GenerateJetsCoroutine ()
	{
		while (true) {
			// Each turn waits a random time between minWaitTime and waitTime. A null from Spawn
			// means every pooled jet is in use, so that turn is skipped. The integer Random.Range
			// excludes its upper bound, so the spline index is always valid.
			yield return new WaitForSeconds (Random.Range (minWaitTime, waitTime));
			Jet newJet = PoolManager.Instance.Spawn<Jet> (jetPrefab.name, transform.position, Quaternion.identity);
			if (newJet != null)
				newJet.AssignPathSpline (splines [Random.Range (0, splines.Length)]);
		}
	}
}
