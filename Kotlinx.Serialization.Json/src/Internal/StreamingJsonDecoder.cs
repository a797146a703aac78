/*
 * Exposes the Java streaming JSON decoder to managed code. Each managed member turns its arguments
 * into JNI values, invokes the Java member that the static _members table finds by name and
 * signature, and wraps any returned reference. Members whose Register attribute names a handler
 * can also be called from Java: the handler lazily builds a delegate to a static n_ method, which
 * finds the managed wrapper and calls the managed virtual, so a managed subclass override runs.
 * Object arguments stay alive through GC.KeepAlive until each JNI call returns.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Json.Internal;

[global::Android.Runtime.Register("kotlinx/serialization/json/internal/StreamingJsonDecoder", DoNotGenerateAcw=true)]
public partial class StreamingJsonDecoder : global::Kotlinx.Serialization.Encoding.AbstractDecoder, global::Kotlinx.Serialization.Json.IJsonDecoder {
    /// <summary>
    /// Delegates for Java-to-managed callbacks. Each is built on first request by its Get...Handler
    /// method and reused after that.
    /// </summary>
    static Delegate? cb_getSerializersModule;
    static Delegate? cb_decodeElementIndex_Lkotlinx_serialization_descriptors_SerialDescriptor_;
    static Delegate? cb_decodeJsonElement;
    static Delegate? cb_decodeSerializableValue_Lkotlinx_serialization_DeserializationStrategy_;
	// Metadata.xml XPath field reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='StreamingJsonDecoder']/field[@name='lexer']"
	[Register ("lexer")]
	public AbstractJsonLexer Lexer {
		// Reads the Java field by name and JNI type signature on every access, so the value is
		// never cached on the managed side. TransferLocalRef lets the returned wrapper own and
		// free the local reference.
		get {
			return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.Internal.AbstractJsonLexer> (_members.InstanceFields.GetObjectValue ("lexer.Lkotlinx/serialization/json/internal/AbstractJsonLexer;", this).Handle, JniHandleOwnership.TransferLocalRef);
		} set {
			// A null value becomes a zero handle, which stores Java null in the field.
			IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
			try {
				_members.InstanceFields.SetValue ("lexer.Lkotlinx/serialization/json/internal/AbstractJsonLexer;", this, new JniObjectReference (native_value));
			} finally {
				// The local reference is deleted even if SetValue throws. The field holds its own
				// reference, and the local one would otherwise stay in the thread's local table.
				JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}

	/// <summary>
	/// JNI handle of the Java class, read from _members instead of being looked up again.
	/// </summary>
	internal static new IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	/// <summary>
	/// Hands the base Java.Lang.Object this class's member table, so inherited members resolve
	/// against StreamingJsonDecoder rather than a parent binding.
	/// </summary>
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get {return _members;}
	}

	[global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMembers (global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicParameterlessConstructor)]
	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	/// <summary>
	/// Both threshold members report this binding's Java class and managed type from _members. The
	/// attribute keeps the public parameterless constructor of the returned type from being removed
	/// by trimming.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMembers (global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicParameterlessConstructor)]
	protected override global::System.Type ThresholdType {
		get {
			return _members.ManagedPeerType;
		}
	}

	/// <summary>
	/// Wraps an existing Java object; transfer states whether this wrapper becomes responsible for
	/// releasing javaReference.
	/// </summary>
	protected StreamingJsonDecoder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	[Register (".ctor", "(Lkotlinx/serialization/json/Json;Ljava/lang/Enum;Ljava/lang/Object;Lkotlinx/serialization/descriptors/SerialDescriptor;)V", "")]
	public unsafe StreamingJsonDecoder (global::Kotlinx.Serialization.Json.Json? json, global::Java.Lang.Enum? mode, global::Java.Lang.Object? lexer, global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// The base call leaves Handle at zero. A nonzero handle here means the peer is already
		// bound to a Java instance, so creating a second one is skipped.
		if (Handle != IntPtr.Zero)
			return;

		try {
			// Four slots, one per Java constructor parameter in signature order. A null argument
			// is passed as a zero handle, which Java receives as null.
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue ((json == null) ? IntPtr.Zero : ((global::Java.Lang.Object) json).Handle);
			__args [1] = new JniArgumentValue ((mode == null) ? IntPtr.Zero : ((global::Java.Lang.Object) mode).Handle);
			__args [2] = new JniArgumentValue ((lexer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) lexer).Handle);
			__args [3] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
			// StartCreateInstance allocates the Java object for the runtime type from GetType, so
			// a managed subclass gets its own Java class. The Java constructor body runs only in
			// FinishCreateInstance, after SetHandle has bound this wrapper, so callbacks made
			// during construction can find it.
			var __r = _members.InstanceMethods.StartCreateInstance ("(Lkotlinx/serialization/json/Json;Ljava/lang/Enum;Ljava/lang/Object;Lkotlinx/serialization/descriptors/SerialDescriptor;)V", this.GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Lkotlinx/serialization/json/Json;Ljava/lang/Enum;Ljava/lang/Object;Lkotlinx/serialization/descriptors/SerialDescriptor;)V", this, __args);
		} finally {
			// Keeps the argument wrappers reachable until the JNI calls finish, so their handles
			// are not released while Java still reads them.
			global::System.GC.KeepAlive (json);
			global::System.GC.KeepAlive (mode);
			global::System.GC.KeepAlive (lexer);
			global::System.GC.KeepAlive (descriptor);
		}
	}

	public unsafe global::Kotlinx.Serialization.Json.Json Json {
		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='StreamingJsonDecoder']/method[@name='getJson' and count(parameter)=0]"
		[Register ("getJson", "()Lkotlinx/serialization/json/Json;", "")]
		get {
			const string __id = "getJson.()Lkotlinx/serialization/json/Json;";
			try {
				// Nonvirtual call: it always runs this Java class's getJson. The property has no
				// callback handler, so Java never routes getJson to managed code.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.Json> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}

	static Delegate GetGetSerializersModuleHandler ()
	{
		if (cb_getSerializersModule == null)
			cb_getSerializersModule = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSerializersModule);
		return cb_getSerializersModule;
	}

	static IntPtr n_GetSerializersModule (IntPtr jnienv, IntPtr native__this)
	{
		// Finds the managed wrapper for the Java object without taking ownership, because the
		// reference belongs to the calling Java frame.
		global::Kotlinx.Serialization.Json.Internal.StreamingJsonDecoder __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.Internal.StreamingJsonDecoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// Reads the virtual property, so Java sees any managed override. The result goes back as a
		// new local reference that Java takes over, and a null module becomes a zero handle.
		return JNIEnv.ToLocalJniHandle (__this.SerializersModule);
	}

	public virtual unsafe global::Kotlinx.Serialization.Modules.SerializersModule SerializersModule {
		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='StreamingJsonDecoder']/method[@name='getSerializersModule' and count(parameter)=0]"
		[Register ("getSerializersModule", "()Lkotlinx/serialization/modules/SerializersModule;", "GetGetSerializersModuleHandler")]
		get {
			const string __id = "getSerializersModule.()Lkotlinx/serialization/modules/SerializersModule;";
			try {
				// Virtual Java call, so a subclass implementation of getSerializersModule runs
				// when one exists. The result is wrapped with TransferLocalRef.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Modules.SerializersModule> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}

	static Delegate GetDecodeElementIndex_Lkotlinx_serialization_descriptors_SerialDescriptor_Handler ()
	{
		if (cb_decodeElementIndex_Lkotlinx_serialization_descriptors_SerialDescriptor_ == null)
			cb_decodeElementIndex_Lkotlinx_serialization_descriptors_SerialDescriptor_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_DecodeElementIndex_Lkotlinx_serialization_descriptors_SerialDescriptor_);
		return cb_decodeElementIndex_Lkotlinx_serialization_descriptors_SerialDescriptor_;
	}

	static int n_DecodeElementIndex_Lkotlinx_serialization_descriptors_SerialDescriptor_ (IntPtr jnienv, IntPtr native__this, IntPtr native_descriptor)
	{
		global::Kotlinx.Serialization.Json.Internal.StreamingJsonDecoder __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.Internal.StreamingJsonDecoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// The descriptor is wrapped without ownership because Java still owns the reference. A
		// zero handle gives null, which is passed to the managed override unchanged.
		global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (native_descriptor, JniHandleOwnership.DoNotTransfer);
		// The int result crosses JNI as is, so no handle conversion is needed on return.
		int __ret = __this.DecodeElementIndex (descriptor);
		return __ret;
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='StreamingJsonDecoder']/method[@name='decodeElementIndex' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor']]"
	[Register ("decodeElementIndex", "(Lkotlinx/serialization/descriptors/SerialDescriptor;)I", "GetDecodeElementIndex_Lkotlinx_serialization_descriptors_SerialDescriptor_Handler")]
	public override unsafe int DecodeElementIndex (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor)
	{
		const string __id = "decodeElementIndex.(Lkotlinx/serialization/descriptors/SerialDescriptor;)I";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The cast to Java.Lang.Object requires a Java-backed descriptor; any other
			// ISerialDescriptor implementation throws InvalidCastException here.
			__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
			// The element index chosen by the Java decoder comes back as a plain int and is
			// returned without mapping.
			var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
			return __rm;
		} finally {
			global::System.GC.KeepAlive (descriptor);
		}
	}

	static Delegate GetDecodeJsonElementHandler ()
	{
		if (cb_decodeJsonElement == null)
			cb_decodeJsonElement = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_DecodeJsonElement);
		return cb_decodeJsonElement;
	}

	static IntPtr n_DecodeJsonElement (IntPtr jnienv, IntPtr native__this)
	{
		global::Kotlinx.Serialization.Json.Internal.StreamingJsonDecoder __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.Internal.StreamingJsonDecoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return JNIEnv.ToLocalJniHandle (__this.DecodeJsonElement ());
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='StreamingJsonDecoder']/method[@name='decodeJsonElement' and count(parameter)=0]"
	[Register ("decodeJsonElement", "()Lkotlinx/serialization/json/JsonElement;", "GetDecodeJsonElementHandler")]
	public virtual unsafe global::Kotlinx.Serialization.Json.JsonElement DecodeJsonElement ()
	{
		const string __id = "decodeJsonElement.()Lkotlinx/serialization/json/JsonElement;";
		try {
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.JsonElement> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
		}
	}

	static Delegate GetDecodeSerializableValue_Lkotlinx_serialization_DeserializationStrategy_Handler ()
	{
		if (cb_decodeSerializableValue_Lkotlinx_serialization_DeserializationStrategy_ == null)
			cb_decodeSerializableValue_Lkotlinx_serialization_DeserializationStrategy_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_DecodeSerializableValue_Lkotlinx_serialization_DeserializationStrategy_);
		return cb_decodeSerializableValue_Lkotlinx_serialization_DeserializationStrategy_;
	}

	static IntPtr n_DecodeSerializableValue_Lkotlinx_serialization_DeserializationStrategy_ (IntPtr jnienv, IntPtr native__this, IntPtr native_deserializer)
	{
		global::Kotlinx.Serialization.Json.Internal.StreamingJsonDecoder __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.Internal.StreamingJsonDecoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		global::Kotlinx.Serialization.IDeserializationStrategy? deserializer = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.IDeserializationStrategy> (native_deserializer, JniHandleOwnership.DoNotTransfer);
		// Returns the managed result to Java as a new local reference. A null result becomes a
		// zero handle, which Java sees as null.
		IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.DecodeSerializableValue (deserializer));
		return __ret;
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='StreamingJsonDecoder']/method[@name='decodeSerializableValue' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.DeserializationStrategy']]"
	[Register ("decodeSerializableValue", "(Lkotlinx/serialization/DeserializationStrategy;)Ljava/lang/Object;", "GetDecodeSerializableValue_Lkotlinx_serialization_DeserializationStrategy_Handler")]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
	public override unsafe global::Java.Lang.Object DecodeSerializableValue (global::Kotlinx.Serialization.IDeserializationStrategy deserializer)
	{
		const string __id = "decodeSerializableValue.(Lkotlinx/serialization/DeserializationStrategy;)Ljava/lang/Object;";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null deserializer is passed as a zero handle. A non-null one must be Java-backed,
			// or the cast throws InvalidCastException.
			__args [0] = new JniArgumentValue ((deserializer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) deserializer).Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			// The Java type parameter T is erased, so the result comes back as a plain
			// Java.Lang.Object that callers must convert themselves.
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			global::System.GC.KeepAlive (deserializer);
		}
	}

	/// <summary>
	/// Built once per type from the Java class name and managed type. Every field, method and
	/// constructor lookup above goes through it, resolving members by their name and signature
	/// strings.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/json/internal/StreamingJsonDecoder", typeof (StreamingJsonDecoder));
}
