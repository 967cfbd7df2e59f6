/*
 * Main menu panel: on opening it plays menu music, shows the best streak and body count from
 * PlayerPrefs, and listens for UpdateMonsterUI. The arrow button advances GameController's current
 * monster and refreshes the name and unlock label; the play button picks the next available
 * monster and starts the game.
 */
using UnityEngine;
using Holoville.HOTween;

public class MenuScreen : UIPanel {
	public tk2dUIItem btnPlay;
	public tk2dUIItem btnRightArrow;
	public tk2dTextMesh txtMonsterName;
	public tk2dTextMesh counterStreak;
	public tk2dTextMesh counterBodyCount;
	public tk2dTextMesh unlockThreshold;

	public override void Open () {
		btnPlay.OnClick += HandleBtnPlayClick;
		btnRightArrow.OnClick += HandleBtnRightArrowClick;
		SoundController.Instance.Play ("mainmenu", true, 0.5f);
		
		// Missing keys show 0.
		counterStreak.text=PlayerPrefs.GetInt(GameSettings.BEST_STREAK_KEY,0).ToString();
		counterBodyCount.text=PlayerPrefs.GetInt(GameSettings.BODY_COUNT_KEY,0).ToString();
		

		NotificationCenter.AddListener(HandleUpdateMonsterUI,NotificationType.UpdateMonsterUI);
		base.Open ();
		
	}

	/// <summary>
	/// Mirrors Open, so handlers and the listener are never attached twice.
	/// </summary>
	public override void Close () {
		btnPlay.OnClick -= HandleBtnPlayClick;
		btnRightArrow.OnClick -= HandleBtnRightArrowClick;
		NotificationCenter.RemoveListener(HandleUpdateMonsterUI,NotificationType.UpdateMonsterUI);
		base.Close ();
	}


	void HandleUpdateMonsterUI (Notification note)
	{
		UpdateMonsterUI();
	}

	void HandleBtnRightArrowClick () {
		GameController.Instance.GetNextMonster();
		
		UpdateMonsterUI();
	}
	public void UpdateMonsterUI(){
		MonsterController currentMonster=GameController.Instance.currentMonster;
		txtMonsterName.text=currentMonster.monsterName;
		
		
		// Hides the unlock label's parent for unlocked monsters, and fills the threshold text only
		// while it is shown.
		unlockThreshold.transform.parent.gameObject.SetActive(!currentMonster.IsUnlocked);
		if(!currentMonster.IsUnlocked){
			unlockThreshold.text="Unlocked at "+currentMonster.unlockThreshold;
		}
	}
	void HandleBtnPlayClick () {
		GameController.Instance.SetNextAvailableMonster();
		SoundController.Instance.Play ("success", false, 0.5f);
		
		UIController.Instance.ChangePanel (HTSequenceId.GamePlayScreen);
		NotificationCenter.Post(NotificationType.GameStart);
	}

}
