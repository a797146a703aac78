// Stand-in for AndroidX SwipeRefreshLayout's AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout (Android host; see README "Stand-ins").
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.SwipeRefreshLayout.Widget {
	/// <summary>
	/// Keeps whether it shows its spinner (Refreshing). A touch that goes down and is lifted far
	/// enough below where it went down is the user's pull: unless it is disabled or refreshing
	/// already, the spinner shows and its Refresh handlers are told, as Android's does. Nothing is
	/// drawn.
	/// </summary>
	[Register ("androidx/swiperefreshlayout/widget/SwipeRefreshLayout", DoNotGenerateAcw = true)]
	public class SwipeRefreshLayout : ViewGroup {
		// Android's default distance to trigger a refresh (64dp) at a density of 1, with its drag rate of one half.
		const float TriggerDistance = 64f, DragRate = .5f;

		float? downY;

		public SwipeRefreshLayout (Context context) : base (context) {}
		public SwipeRefreshLayout (Context context, IAttributeSet attrs) : base (context, attrs) {}

		public bool Refreshing { get; set; }

		public event EventHandler Refresh;

		public override bool OnTouchEvent (MotionEvent e)
		{
			if (!Enabled || Refreshing)
				return false;
			switch (e.Action) {
			case MotionEventActions.Down:
				downY = e.GetY ();
				return true;
			case MotionEventActions.Up when downY is float start:
				downY = null;
				if ((e.GetY () - start) * DragRate > TriggerDistance) {
					Refreshing = true;
					Refresh?.Invoke (this, EventArgs.Empty);
				}
				return true;
			case MotionEventActions.Cancel:
				downY = null;
				return true;
			default:
				return downY != null;
			}
		}
	}
}
