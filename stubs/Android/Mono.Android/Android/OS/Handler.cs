// Stand-in for Mono.Android's Android.OS.Handler (Android host; see README "Stand-ins").
using Android.Runtime;

namespace Android.OS {
	[Register ("android/os/Handler", DoNotGenerateAcw = true)]
	public class Handler : Java.Lang.Object {}
}
