/*
 * Game-over panel: it plays a failure sound on opening, and its buttons lead either back to
 * gameplay with a GameStart post or to the main menu.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class GameOverScreen : UIPanel {
	public tk2dUIItem btnRetry;
	public tk2dUIItem btnClose;

	public override void Open () {
		SoundController.Instance.Play ("fail", false, 0.1f);
		btnRetry.OnClick += HandleBtnRetryClick;
		btnClose.OnClick += HandleBtnCloseClick;
		base.Open ();
	}

	void HandleBtnCloseClick () {
		UIController.Instance.ChangePanel (HTSequenceId.MainMenuScreen);
	}

	void HandleBtnRetryClick () {
		UIController.Instance.ChangePanel (HTSequenceId.GamePlayScreen);
		NotificationCenter.Post(NotificationType.GameStart);
	}

	/// <summary>
	/// Detaching on close keeps reopening the panel from attaching each handler twice.
	/// </summary>
	public override void Close () {
		btnRetry.OnClick -= HandleBtnRetryClick;
		btnClose.OnClick -= HandleBtnCloseClick;
		base.Close ();
	}

	IEnumerator ClearMemoryCoroutine () {
		System.GC.Collect ();
		yield return Resources.UnloadUnusedAssets ();
	}
}
