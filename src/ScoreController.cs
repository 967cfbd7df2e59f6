using UnityEngine;

/// <summary>
/// Counts the score of a game. When the game ends it is added to the saved body count, which unlocks
/// monsters, and kept as the best streak if higher.
/// </summary>
public class ScoreController : MonoBehaviour
{
	public int Score { get; set; }
	static ScoreController instance;

	public static ScoreController Instance {
		get {
			if (instance == null)
				instance = FindObjectOfType<ScoreController> ();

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
		Score = 0;
	}

	void HandleGameEnd (Notification note)
	{
		PlayerPrefs.SetInt (GameSettings.BODY_COUNT_KEY, PlayerPrefs.GetInt (GameSettings.BODY_COUNT_KEY, 0) + Score);
		if (Score > PlayerPrefs.GetInt (GameSettings.BEST_STREAK_KEY, 0)) {
			PlayerPrefs.SetInt (GameSettings.BEST_STREAK_KEY, Score);
		}
		PlayerPrefs.Save ();
	}
}
