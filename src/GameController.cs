/*
 * Keeps one scene-wide controller that decides which entry of the monsters array is on screen and
 * slides monsters in and out with HOTween tweens. Start shows the monster at currentMonsterIndex.
 * GetNextMonster steps forward and wraps around. SetNextAvailableMonster swaps a locked current
 * monster for an unlocked one. StartGame and StopGame only set and clear the static hasStarted
 * flag.
 */
using UnityEngine;
using Holoville.HOTween;

public class GameController : MonoBehaviour
{
	public static bool hasStarted;
	public MonsterController currentMonster;
	public MonsterController[] monsters;
	public Transform monsterPrepPosition;
	public Transform monsterShownPosition;
	public Transform monsterFadePosition;
	public Transform monsterHidPosition;
	public Shader alphaBlackShader;

	static GameController instance = null;

	/// <summary>
	/// The instance is looked up lazily with FindObjectOfType when Awake has not run yet, so
	/// Tank.Awake and the MonsterController.IsUnlocked setter can reach it whatever their start
	/// order.
	/// </summary>
	public static GameController Instance {
		get {
			if (instance == null)
				instance = FindObjectOfType<GameController> ();

			return instance;
		}
	}
	
	void Awake ()
	{
		// A second controller removes only its own component, not its GameObject, and leaves the
		// first one as the instance.
		if ((instance != null) && (instance != this)) {
			Destroy (this);
			return;
		} 
		
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		foreach (MonsterController monster in monsters) {
			monster.gameObject.SetActive (false);
		}

		// currentMonsterIndex still holds its default 0 here, so the first array entry is the one
		// shown at start.
		monsters [currentMonsterIndex].gameObject.SetActive (true);
		monsters [currentMonsterIndex].transform.position = monsterShownPosition.position;
		currentMonster = monsters [currentMonsterIndex];
	}

	int currentMonsterIndex;
	
	public void SetNextAvailableMonster ()
	{
		if (!currentMonster.IsUnlocked) {
			// The scan runs from the end, so the unlocked monster with the highest index wins; if
			// none is unlocked, nothing changes and no UI update is posted.
			for (int i=monsters.Length-1; i>= 0; i--) {
				if (monsters [i].IsUnlocked) {
					HideMonster (currentMonster);
					ShowMonster (monsters [i]);
					currentMonster = monsters [i];
					currentMonsterIndex = i;
					
					NotificationCenter.Post (NotificationType.UpdateMonsterUI);
					break;
				}
			}
		}
	}

	public void GetNextMonster ()
	{
		HideMonster (currentMonster);
		currentMonsterIndex++;
		
		// The index wraps after the last entry; with 3 monsters, index 2 goes to 0.
		if (currentMonsterIndex == monsters.Length) {
			currentMonsterIndex = 0;
		}
		
		currentMonster = monsters [currentMonsterIndex];
		ShowMonster (currentMonster);
	}

	public void HideMonster (MonsterController monster)
	{
		// The monster tweens to the fade position over half a second, and only when the tween
		// completes is it snapped to the hidden position and deactivated.
		HOTween.To (monster.transform, 0.5f, new TweenParms ()
			.Prop ("position", monsterFadePosition.position)
			.Ease (EaseType.EaseInQuad)
			.OnComplete (() => {
				monster.transform.position = monsterHidPosition.position;
				monster.gameObject.SetActive (false);
			}));
	}

	public void ShowMonster (MonsterController monster)
	{
		// The monster is activated and placed at the prep position before tweening, so it always
		// slides in from the same spot.
		monster.gameObject.SetActive (true);
		monster.transform.position = monsterPrepPosition.position;
		
		HOTween.To (monster.transform, 0.5f, new TweenParms ()
			.Prop ("position", monsterShownPosition.position)
			.Ease (EaseType.EaseInQuad));
	}

	public void StartGame ()
	{
		hasStarted = true;
	}

	public void StopGame ()
	{
		hasStarted = false;
	}

}
