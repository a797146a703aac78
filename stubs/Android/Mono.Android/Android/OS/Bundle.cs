// Stand-in for Mono.Android's Android.OS.Bundle (Android host; see README "Stand-ins").
using Android.Runtime;

namespace Android.OS {
	[Register ("android/os/Bundle", DoNotGenerateAcw = true)]
	public sealed class Bundle : Java.Lang.Object {}
}
