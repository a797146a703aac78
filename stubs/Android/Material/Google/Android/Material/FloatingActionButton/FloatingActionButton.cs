// Stand-in for Material Components' Google.Android.Material.FloatingActionButton.FloatingActionButton (Android host; see README "Stand-ins").
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Google.Android.Material.FloatingActionButton {
	/// <summary>A round image button; a click reaches its listeners as any view's does.</summary>
	[Register ("com/google/android/material/floatingactionbutton/FloatingActionButton", DoNotGenerateAcw = true)]
	public class FloatingActionButton : ImageButton {
		public FloatingActionButton (Context context) : base (context) {}
		public FloatingActionButton (Context context, IAttributeSet attrs) : base (context, attrs) {}
	}
}
