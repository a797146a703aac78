// Stand-in for Mono.Android's Android.Runtime.IJavaObject (Android host; see README "Stand-ins").
using System;

namespace Android.Runtime {
	public interface IJavaObject : IDisposable {
		IntPtr Handle { get; }
	}
}
