// Stand-in for the Plugin.CurrentActivity plug-in's Plugin.CurrentActivity.CrossCurrentActivity (see README "Stand-ins").
using Android.App;

namespace Plugin.CurrentActivity {
	/// <summary>Keeps the activity the app last told it is current.</summary>
	public class CrossCurrentActivity {
		public static CrossCurrentActivity Current { get; } = new CrossCurrentActivity ();

		public Activity Activity { get; set; }
	}
}
