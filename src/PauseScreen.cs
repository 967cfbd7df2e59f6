/*
 * Pause panel: both buttons restore time scale to 1, which GameScreen set to 0; resume returns to
 * gameplay, while quit posts GameEnded and goes to the main menu.
 */
using UnityEngine;

public class PauseScreen : UIPanel {
	public tk2dUIItem btnQuit;
	public tk2dUIItem btnResume;

	public override void Open () {
		base.Open ();
		btnQuit.OnClick += HandleBtnQuitClick;
		btnResume.OnClick += HandleBtnResumeClick;
	}

	void HandleBtnResumeClick () {
		Time.timeScale=1f;
		UIController.Instance.ChangePanel (HTSequenceId.GamePlayScreen);
	}

	void HandleBtnQuitClick () {
		Time.timeScale=1f;
		NotificationCenter.Post(NotificationType.GameEnded);
		UIController.Instance.ChangePanel (HTSequenceId.MainMenuScreen);
	}

	public override void Close () {
		base.Close ();
		btnQuit.OnClick -= HandleBtnQuitClick;
		btnResume.OnClick -= HandleBtnResumeClick;
	}

}
