/*
 * Exposes a Kotlin serializer for char arrays as a managed wrapper. It overrides the
 * PrimitiveArraySerializer hooks so that each one calls the matching Java method over JNI. The
 * path is the same in every method: build a stack-allocated argument buffer, send nulls as
 * IntPtr.Zero, invoke through the shared _members table, wrap any returned reference, and keep
 * managed arguments alive until Java returns. All state lives in the Java object, which is reached
 * through Instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Internal;

[global::Android.Runtime.Register ("kotlinx/serialization/internal/CharArraySerializer", DoNotGenerateAcw = true)]
public sealed class CharArraySerializer : global::Kotlinx.Serialization.Internal.PrimitiveArraySerializer {
	/// <summary>
	/// Fetches the Java INSTANCE field on each access and wraps it, taking ownership of the local
	/// reference that JNI returns.
	/// </summary>
	[global::Android.Runtime.Register ("INSTANCE")]
	public static global::Kotlinx.Serialization.Internal.CharArraySerializer Instance {
		get {
			return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.CharArraySerializer> (_members.StaticFields.GetObjectValue ("INSTANCE.Lkotlinx/serialization/internal/CharArraySerializer;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// Caches lookups for the char-array serializer's Java class, and all members below resolve
	/// their JNI calls through it. The class name here must match the Register attribute.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/internal/CharArraySerializer", typeof (CharArraySerializer));

	/// <summary>
	/// The new modifier hides the base class's member of the same name, so this returns the
	/// char-array serializer's own class handle.
	/// </summary>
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

	/// <summary>
	/// This property and ThresholdType give the Java.Lang.Object runtime this class's Java class
	/// and managed type for call dispatch.
	/// </summary>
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
	/// Wraps an existing Java reference and is internal, so outside code obtains the object through
	/// Instance.
	/// </summary>
	internal CharArraySerializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	[global::Android.Runtime.Register ("collectionSize", "(Ljava/lang/Object;)I", "")]
	unsafe protected override int CollectionSize (global::Java.Lang.Object _this_collectionSize)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (_this_collectionSize == null ? IntPtr.Zero : ((global::Java.Lang.Object) _this_collectionSize).Handle);
			int __rm = _members.InstanceMethods.InvokeAbstractInt32Method ("collectionSize.(Ljava/lang/Object;)I", this, __args);
			return __rm;
		} finally {
			// Holds the wrapper until the call ends, so Java never reads a handle whose managed
			// owner has already been collected.
			global::System.GC.KeepAlive (_this_collectionSize);
		}

	}

	/// <summary>
	/// The four buffer slots follow the Java parameters: the decoder, the int index, the builder
	/// object, and the boolean checkIndex marked Z. V means the method returns nothing.
	/// </summary>
	[global::Android.Runtime.Register ("readElement", "(Lkotlinx/serialization/encoding/CompositeDecoder;ILjava/lang/Object;Z)V", "")]
	unsafe protected override void ReadElement (global::Kotlinx.Serialization.Encoding.ICompositeDecoder decoder, int index, global::Java.Lang.Object builder, bool checkIndex)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue (decoder == null ? IntPtr.Zero : ((global::Java.Lang.Object) decoder).Handle);
			__args [1] = new JniArgumentValue (index);
			__args [2] = new JniArgumentValue (builder == null ? IntPtr.Zero : ((global::Java.Lang.Object) builder).Handle);
			__args [3] = new JniArgumentValue (checkIndex);
			_members.InstanceMethods.InvokeAbstractVoidMethod ("readElement.(Lkotlinx/serialization/encoding/CompositeDecoder;ILjava/lang/Object;Z)V", this, __args);
		} finally {
			global::System.GC.KeepAlive (decoder);
			global::System.GC.KeepAlive (builder);
		}

	}

	/// <summary>
	/// The local reference Java returns is handed to the new wrapper with TransferLocalRef, and a
	/// null Java result gives null.
	/// </summary>
	[global::Android.Runtime.Register ("toBuilder", "(Ljava/lang/Object;)Ljava/lang/Object;", "")]
	unsafe protected override global::Java.Lang.Object ToBuilder (global::Java.Lang.Object _this_toBuilder)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (_this_toBuilder == null ? IntPtr.Zero : ((global::Java.Lang.Object) _this_toBuilder).Handle);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("toBuilder.(Ljava/lang/Object;)Ljava/lang/Object;", this, __args);
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			global::System.GC.KeepAlive (_this_toBuilder);
		}

	}

	/// <summary>
	/// The size travels by value as the third slot, while the encoder and content are object
	/// references that need KeepAlive.
	/// </summary>
	[global::Android.Runtime.Register ("writeContent", "(Lkotlinx/serialization/encoding/CompositeEncoder;Ljava/lang/Object;I)V", "")]
	unsafe protected override void WriteContent (global::Kotlinx.Serialization.Encoding.ICompositeEncoder encoder, global::Java.Lang.Object content, int size)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (encoder == null ? IntPtr.Zero : ((global::Java.Lang.Object) encoder).Handle);
			__args [1] = new JniArgumentValue (content == null ? IntPtr.Zero : ((global::Java.Lang.Object) content).Handle);
			__args [2] = new JniArgumentValue (size);
			_members.InstanceMethods.InvokeAbstractVoidMethod ("writeContent.(Lkotlinx/serialization/encoding/CompositeEncoder;Ljava/lang/Object;I)V", this, __args);
		} finally {
			global::System.GC.KeepAlive (encoder);
			global::System.GC.KeepAlive (content);
		}

	}

	/// <summary>
	/// A nonvirtual invocation, unlike the abstract dispatch used elsewhere, so exactly this Java
	/// class's checkCapacity runs. The managed override is sealed as well.
	/// </summary>
	[global::Android.Runtime.Register ("checkCapacity", "(Ljava/lang/Object;I)V", "")]
	unsafe protected sealed override void CheckCapacity (global::Java.Lang.Object checkingObject, int size)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (checkingObject == null ? IntPtr.Zero : ((global::Java.Lang.Object) checkingObject).Handle);
			__args [1] = new JniArgumentValue (size);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("checkCapacity.(Ljava/lang/Object;I)V", this, __args);
		} finally {
			global::System.GC.KeepAlive (checkingObject);
		}

	}

	/// <summary>
	/// Takes no arguments, so a null buffer is passed and nothing needs to be kept alive.
	/// </summary>
	[global::Android.Runtime.Register ("builder", "()Ljava/lang/Object;", "")]
	unsafe protected override global::Java.Lang.Object Builder ()
	{
		try {
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("builder.()Ljava/lang/Object;", this, null);
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
		}
	}

	/// <summary>
	/// Converts through Java's toResult with one object in and one wrapped object out, and keeps p0
	/// alive until Java returns.
	/// </summary>
	[global::Android.Runtime.Register ("toResult", "(Ljava/lang/Object;)Ljava/lang/Object;", "")]
	unsafe protected override global::Java.Lang.Object ToResult (global::Java.Lang.Object p0)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("toResult.(Ljava/lang/Object;)Ljava/lang/Object;", this, __args);
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			global::System.GC.KeepAlive (p0);
		}

	}

	/// <summary>
	/// Returns Java's int result for the builder unchanged.
	/// </summary>
	[global::Android.Runtime.Register ("builderSize", "(Ljava/lang/Object;)I", "")]
	unsafe protected override int BuilderSize (global::Java.Lang.Object p0)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			int __rm = _members.InstanceMethods.InvokeAbstractInt32Method ("builderSize.(Ljava/lang/Object;)I", this, __args);
			return __rm;
		} finally {
			global::System.GC.KeepAlive (p0);
		}

	}

	/// <summary>
	/// Sends the target object, the int index and the element in signature order; only the two
	/// references are kept alive.
	/// </summary>
	[global::Android.Runtime.Register ("insert", "(Ljava/lang/Object;ILjava/lang/Object;)V", "")]
	unsafe protected override void Insert (global::Java.Lang.Object _this_insert, int index, global::Java.Lang.Object element)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (_this_insert == null ? IntPtr.Zero : ((global::Java.Lang.Object) _this_insert).Handle);
			__args [1] = new JniArgumentValue (index);
			__args [2] = new JniArgumentValue (element == null ? IntPtr.Zero : ((global::Java.Lang.Object) element).Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod ("insert.(Ljava/lang/Object;ILjava/lang/Object;)V", this, __args);
		} finally {
			global::System.GC.KeepAlive (_this_insert);
			global::System.GC.KeepAlive (element);
		}

	}

	/// <summary>
	/// Each call fetches a fresh result from Java's empty method; nothing is stored on the managed
	/// side.
	/// </summary>
	[global::Android.Runtime.Register ("empty", "()Ljava/lang/Object;", "")]
	unsafe protected override global::Java.Lang.Object Empty ()
	{
		try {
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("empty.()Ljava/lang/Object;", this, null);
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
		}
	}

}
