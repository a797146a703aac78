// Stand-in for AndroidX Core's AndroidX.Core.OS.CancellationSignal (Android host; see README "Stand-ins").
using Android.Runtime;

namespace AndroidX.Core.OS {
	[Register ("androidx/core/os/CancellationSignal", DoNotGenerateAcw = true)]
	public sealed class CancellationSignal : Java.Lang.Object {
		public bool IsCanceled { get; private set; }

		public void Cancel () => IsCanceled = true;
	}
}
