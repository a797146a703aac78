/*
 * Makes a Kotlin char-array builder available from .NET, either by wrapping an existing Java
 * object or by building a new one from a managed char array. The public constructor copies the
 * array into a new Java array and runs the Java constructor through the shared _members table.
 * Afterwards it copies the Java array's contents back into the managed array and frees the Java
 * array.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Internal;

[global::Android.Runtime.Register ("kotlinx/serialization/internal/CharArrayBuilder", DoNotGenerateAcw = true)]
public sealed class CharArrayBuilder : global::Kotlinx.Serialization.Internal.PrimitiveArrayBuilder {
	static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/internal/CharArrayBuilder", typeof (CharArrayBuilder));

	internal static new IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}
	
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get {
			return _members;
		}
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	internal CharArrayBuilder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	/// <summary>
	/// The signature ([C)V means a constructor that takes one char array.
	/// </summary>
	[global::Android.Runtime.Register (".ctor", "([C)V", "")]
	unsafe public CharArrayBuilder (char[] bufferWithData) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		const string __id = "([C)V";
		// A handle that is already set means the Java object exists, so construction stops here
		// instead of creating a second one.
		if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
			return;
		// Java receives a new Java array holding a copy of the managed chars, passed as a local
		// reference.
		IntPtr native_bufferWithData = global::Android.Runtime.JNIEnv.NewArray (bufferWithData);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_bufferWithData);
			// StartCreateInstance allocates the Java object, SetHandle binds it to this wrapper,
			// and only then does FinishCreateInstance run the Java constructor. This order must be
			// kept.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
		} finally {
			// Runs even if construction throws. It copies anything Java wrote back into
			// bufferWithData and releases the local array reference, and it is skipped when no
			// array was passed.
			if (bufferWithData != null) {
				global::Android.Runtime.JNIEnv.CopyArray (native_bufferWithData, bufferWithData);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_bufferWithData);
			}
			global::System.GC.KeepAlive (bufferWithData);
		}

	}

}
