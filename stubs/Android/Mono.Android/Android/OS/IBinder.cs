// Stand-in for Mono.Android's Android.OS.IBinder (Android host; see README "Stand-ins").
using Android.Runtime;

namespace Android.OS {
	[Register ("android/os/IBinder", "", "Android.OS.IBinderInvoker")]
	public interface IBinder : IJavaObject {}

	/// <summary>A window's token: one for each window a view is attached to.</summary>
	sealed class WindowToken : Java.Lang.Object, IBinder {}
}
