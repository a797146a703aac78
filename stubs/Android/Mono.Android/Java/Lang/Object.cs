// Stand-in for Mono.Android's Java.Lang.Object (Android host; see README "Stand-ins").
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang {
	/// <summary>
	/// Base of every bound Java type. It keeps the handle it is given (a managed object has none,
	/// as there is no Java VM); wrapping a live Java handle throws NotSupportedException.
	/// </summary>
	[Register ("java/lang/Object", DoNotGenerateAcw = true)]
	public class Object : IJavaObject, IJavaPeerable, IDisposable {
		static readonly JniPeerMembers _members = new XAPeerMembers ("java/lang/Object", typeof (Object));

		IntPtr handle;

		public Object () {}

		public Object (IntPtr handle, JniHandleOwnership transfer) { this.handle = handle; }

		public IntPtr Handle => handle;

		public virtual JniPeerMembers JniPeerMembers => _members;

		protected virtual IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

		protected virtual Type ThresholdType => _members.ManagedPeerType;

		/// <summary>java.lang.Object's own equals: the same object.</summary>
		[Register ("equals", "(Ljava/lang/Object;)Z", "")]
		public virtual bool Equals (Object obj) => ReferenceEquals (this, obj);

		protected void SetHandle (IntPtr value, JniHandleOwnership transfer) { handle = value; }

		public static T GetObject<T> (IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject =>
			handle == IntPtr.Zero ? null : throw JniPeerMembers.NoJava ("java/lang/Object", $"GetObject<{typeof (T).Name}>");

		public static T GetObject<T> (IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject =>
			GetObject<T> (handle, transfer);

		/// <summary>A managed int as a java.lang.Integer, and back.</summary>
		public static implicit operator Object (int value) => new Integer (value);

		public static explicit operator int (Object value) => ((Integer) value).IntValue ();

		public void Dispose ()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}

		protected virtual void Dispose (bool disposing) { handle = IntPtr.Zero; }
	}
}
