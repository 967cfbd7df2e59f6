using UnityEngine;
using System;
using System.Collections.Generic;
using Holoville.HOTween;

public enum HTSequenceId
{
	MainMenuScreen,
	GamePlayScreen,
	PauseScreen,
	GameOverScreen
}

/// <summary>
/// Holds one reusable sequence per panel, built from the entrances of the HTControls under this
/// object. Playing it forward opens the panel, backward closes it, whatever Time.timeScale is.
/// </summary>
public class HTSequence : MonoBehaviour
{
	public event EventHandler<HTSequenceEventArgs> OnSequenceComplete;
	Dictionary<HTSequenceId, Sequence> sequenceDictionary = new Dictionary<HTSequenceId, Sequence> ();
	static HTSequence instance;

	public static HTSequence Instance {
		get {
			if (instance == null)
				instance = FindObjectOfType<HTSequence> ();

			return instance;
		}
	}

	/// <summary>
	/// Only active controls are gathered. Each entrance sets its element to its starting values at
	/// once, so every panel starts closed.
	/// </summary>
	public void PopulateSequenceDictionary ()
	{
		foreach (HTControl control in GetComponentsInChildren<HTControl> ()) {
			if (!sequenceDictionary.ContainsKey (control.animationName)) {
				sequenceDictionary.Add (control.animationName, new Sequence (new SequenceParms ().AutoKill (false).UpdateType (UpdateType.TimeScaleIndependentUpdate)));
			}
			sequenceDictionary [control.animationName].Insert (0, control.FromAnimation ());
		}
	}

	/// <summary>
	/// onComplete runs when the play ends, or at once for an id with no controls.
	/// </summary>
	public void Play (HTSequenceId id, bool isReverse, float timeScale, Action onComplete = null)
	{
		Sequence sequence;
		if (!sequenceDictionary.TryGetValue (id, out sequence)) {
			OnPlayComplete (id, isReverse, onComplete);
			return;
		}

		sequence.timeScale = timeScale;
		sequence.ApplyCallback (CallbackType.OnComplete, () => OnPlayComplete (id, isReverse, onComplete));
		if (isReverse) {
			sequence.PlayBackwards ();
		} else {
			sequence.PlayForward ();
		}
	}

	void OnPlayComplete (HTSequenceId id, bool isReverse, Action onComplete)
	{
		if (onComplete != null)
			onComplete ();

		if (OnSequenceComplete != null)
			OnSequenceComplete (this, new HTSequenceEventArgs { animationName = id, isReverse = isReverse });
	}
}
