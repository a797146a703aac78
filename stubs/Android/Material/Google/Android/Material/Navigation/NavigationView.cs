// Stand-in for Material Components' Google.Android.Material.Navigation.NavigationView (Android host; see README "Stand-ins").
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Google.Android.Material.Navigation {
	/// <summary>A navigation drawer; its header views are kept apart from its children, as on Android.</summary>
	[Register ("com/google/android/material/navigation/NavigationView", DoNotGenerateAcw = true)]
	public class NavigationView : FrameLayout {
		readonly List<View> headers = new List<View> ();

		public NavigationView (Context context) : base (context) {}
		public NavigationView (Context context, IAttributeSet attrs) : base (context, attrs) {}

		public virtual View GetHeaderView (int index) => index >= 0 && index < headers.Count ? headers [index] : null;
	}
}
