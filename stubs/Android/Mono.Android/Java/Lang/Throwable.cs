// Stand-in for Mono.Android's Java.Lang.Throwable, Exception and IllegalArgumentException (Android host; see README "Stand-ins").
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang {
	/// <summary>A Java throwable as a .NET exception; it keeps the handle it is given, like Java.Lang.Object.</summary>
	[Register ("java/lang/Throwable", DoNotGenerateAcw = true)]
	public class Throwable : global::System.Exception, IJavaObject, IJavaPeerable {
		static readonly JniPeerMembers _members = new XAPeerMembers ("java/lang/Throwable", typeof (Throwable));

		IntPtr handle;

		/// <summary>
		/// The transfer argument is ignored and the handle is kept as it is; Mono.Android takes
		/// over the JNI reference as transfer says and releases it on Dispose, which here only
		/// clears the field.
		/// </summary>
		public Throwable (IntPtr handle, JniHandleOwnership transfer) { this.handle = handle; }

		public IntPtr Handle => handle;

		public virtual JniPeerMembers JniPeerMembers => _members;

		protected virtual IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

		protected virtual Type ThresholdType => _members.ManagedPeerType;

		protected void SetHandle (IntPtr value, JniHandleOwnership transfer) { handle = value; }

		public void Dispose ()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}

		protected virtual void Dispose (bool disposing) { handle = IntPtr.Zero; }
	}

	[Register ("java/lang/Exception", DoNotGenerateAcw = true)]
	public class Exception : Throwable {
		public Exception (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}
	}

	[Register ("java/lang/IllegalArgumentException", DoNotGenerateAcw = true)]
	public class IllegalArgumentException : Exception {
		public IllegalArgumentException (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}
	}
}
