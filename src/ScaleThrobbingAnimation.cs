/*
 * Loops a throb forever: after delay, the scale grows to scaleExtent times the Awake scale over
 * 0.6 s, then springs back elastically over 0.6 s; enabling plays it and disabling pauses it.
 */
using UnityEngine;
using Holoville.HOTween;

public class ScaleThrobbingAnimation : MonoBehaviour {
	public float delay;
	
	public float scaleExtent=1.1f;
	
	Vector3 originalScale;
	public Sequence sequence;
	// Use this for initialization
	void Awake () {
		
		originalScale=transform.localScale;
		
		// AutoKill false keeps the sequence alive for repeated pause and play.
		sequence = new Sequence(new SequenceParms().AutoKill(false).Loops(-1));
		sequence.Insert(delay,HOTween.To(transform,0.6f,new TweenParms().Prop("localScale", originalScale*scaleExtent,false).Ease(EaseType.EaseInOutQuad)));
		sequence.Insert(delay+0.6f,HOTween.To(transform,0.6f,new TweenParms().Prop("localScale", originalScale,false).Ease(EaseType.EaseOutElastic)));
		
	}
	void OnEnable(){
		sequence.Play();
	}
	
	void OnDisable(){
		sequence.Pause();
	}
}
