// Stand-in for Mono.Android's Android.Animation.Animator, ValueAnimator, AnimatorSet and ArgbEvaluator (Android host; see README "Stand-ins").
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Animation {
	public enum ValueAnimatorRepeatMode {
		Restart = 1,
		Reverse = 2,
	}

	/// <summary>An animator keeps its settings and state; no frames run here, so started animators stay at their start values.</summary>
	[Register ("android/animation/Animator", DoNotGenerateAcw = true)]
	public abstract class Animator : Java.Lang.Object {
		public virtual bool IsRunning { get; private set; }

		public virtual bool IsPaused { get; private set; }

		public virtual void Start () { IsRunning = true; IsPaused = false; }

		public virtual void Pause () { if (IsRunning) IsPaused = true; }

		public virtual void Resume () => IsPaused = false;

		public virtual void End () { IsRunning = false; IsPaused = false; }

		/// <summary>
		/// Same as End here; the library's End jumps to the final value, while Cancel stops where
		/// it is.
		/// </summary>
		public virtual void Cancel () => End ();
	}

	[Register ("android/animation/TypeEvaluator", "", "Android.Animation.ITypeEvaluatorInvoker")]
	public interface ITypeEvaluator : IJavaObject {}

	[Register ("android/animation/ArgbEvaluator", DoNotGenerateAcw = true)]
	public class ArgbEvaluator : Java.Lang.Object, ITypeEvaluator {}

	[Register ("android/animation/ValueAnimator", DoNotGenerateAcw = true)]
	public class ValueAnimator : Animator {
		readonly List<IAnimatorUpdateListener> listeners = new List<IAnimatorUpdateListener> ();

		public const int Infinite = -1;

		internal ValueAnimator (Java.Lang.Object [] values) { AnimatedValue = values.Length > 0 ? values [0] : null; }

		public static ValueAnimator OfInt (params int [] values) => new ValueAnimator (Array.ConvertAll (values, v => (Java.Lang.Object) v));

		/// <summary>
		/// The evaluator is ignored, as nothing is ever interpolated.
		/// </summary>
		public static ValueAnimator OfObject (ITypeEvaluator evaluator, params Java.Lang.Object [] values) => new ValueAnimator (values);

		public virtual Java.Lang.Object AnimatedValue { get; }

		public virtual long Duration { get; private set; }

		public virtual long CurrentPlayTime { get; set; }

		public virtual int RepeatCount { get; set; }

		public virtual ValueAnimatorRepeatMode RepeatMode { get; set; }

		public event EventHandler<AnimatorUpdateEventArgs> Update;

		/// <summary>
		/// Accepts a negative duration, which ValueAnimator rejects with IllegalArgumentException.
		/// </summary>
		public virtual ValueAnimator SetDuration (long duration)
		{
			Duration = duration;
			return this;
		}

		/// <summary>
		/// Listeners are kept but never called, and the Update event is never raised either.
		/// </summary>
		public virtual void AddUpdateListener (IAnimatorUpdateListener listener) => listeners.Add (listener);

		[Register ("android/animation/ValueAnimator$AnimatorUpdateListener", "", "Android.Animation.ValueAnimator/IAnimatorUpdateListenerInvoker")]
		public interface IAnimatorUpdateListener : IJavaObject {
			void OnAnimationUpdate (ValueAnimator animation);
		}

		public class AnimatorUpdateEventArgs : EventArgs {
			public AnimatorUpdateEventArgs (ValueAnimator animation) { Animation = animation; }

			public ValueAnimator Animation { get; }
		}
	}

	[Register ("android/animation/AnimatorSet", DoNotGenerateAcw = true)]
	public sealed class AnimatorSet : Animator {
		public IList<Animator> Animators { get; } = new List<Animator> ();

		public void PlayTogether (params Animator [] items)
		{
			foreach (var item in items)
				Animators.Add (item);
		}

		public Builder Play (Animator anim)
		{
			Animators.Add (anim);
			return new Builder ();
		}

		[Register ("android/animation/AnimatorSet$Builder", DoNotGenerateAcw = true)]
		public sealed class Builder : Java.Lang.Object {}
	}
}
