// Stand-in for Mono.Android's Android.Runtime.JNINativeWrapper (Android host; see README "Stand-ins").
using System;

namespace Android.Runtime {
	public static class JNINativeWrapper {
		/// <summary>Java never calls back in the stand-in, so the callback is handed back as given.</summary>
		public static Delegate CreateDelegate (Delegate dlg) => dlg;
	}
}
