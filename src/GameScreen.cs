/*
 * Gameplay panel: it starts gameplay music after four seconds, listens for GameEnded to switch to
 * the game-over panel, and pauses by freezing time scale before showing the pause panel.
 */
using UnityEngine;
using System.Collections;

public class GameScreen : UIPanel {
	public tk2dUIItem btnPause;
	
	public override void Open () {
		base.Open ();
		StartCoroutine(PlayGamePlayMusicCoroutine());
		NotificationCenter.AddListener(HandleGameEnd,NotificationType.GameEnded);
		btnPause.OnClick += HandleBtnPauseClick;
	}

	void HandleBtnPauseClick () {
		Time.timeScale=0f;
		UIController.Instance.ChangePanel(HTSequenceId.PauseScreen);
	}

	IEnumerator PlayGamePlayMusicCoroutine () {
		yield return new WaitForSeconds(4f);
		SoundController.Instance.Play ("gameplay", true, 0.5f);
	}

	public override void Close () {
		NotificationCenter.RemoveListener(HandleGameEnd,NotificationType.GameEnded);
		base.Close ();
		// This also cancels the music coroutine if the panel closes within the four-second wait.
		StopAllCoroutines();
		btnPause.OnClick -= HandleBtnPauseClick;
		
	}
	
	void HandleGameEnd (Notification note)
	{
		UIController.Instance.ChangePanel(HTSequenceId.GameOverScreen);
	}
	
}
