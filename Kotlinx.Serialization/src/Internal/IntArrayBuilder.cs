/*
 * Lets .NET create the Java class kotlinx/serialization/internal/IntArrayBuilder from a managed
 * int array. The public constructor copies the array into a new Java int[], calls the Java
 * constructor with it, binds the resulting object to this peer and then copies the Java array back
 * over the managed one, so the caller's array shows any change Java made during construction.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Internal {
	/// <summary>
	/// <para>This class is used as a mutable builder for an array in place of <see cref="Java.Util.ArrayList" />. </para>
	/// </summary>
	[global::Android.Runtime.Register ("kotlinx/serialization/internal/IntArrayBuilder", DoNotGenerateAcw=true)]
	public sealed partial class IntArrayBuilder : global::Kotlinx.Serialization.Internal.PrimitiveArrayBuilder {
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal IntArrayBuilder (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
[global::Android.Runtime.Register (".ctor", "([I)V", "")]
		public unsafe IntArrayBuilder (int[] bufferWithData) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A handle already bound means a Java object exists for this peer, so no second one is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			// The Java array is a separate copy that is read back once below; Java writes to it
			// after this constructor returns are not seen in bufferWithData.
			IntPtr native_bufferWithData = global::Android.Runtime.JNIEnv.NewArray (bufferWithData);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_bufferWithData);
				global::Java.Interop.JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("([I)V", GetType (), __args);
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("([I)V", this, __args);
			} finally {
				// Copy-back and release run only for a non-null array, and they also run when
				// construction throws.
				if (bufferWithData != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_bufferWithData, bufferWithData);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_bufferWithData);
				}
				// Keeps the managed array reachable until the copy-back and release have finished.
				GC.KeepAlive (bufferWithData);
			}
		}
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("kotlinx/serialization/internal/IntArrayBuilder", typeof (IntArrayBuilder));
	}
}
