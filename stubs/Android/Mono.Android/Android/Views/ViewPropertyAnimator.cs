// Stand-in for Mono.Android's Android.Views.ViewPropertyAnimator (Android host; see README "Stand-ins").
using System;
using Android.Runtime;

namespace Android.Views {
	/// <summary>Nothing is drawn, so an animation has no frames: when started, the view takes its end values at once and the end action runs.</summary>
	[Register ("android/view/ViewPropertyAnimator", DoNotGenerateAcw = true)]
	public sealed class ViewPropertyAnimator : Java.Lang.Object {
		readonly View view;
		float? alpha;
		Action endAction;

		internal ViewPropertyAnimator (View view) { this.view = view; }

		public long Duration { get; private set; }

		public ViewPropertyAnimator Alpha (float value)
		{
			alpha = value;
			return this;
		}

		public ViewPropertyAnimator SetDuration (long duration)
		{
			Duration = duration;
			return this;
		}

		public ViewPropertyAnimator WithEndAction (Action runnable)
		{
			endAction = runnable;
			return this;
		}

		public void Start ()
		{
			if (alpha.HasValue)
				view.Alpha = alpha.Value;
			endAction?.Invoke ();
		}
	}
}
