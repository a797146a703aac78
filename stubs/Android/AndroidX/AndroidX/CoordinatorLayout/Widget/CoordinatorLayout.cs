// Stand-in for AndroidX CoordinatorLayout's AndroidX.CoordinatorLayout.Widget.CoordinatorLayout (Android host; see README "Stand-ins").
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.CoordinatorLayout.Widget {
	/// <summary>
	/// Adds no child behaviors or layout of its own here, unlike AndroidX.
	/// </summary>
	[Register ("androidx/coordinatorlayout/widget/CoordinatorLayout", DoNotGenerateAcw = true)]
	public class CoordinatorLayout : ViewGroup {
		public CoordinatorLayout (Context context) : base (context) {}
		public CoordinatorLayout (Context context, IAttributeSet attrs) : base (context, attrs) {}
	}
}
