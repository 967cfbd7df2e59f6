// Stand-in for HOTween (Holoville.HOTween), the tweening library, which can't be had here: a small
// working replacement with only the members the game calls. A tween sets named fields or properties
// (Vector3, Color, float) of any object by reflection every frame, with real easing; a Sequence plays
// its tweens forward, backward or in loops. Everything advances on game time unless a sequence is
// told to ignore Time.timeScale.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
	public enum EaseType
	{
		Linear,
		EaseInQuad,
		EaseOutQuad,
		EaseInOutQuad,
		EaseOutElastic,
		AnimationCurve
	}

	public enum UpdateType
	{
		Update,
		TimeScaleIndependentUpdate
	}

	public enum CallbackType
	{
		OnComplete
	}

	public static class HOTween
	{
		static TweenRunner runner;

		internal static TweenRunner Runner {
			get {
				if (runner == null)
					runner = new GameObject ("HOTween").AddComponent<TweenRunner> ();
				return runner;
			}
		}

		public static Tweener To (object target, float duration, TweenParms parms)
		{
			return Start (new Tweener (target, duration, parms, false));
		}

		// Sets the target to the given values at once; the tween ends at the target's own values.
		public static Tweener From (object target, float duration, TweenParms parms)
		{
			return Start (new Tweener (target, duration, parms, true));
		}

		static Tweener Start (Tweener tween)
		{
			Runner.tweens.Add (tween);
			return tween;
		}
	}

	public class TweenParms
	{
		internal List<Tweener.Property> properties = new List<Tweener.Property> ();
		internal float delay;
		internal Func<float, float> ease = t => Easing (EaseType.EaseOutQuad, t);
		internal Action onComplete;

		public TweenParms Prop (string name, object value)
		{
			return Prop (name, value, false);
		}

		public TweenParms Prop (string name, object value, bool isRelative)
		{
			properties.Add (new Tweener.Property { name = name, value = value, relative = isRelative });
			return this;
		}

		public TweenParms Delay (float delay)
		{
			this.delay = delay;
			return this;
		}

		public TweenParms Ease (EaseType easeType)
		{
			ease = t => Easing (easeType, t);
			return this;
		}

		public TweenParms Ease (AnimationCurve curve)
		{
			ease = curve.Evaluate;
			return this;
		}

		public TweenParms OnComplete (Action action)
		{
			onComplete = action;
			return this;
		}

		static float Easing (EaseType easeType, float t)
		{
			switch (easeType) {
			case EaseType.EaseInQuad:
				return t * t;
			case EaseType.EaseOutQuad:
				return t * (2 - t);
			case EaseType.EaseInOutQuad:
				return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
			case EaseType.EaseOutElastic:
				return t <= 0 || t >= 1 ? t : (float)(Math.Pow (2, -10 * t) * Math.Sin ((t - 0.075) * 2 * Math.PI / 0.3) + 1);
			default:
				return t;
			}
		}
	}

	public class Tweener
	{
		internal class Property
		{
			public string name;
			public object target, value, start, end;
			public bool relative;
			public PropertyInfo property;
			public FieldInfo variable;

			public object Value {
				get { return property != null ? property.GetValue (target) : variable.GetValue (target); }
				set {
					if (property != null)
						property.SetValue (target, value);
					else
						variable.SetValue (target, value);
				}
			}
		}

		internal float duration, delay, elapsed;
		internal Action onComplete;
		TweenParms parms;
		bool started;

		internal Tweener (object target, float duration, TweenParms parms, bool from)
		{
			this.duration = duration;
			this.parms = parms;
			delay = parms.delay;
			onComplete = parms.onComplete;
			foreach (Property p in parms.properties) {
				p.target = target;
				p.property = target.GetType ().GetProperty (p.name);
				p.variable = target.GetType ().GetField (p.name);
				if (from) {
					p.end = p.Value;
					p.start = p.relative ? (dynamic)p.end + (dynamic)p.value : p.value;
					p.Value = p.start;
				}
			}
			started = from;
		}

		// Sets every property at this time after the delay; a To tween takes its start values the
		// first time.
		internal void Apply (float time)
		{
			if (!started) {
				started = true;
				foreach (Property p in parms.properties) {
					p.start = p.Value;
					p.end = p.relative ? (dynamic)p.start + (dynamic)p.value : p.value;
				}
			}
			float e = parms.ease (duration > 0 ? Mathf.Clamp (time / duration, 0, 1) : 1);
			foreach (Property p in parms.properties)
				p.Value = e == 0 ? p.start : e == 1 ? p.end : (dynamic)p.start + ((dynamic)p.end - (dynamic)p.start) * e;
		}

		internal bool Advance (float deltaTime)
		{
			elapsed += deltaTime;
			if (elapsed >= delay)
				Apply (elapsed - delay);
			return elapsed >= delay + duration;
		}
	}

	public class SequenceParms
	{
		internal bool autoKill = true;
		internal int loops = 1;
		internal bool ignoreTimeScale;

		public SequenceParms AutoKill (bool autoKill)
		{
			this.autoKill = autoKill;
			return this;
		}

		// -1 loops for ever.
		public SequenceParms Loops (int loops)
		{
			this.loops = loops;
			return this;
		}

		public SequenceParms UpdateType (UpdateType updateType)
		{
			ignoreTimeScale = updateType == global::Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate;
			return this;
		}
	}

	// Created paused; Play goes on in the direction it last had.
	public class Sequence
	{
		public float timeScale = 1;
		List<KeyValuePair<float, Tweener>> items = new List<KeyValuePair<float, Tweener>> ();
		SequenceParms parms;
		Action onComplete;
		float elapsed, duration;
		int loopsDone;
		bool playing, backwards;

		public Sequence (SequenceParms parms)
		{
			this.parms = parms;
			HOTween.Runner.sequences.Add (this);
		}

		public void Insert (float time, Tweener tween)
		{
			HOTween.Runner.tweens.Remove (tween);
			items.Add (new KeyValuePair<float, Tweener> (time, tween));
			duration = Math.Max (duration, time + tween.delay + tween.duration);
		}

		public void Play ()
		{
			playing = true;
		}

		public void Pause ()
		{
			playing = false;
		}

		public void PlayForward ()
		{
			backwards = false;
			Play ();
		}

		public void PlayBackwards ()
		{
			backwards = true;
			Play ();
		}

		public void ApplyCallback (CallbackType callbackType, Action callback)
		{
			onComplete = callback;
		}

		// Returns false once the sequence is killed.
		internal bool Update ()
		{
			if (!playing)
				return true;
			float step = (parms.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime) * timeScale;
			elapsed += backwards ? -step : step;
			bool done = backwards ? elapsed <= 0 : elapsed >= duration;
			if (done && !backwards && (parms.loops < 0 || ++loopsDone < parms.loops)) {
				Apply (duration);
				elapsed -= duration;
				done = false;
			}
			if (done)
				elapsed = backwards ? 0 : duration;
			Apply (elapsed);
			if (!done)
				return true;
			playing = false;
			loopsDone = 0;
			if (onComplete != null)
				onComplete ();
			return !parms.autoKill;
		}

		// A tween not reached yet keeps its values going forward and goes back to its start going
		// backward.
		void Apply (float time)
		{
			foreach (KeyValuePair<float, Tweener> item in items) {
				float local = time - item.Key - item.Value.delay;
				if (local >= 0 || backwards)
					item.Value.Apply (local);
			}
		}
	}
}

namespace Holoville.HOTween.Core
{
	// Advances every tween and sequence once a frame, as HOTween's own hidden object does.
	public class TweenRunner : MonoBehaviour
	{
		internal List<Tweener> tweens = new List<Tweener> ();
		internal List<Sequence> sequences = new List<Sequence> ();

		void Update ()
		{
			foreach (Tweener tween in tweens.ToArray ()) {
				if (tweens.Contains (tween) && tween.Advance (Time.deltaTime)) {
					tweens.Remove (tween);
					if (tween.onComplete != null)
						tween.onComplete ();
				}
			}
			foreach (Sequence sequence in sequences.ToArray ()) {
				if (!sequence.Update ())
					sequences.Remove (sequence);
			}
		}
	}
}
