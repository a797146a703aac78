/*
 * Wraps the Kotlin serializer object for single bytes as a managed IKSerializer, forwarding the
 * descriptor lookup, serialization and deserialization to the Java object over JNI. Each call
 * builds a stack-allocated argument buffer, invokes the Java method by name and JNI signature
 * through the shared _members table, and wraps any returned reference. There is no public
 * constructor, so the Java singleton is reached through Instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Internal;

[global::Android.Runtime.Register ("kotlinx/serialization/internal/ByteSerializer", DoNotGenerateAcw = true)]
public sealed class ByteSerializer : global::Java.Lang.Object, global::Kotlinx.Serialization.IKSerializer {
	/// <summary>
	/// Each access reads the Java static INSTANCE field afresh and wraps the result, taking
	/// ownership of the local reference.
	/// </summary>
	[global::Android.Runtime.Register ("INSTANCE")]
	public static global::Kotlinx.Serialization.Internal.ByteSerializer Instance {
		get {
			return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.ByteSerializer> (_members.StaticFields.GetObjectValue ("INSTANCE.Lkotlinx/serialization/internal/ByteSerializer;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// The single lookup cache for the Java class, shared by every member below. Its class name
	/// must stay in step with the Register attribute on the class.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/internal/ByteSerializer", typeof (ByteSerializer));

	/// <summary>
	/// Raw JNI handle of the Java class, taken from the same table as every other member.
	/// </summary>
	internal static IntPtr class_ref {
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

	/// <summary>
	/// Wraps an already existing Java object, with transfer deciding who owns the incoming
	/// reference.
	/// </summary>
	internal ByteSerializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	/// <summary>
	/// Every read calls the Java getDescriptor method. The result is not cached and is wrapped as
	/// an ISerialDescriptor.
	/// </summary>
	public unsafe global::Kotlinx.Serialization.Descriptors.ISerialDescriptor Descriptor {
		[global::Android.Runtime.Register ("getDescriptor", "()Lkotlinx/serialization/descriptors/SerialDescriptor;", "")]
		get {
			try {
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getDescriptor.()Lkotlinx/serialization/descriptors/SerialDescriptor;", this, null);
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}

	/// <summary>
	/// Returns the decoded value as a plain Java.Lang.Object, so the caller must convert it to the
	/// type it expects. The decoder is kept alive until Java returns.
	/// </summary>
	[global::Android.Runtime.Register ("deserialize", "(Lkotlinx/serialization/encoding/Decoder;)Ljava/lang/Object;", "")]
	public unsafe global::Java.Lang.Object Deserialize (global::Kotlinx.Serialization.Encoding.IDecoder decoder)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (decoder == null ? IntPtr.Zero : ((global::Java.Lang.Object) decoder).Handle);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("deserialize.(Lkotlinx/serialization/encoding/Decoder;)Ljava/lang/Object;", this, __args);
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			global::System.GC.KeepAlive (decoder);
		}

	}

	/// <summary>
	/// The value is passed as an object reference, so a null value reaches Java as null. Both
	/// arguments are kept alive through the call.
	/// </summary>
	[global::Android.Runtime.Register ("serialize", "(Lkotlinx/serialization/encoding/Encoder;Ljava/lang/Object;)V", "")]
	public unsafe void Serialize (global::Kotlinx.Serialization.Encoding.IEncoder encoder, global::Java.Lang.Object value)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (encoder == null ? IntPtr.Zero : ((global::Java.Lang.Object) encoder).Handle);
			__args [1] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod ("serialize.(Lkotlinx/serialization/encoding/Encoder;Ljava/lang/Object;)V", this, __args);
		} finally {
			global::System.GC.KeepAlive (encoder);
			global::System.GC.KeepAlive (value);
		}

	}

}
