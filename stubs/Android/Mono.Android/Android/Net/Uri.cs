// Stand-in for Mono.Android's Android.Net.Uri (Android host; see README "Stand-ins").
using Android.Runtime;

namespace Android.Net {
	[Register ("android/net/Uri", DoNotGenerateAcw = true)]
	public abstract class Uri : Java.Lang.Object {}
}
