/*
 * Tweens localScale to or from an absolute scale with HOTween; unlike the other HT animations it
 * has no curve branch, so easeType is always passed directly.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class HTScaleAnimation : HTControl
    
{

    public Vector3 scale;

    public override Tweener ToAnimation ()
    {   
        tween = HOTween.To (transform, duration, new TweenParms ().Prop ("localScale", scale).Delay (delay).Ease (easeType));
        return tween;
    }

    public override Tweener FromAnimation ()
    {   
        tween = HOTween.From (transform, duration, new TweenParms ().Prop ("localScale", scale).Delay (delay).Ease (easeType));
        return tween;
    }

}
