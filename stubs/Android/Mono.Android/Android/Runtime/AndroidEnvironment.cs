// Stand-in for Mono.Android's Android.Runtime.AndroidEnvironment and RaiseThrowableEventArgs (Android host; see README "Stand-ins").
using System;

namespace Android.Runtime {
	/// <summary>The runtime's hook for an exception no managed code caught on an Android thread.</summary>
	public static class AndroidEnvironment {
		public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;

		/// <summary>Hands the exception to the handlers; true when one of them handled it.</summary>
		public static bool RaiseThrowable (Exception exception)
		{
			var args = new RaiseThrowableEventArgs (exception);
			UnhandledExceptionRaiser?.Invoke (null, args);
			return args.Handled;
		}
	}

	public class RaiseThrowableEventArgs : EventArgs {
		public RaiseThrowableEventArgs (Exception e) { Exception = e; }

		public Exception Exception { get; }

		public bool Handled { get; set; }
	}
}
