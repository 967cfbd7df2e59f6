using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// One element's part in a panel's animation: FromAnimation is its entrance, which HTSequence
/// gathers into the sequence of animationName; ToAnimation tweens it the other way.
/// </summary>
public abstract class HTControl : MonoBehaviour
{
	public HTSequenceId animationName;
	public float duration = 0.5f;
	public float delay;
	public EaseType easeType;
	public AnimationCurve curve;
	protected Tweener tween;

	public abstract Tweener ToAnimation ();

	public abstract Tweener FromAnimation ();
}
