// Stand-in for Mono.Android's Android.Content.Context (Android host; see README "Stand-ins").
using Android.Runtime;

namespace Android.Content {
	[Register ("android/content/Context", DoNotGenerateAcw = true)]
	public abstract class Context : Java.Lang.Object {}
}
