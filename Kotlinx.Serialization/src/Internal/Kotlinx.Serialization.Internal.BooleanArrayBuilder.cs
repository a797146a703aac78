/*
 * Wraps the Java class kotlinx/serialization/internal/BooleanArrayBuilder, a
 * PrimitiveArrayBuilder, and lets managed code create one from a bool array. The public
 * constructor copies the managed array into a new Java boolean[] and builds the Java object around
 * it. It then copies that Java array back, so the managed buffer reflects any writes made during
 * construction. The internal constructor only wraps an existing Java reference.
 */
using System;
using Android.Runtime;

namespace Kotlinx.Serialization.Internal {

	// Metadata.xml XPath class reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='BooleanArrayBuilder']"
	[global::Android.Runtime.Register ("kotlinx/serialization/internal/BooleanArrayBuilder", DoNotGenerateAcw=true)]
	public sealed class BooleanArrayBuilder : global::Kotlinx.Serialization.Internal.PrimitiveArrayBuilder {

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

		internal BooleanArrayBuilder (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static readonly global::Java.Interop.JniPeerMembers _members =  new global::Android.Runtime.XAPeerMembers ("kotlinx/serialization/internal/BooleanArrayBuilder", typeof (BooleanArrayBuilder));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='BooleanArrayBuilder']/constructor[@name='BooleanArrayBuilder' and count(parameter)=1 and parameter[1][@type='boolean[]']]"
		[global::Android.Runtime.Register (".ctor", "([Z)V", "")]
		public unsafe BooleanArrayBuilder (bool[] bufferWithData) : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java object is already bound to this peer, so no second
			// one is created.
			if (((global::Java.Lang.Object) this).Handle != global::System.IntPtr.Zero)
				return;

			// The Java constructor receives a fresh Java array filled from bufferWithData, not the
			// managed array itself, so the two are separate copies.
			IntPtr native_bufferWithData = global::Android.Runtime.JNIEnv.NewArray (bufferWithData);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_bufferWithData);
				// The signature ([Z)V names one boolean[] parameter, and the same string must be
				// used in both the start and finish calls.
				var __r = _members.InstanceMethods.StartCreateInstance ("([Z)V", ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("([Z)V", this, __args);
			} finally {
				if (bufferWithData != null) {
					// Copies the Java array back into bufferWithData and then deletes its local
					// reference. Both happen only for a non-null buffer, and they run even when
					// construction throws.
					global::Android.Runtime.JNIEnv.CopyArray (native_bufferWithData, bufferWithData);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_bufferWithData);
				}
				// Keeps the managed array reachable until the copy-back is done.
				global::System.GC.KeepAlive (bufferWithData);
			}
		}

	}
}
