/*
 * Base class for screens: Open activates the object and plays the HTSequence keyed by panelId
 * forward, and Close plays it in reverse, deactivating the object once that finishes. Subclasses
 * override Open and Close to attach and detach their handlers, and OnOpenComplete or
 * OnCloseComplete for end hooks.
 */
using UnityEngine;
using System.Collections;

public class UIPanel : MonoBehaviour {
	public HTSequenceId panelId;
	protected UIController uiController;
	public object data;
	public System.Action OnOpenCompleteAction;

	protected virtual void Awake () {
		uiController = transform.root.GetComponentInChildren<UIController>();
	}

	public virtual void Open () {
		gameObject.SetActive (true);
		// OnOpenCompleteAction is read only when the sequence completes, so UIController sets it
		// before calling Open.
		HTSequence.Instance.Play (panelId, false, 1f, onComplete: () => {OnOpenComplete(); if(OnOpenCompleteAction!=null) OnOpenCompleteAction();});
	}

	protected virtual void OnOpenComplete () {
			
	}

	public virtual void Close () {
		HTSequence.Instance.Play (panelId, true, 1f, onComplete: () => {OnCloseComplete(); gameObject.SetActive (false);});

	}

	protected virtual void OnCloseComplete () {

	}

	/// <summary>
	/// Sets alpha on every tk2d sprite and text mesh under obj, keeping their RGB.
	/// </summary>
	public void Dim (GameObject obj, float alpha) {
		tk2dBaseSprite[] baseSprites = obj.GetComponentsInChildren<tk2dBaseSprite> ();
		tk2dTextMesh[] textMesh = obj.GetComponentsInChildren<tk2dTextMesh> ();

		foreach (var item in baseSprites) {
			item.color = new Color (item.color.r, item.color.g, item.color.b, alpha);
		}

		foreach (var item in textMesh) {
			item.color = new Color (item.color.r, item.color.g, item.color.b, alpha);
		}
	}

	protected void ClearMemory () {
		UIController.Instance.StartCoroutine (ClearMemoryCoroutine ());
	}

	protected IEnumerator ClearMemoryCoroutine () {
		System.GC.Collect ();
		yield return Resources.UnloadUnusedAssets ();
	}
}
