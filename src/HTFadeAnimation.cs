/*
 * Tweens the "color" property of the first tk2dSprite, tk2dTextMesh or tk2dSlicedSprite found on
 * the object toward or from targetColor with HOTween, using the duration, delay and easing
 * inherited from HTControl.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;


public class HTFadeAnimation : HTControl
    
{
    object _targetObject;
    public Color targetColor;
    string _property = "color";

    void Awake ()
    {
        _targetObject = GetTargetObject ();
    }

    /// <summary>
    /// Components are checked in this order and the first one present is returned; with none, an
    /// error is logged and null is returned.
    /// </summary>
    object GetTargetObject ()
    {
        tk2dSprite sprite = GetComponent<tk2dSprite> ();
        if (sprite != null) {
            return sprite;
        }

        tk2dTextMesh textMesh = GetComponent<tk2dTextMesh> ();
        if (textMesh != null) {
            return textMesh;
        }

        tk2dSlicedSprite slicedSprite = GetComponent<tk2dSlicedSprite> ();
        if (slicedSprite != null) {
            return slicedSprite;
        }

        Debug.LogError ("No compatible component types were found. Upgrade the HTFadeAnimation to handle other components");
        return null;
    }

    public override Tweener ToAnimation ()
    {
        // The target is resolved here when Awake has not set it.
        if (_targetObject == null) {
            _targetObject = GetTargetObject ();
        }

        // AnimationCurve easing uses the custom curve field; any other ease type is passed
        // directly.
        if (easeType == EaseType.AnimationCurve) {
            tween = HOTween.To (_targetObject, duration, new TweenParms ().Prop (_property, targetColor).Delay (delay).Ease (curve));
        } else {
            tween = HOTween.To (_targetObject, duration, new TweenParms ().Prop (_property, targetColor).Delay (delay).Ease (easeType));
        }

        return tween;
    }

    /// <summary>
    /// From tweens start at targetColor and return to the current colour; unlike ToAnimation, this
    /// does not resolve a missing target.
    /// </summary>
    public override Tweener FromAnimation ()
    {
        if (easeType == EaseType.AnimationCurve) {
            tween = HOTween.From (_targetObject, duration, new TweenParms ().Prop (_property, targetColor).Delay (delay).Ease (curve));
        } else {
            tween = HOTween.From (_targetObject, duration, new TweenParms ().Prop (_property, targetColor).Delay (delay).Ease (easeType));
        }

        return tween;
    }

}
