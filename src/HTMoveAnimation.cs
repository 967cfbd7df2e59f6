/*
 * Moves the transform by positionOffset in world or local space, relative to its position when the
 * tween is built, and draws a translucent green cube in the editor at the destination while the
 * object is selected.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class HTMoveAnimation : HTControl
    
{
    public Vector3 positionOffset;
    public AnimationSpace space;
    [HideInInspector]
    public Vector3 gizmosCenter;

    public bool useQuadTransition;

    /// <summary>
    /// Mesh bounds are used when a MeshFilter exists, otherwise the BoxCollider size; with neither,
    /// nothing is drawn.
    /// </summary>
    void OnDrawGizmosSelected ()
    {
        MeshFilter meshFilter = GetComponent<MeshFilter> ();

        if (meshFilter != null) {
            Gizmos.color = new Color (0f, 1f, 0f, 0.15f);
            // The offset is added in world space to the transformed bounds centre, whatever space
            // is set.
            gizmosCenter = transform.TransformPoint (meshFilter.sharedMesh.bounds.center) + positionOffset;
            Gizmos.DrawCube (gizmosCenter, Matrix4x4.TRS (transform.position, transform.rotation, transform.localScale) * meshFilter.sharedMesh.bounds.size);
        } else {
            BoxCollider boxCollider = GetComponent<BoxCollider> ();
            if (boxCollider != null) {
                Gizmos.color = new Color (0f, 1f, 0f, 0.15f);
                Gizmos.DrawCube (transform.position + positionOffset, boxCollider.size);
            }
                
        }
         
    }

    public override Tweener ToAnimation ()
    {
        string property = (space == AnimationSpace.Local) ? "localPosition" : "position";
        
        if (easeType == EaseType.AnimationCurve) {
            // The true flag makes positionOffset relative, so an offset of (0,2,0) starting from
            // y=1 ends at y=3.
            tween = HOTween.To (transform, duration, new TweenParms ().Prop (property, positionOffset, true).Delay (delay).Ease (curve));
        } else {
            tween = HOTween.To (transform, duration, new TweenParms ().Prop (property, positionOffset, true).Delay (delay).Ease (easeType));
        }

        return tween;
        
    }

    public override Tweener FromAnimation ()
    {
        string property = (space == AnimationSpace.Local) ? "localPosition" : "position";

        if (easeType == EaseType.AnimationCurve) {
            // Starts at the offset position and moves back to the current one.
            tween = HOTween.From (transform, duration, new TweenParms ().Prop (property, positionOffset, true).Delay (delay).Ease (curve));
        } else {
            tween = HOTween.From (transform, duration, new TweenParms ().Prop (property, positionOffset, true).Delay (delay).Ease (easeType));
        }
        
        return tween;
        
    }

}

/// <summary>
/// Selects the position or localPosition property.
/// </summary>
public enum AnimationSpace
{
    World,
    Local
}
