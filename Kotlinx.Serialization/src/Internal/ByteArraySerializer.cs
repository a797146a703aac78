/*
 * Exposes a Kotlin serializer for byte arrays to .NET as a managed wrapper, and every member
 * forwards to the matching Java method or static field over JNI through the shared _members table.
 * Calls from the PrimitiveArraySerializer base reach the overrides here. Each override packs its
 * arguments into a stack-allocated JNI argument buffer, invokes the Java method by name and
 * signature, and wraps any returned reference in a managed object. The only constructor wraps an
 * existing Java reference, so the shared object is reached through Instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Internal;

[global::Android.Runtime.Register ("kotlinx/serialization/internal/ByteArraySerializer", DoNotGenerateAcw = true)]
public sealed class ByteArraySerializer : global::Kotlinx.Serialization.Internal.PrimitiveArraySerializer {
	/// <summary>
	/// Reads the Java static INSTANCE field on every access. TransferLocalRef hands the returned
	/// local reference to the wrapper, which takes ownership of it.
	/// </summary>
	[global::Android.Runtime.Register ("INSTANCE")]
	public static global::Kotlinx.Serialization.Internal.ByteArraySerializer Instance {
		get {
			return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.ByteArraySerializer> (_members.StaticFields.GetObjectValue ("INSTANCE.Lkotlinx/serialization/internal/ByteArraySerializer;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// Caches JNI class, field and method lookups for the Java class named here, keyed by the
	/// name-and-signature strings each member passes in. Every member of this class goes through
	/// this one table.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/internal/ByteArraySerializer", typeof (ByteArraySerializer));

	/// <summary>
	/// Raw JNI handle of the Java class. The new modifier hides the base class's member of the same
	/// name, so callers asking this type get this class's handle rather than the parent's.
	/// </summary>
	internal static new IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}
	
	/// <summary>
	/// Returning this class's table makes JNI calls made through the base class resolve against the
	/// byte-array serializer class and not the parent class.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get {
			return _members;
		}
	}

	/// <summary>
	/// This property and ThresholdType report this class's Java class and managed type to the
	/// Java.Lang.Object runtime, which consults them when dispatching calls on this object.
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
	/// Wraps a Java object that already exists; transfer says whether the wrapper takes over the
	/// reference. The constructor is internal, so outside code obtains the object through Instance.
	/// </summary>
	internal ByteArraySerializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	[global::Android.Runtime.Register ("collectionSize", "(Ljava/lang/Object;)I", "")]
	unsafe protected override int CollectionSize (global::Java.Lang.Object _this_collectionSize)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (_this_collectionSize == null ? IntPtr.Zero : ((global::Java.Lang.Object) _this_collectionSize).Handle);
			int __rm = _members.InstanceMethods.InvokeAbstractInt32Method ("collectionSize.(Ljava/lang/Object;)I", this, __args);
			return __rm;
		} finally {
			// Keeps the managed wrapper reachable until the JNI call has returned, so its handle
			// is not released while Java is still using it.
			global::System.GC.KeepAlive (_this_collectionSize);
		}

	}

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
			// Only the two object arguments need KeepAlive, because index and checkIndex travel by
			// value.
			global::System.GC.KeepAlive (decoder);
			global::System.GC.KeepAlive (builder);
		}

	}

	/// <summary>
	/// The Java result arrives as a local reference and is wrapped with TransferLocalRef, so the
	/// returned wrapper owns it.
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
	/// Sends the encoder, the content and the int size in three slots, in the order the Java method
	/// declares them.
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
	/// Unlike the other overrides, this one uses a nonvirtual call. It therefore runs this Java
	/// class's own checkCapacity even where a subclass defines another, and the managed override is
	/// sealed to match.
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
	/// Takes no arguments, so null stands in for the argument buffer and the finally block has
	/// nothing to keep alive.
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
	/// One object goes in and one wrapped object comes out; p0 is kept alive until Java returns.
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
	/// Forwards to Java's builderSize and returns its int unchanged, with no conversion or checks
	/// on the managed side.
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
	/// The int index sits in the middle slot between the two object references, following the
	/// (Ljava/lang/Object;ILjava/lang/Object;)V signature.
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
	/// Asks Java for its empty value on each call; nothing is cached on the managed side.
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
