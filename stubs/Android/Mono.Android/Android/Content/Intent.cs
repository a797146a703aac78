// Stand-in for Mono.Android's Android.Content.Intent (Android host; see README "Stand-ins").
using Android.Runtime;

namespace Android.Content {
	[Register ("android/content/Intent", DoNotGenerateAcw = true)]
	public class Intent : Java.Lang.Object {}
}
