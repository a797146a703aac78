/*
 * Wraps the Java class kotlinx/serialization/internal/ByteArrayBuilder and follows the same
 * pattern as BooleanArrayBuilder, with the JNI signature ([B)V. The public constructor copies the
 * managed bytes into a new Java byte[] and creates the Java object around that array in two steps.
 * Afterwards it copies the Java array back into the managed buffer. The internal constructor wraps
 * an existing Java reference.
 */
using System;
using Android.Runtime;

namespace Kotlinx.Serialization.Internal {

	// Metadata.xml XPath class reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='ByteArrayBuilder']"
	[global::Android.Runtime.Register ("kotlinx/serialization/internal/ByteArrayBuilder", DoNotGenerateAcw=true)]
	public sealed class ByteArrayBuilder : global::Kotlinx.Serialization.Internal.PrimitiveArrayBuilder {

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

		internal ByteArrayBuilder (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static readonly global::Java.Interop.JniPeerMembers _members =  new global::Android.Runtime.XAPeerMembers ("kotlinx/serialization/internal/ByteArrayBuilder", typeof (ByteArrayBuilder));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='ByteArrayBuilder']/constructor[@name='ByteArrayBuilder' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[global::Android.Runtime.Register (".ctor", "([B)V", "")]
		public unsafe ByteArrayBuilder (byte[] bufferWithData) : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java object is already bound to this peer, so construction
			// stops.
			if (((global::Java.Lang.Object) this).Handle != global::System.IntPtr.Zero)
				return;

			// Java receives its own copy of the bytes. Java bytes are signed while C# byte is
			// unsigned, so the bits are kept but values read differently: a managed 200 is seen in
			// Java as -56.
			IntPtr native_bufferWithData = global::Android.Runtime.JNIEnv.NewArray (bufferWithData);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_bufferWithData);
				var __r = _members.InstanceMethods.StartCreateInstance ("([B)V", ((object) this).GetType (), __args);
				// The handle must be bound to this peer before FinishCreateInstance runs, since
				// that step operates on this.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("([B)V", this, __args);
			} finally {
				if (bufferWithData != null) {
					// Writes the Java array's contents back into bufferWithData, then frees the
					// local reference. This happens only when a buffer was given, and it still
					// runs if construction throws.
					global::Android.Runtime.JNIEnv.CopyArray (native_bufferWithData, bufferWithData);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_bufferWithData);
				}
				// Keeps the managed array reachable until the copy-back has finished.
				global::System.GC.KeepAlive (bufferWithData);
			}
		}

	}
}
