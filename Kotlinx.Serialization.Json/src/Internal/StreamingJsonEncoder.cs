/*
 * Exposes the Java streaming JSON encoder to managed code as a sealed wrapper. Each member
 * converts its arguments to JNI values, calls the Java member named by its JNI signature through
 * the static _members table, and wraps any returned reference. No member registers a callback
 * handler, so Java never calls back into managed code through this class, and every method uses a
 * virtual Java call. The two constructors differ only in their first argument, a composer or a
 * string builder, and both copy the reuse cache array back after construction.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Json.Internal;

[global::Android.Runtime.Register("kotlinx/serialization/json/internal/StreamingJsonEncoder", DoNotGenerateAcw=true)]
public sealed partial class StreamingJsonEncoder : global::Kotlinx.Serialization.Encoding.AbstractEncoder, global::Kotlinx.Serialization.Json.IJsonEncoder {
	/// <summary>
	/// Java class handle held by _members, not looked up again.
	/// </summary>
	internal static new IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	/// <summary>
	/// Lets the base Java.Lang.Object resolve members against this class's table.
	/// </summary>
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get {return _members;}
	}

	[global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMembers (global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicParameterlessConstructor)]
	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	/// <summary>
	/// Reports this binding's Java class and managed type from _members. The attribute keeps the
	/// type's public parameterless constructor through trimming.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMembers (global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicParameterlessConstructor)]
	protected override global::System.Type ThresholdType {
		get {
			return _members.ManagedPeerType;
		}
	}

	/// <summary>
	/// Wraps an existing Java encoder reference; transfer decides whether this wrapper takes over
	/// releasing it.
	/// </summary>
	internal StreamingJsonEncoder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	// Metadata.xml XPath constructor reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='StreamingJsonEncoder']/constructor[@name='StreamingJsonEncoder' and count(parameter)=4 and parameter[1][@type='kotlinx.serialization.json.internal.Composer'] and parameter[2][@type='kotlinx.serialization.json.Json'] and parameter[3][@type='kotlinx.serialization.json.internal.WriteMode'] and parameter[4][@type='kotlinx.serialization.json.JsonEncoder[]']]"
	[Register (".ctor", "(Lkotlinx/serialization/json/internal/Composer;Lkotlinx/serialization/json/Json;Lkotlinx/serialization/json/internal/WriteMode;[Lkotlinx/serialization/json/JsonEncoder;)V", "")]
	public unsafe StreamingJsonEncoder (global::Kotlinx.Serialization.Json.Internal.Composer composer, global::Kotlinx.Serialization.Json.Json json, global::Kotlinx.Serialization.Json.Internal.WriteMode mode, global::Kotlinx.Serialization.Json.IJsonEncoder?[]? modeReuseCache) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// A nonzero handle means the wrapper is already bound to a Java instance, so no second
		// Java object is created.
		if (Handle != IntPtr.Zero)
			return;

		// The managed cache array is copied into a new Java array before the call, because Java
		// cannot read managed arrays directly.
		IntPtr native_modeReuseCache = JNIEnv.NewArray (modeReuseCache);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			// Arguments go in signature order. A null argument becomes a zero handle, which Java
			// receives as null.
			__args [0] = new JniArgumentValue ((composer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) composer).Handle);
			__args [1] = new JniArgumentValue ((json == null) ? IntPtr.Zero : ((global::Java.Lang.Object) json).Handle);
			__args [2] = new JniArgumentValue ((mode == null) ? IntPtr.Zero : ((global::Java.Lang.Object) mode).Handle);
			__args [3] = new JniArgumentValue (native_modeReuseCache);
			// The Java object is allocated for the runtime type first and bound with SetHandle.
			// Only then does the Java constructor run, so the wrapper exists before any
			// constructor code executes.
			var __r = _members.InstanceMethods.StartCreateInstance ("(Lkotlinx/serialization/json/internal/Composer;Lkotlinx/serialization/json/Json;Lkotlinx/serialization/json/internal/WriteMode;[Lkotlinx/serialization/json/JsonEncoder;)V", this.GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Lkotlinx/serialization/json/internal/Composer;Lkotlinx/serialization/json/Json;Lkotlinx/serialization/json/internal/WriteMode;[Lkotlinx/serialization/json/JsonEncoder;)V", this, __args);
		} finally {
			// Copies the Java array back so that entries the Java constructor stored in the cache
			// appear in the managed array, then frees the local reference. With a null cache this
			// branch is skipped.
			if (modeReuseCache != null) {
				JNIEnv.CopyArray (native_modeReuseCache, modeReuseCache);
				JNIEnv.DeleteLocalRef (native_modeReuseCache);
			}
			// Keeps every argument reachable until the JNI calls complete.
			global::System.GC.KeepAlive (composer);
			global::System.GC.KeepAlive (json);
			global::System.GC.KeepAlive (mode);
			global::System.GC.KeepAlive (modeReuseCache);
		}
	}

	// Metadata.xml XPath constructor reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='StreamingJsonEncoder']/constructor[@name='StreamingJsonEncoder' and count(parameter)=4 and parameter[1][@type='kotlinx.serialization.json.internal.JsonStringBuilder'] and parameter[2][@type='kotlinx.serialization.json.Json'] and parameter[3][@type='kotlinx.serialization.json.internal.WriteMode'] and parameter[4][@type='kotlinx.serialization.json.JsonEncoder[]']]"
	[Register (".ctor", "(Lkotlinx/serialization/json/internal/JsonStringBuilder;Lkotlinx/serialization/json/Json;Lkotlinx/serialization/json/internal/WriteMode;[Lkotlinx/serialization/json/JsonEncoder;)V", "")]
	public unsafe StreamingJsonEncoder (global::Kotlinx.Serialization.Json.Internal.JsonStringBuilder output, global::Kotlinx.Serialization.Json.Json json, global::Kotlinx.Serialization.Json.Internal.WriteMode mode, global::Kotlinx.Serialization.Json.IJsonEncoder?[]? modeReuseCache) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// Follows the same steps as the composer constructor, except that the Java constructor
		// receives a JsonStringBuilder as its output.
		if (Handle != IntPtr.Zero)
			return;

		IntPtr native_modeReuseCache = JNIEnv.NewArray (modeReuseCache);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue ((output == null) ? IntPtr.Zero : ((global::Java.Lang.Object) output).Handle);
			__args [1] = new JniArgumentValue ((json == null) ? IntPtr.Zero : ((global::Java.Lang.Object) json).Handle);
			__args [2] = new JniArgumentValue ((mode == null) ? IntPtr.Zero : ((global::Java.Lang.Object) mode).Handle);
			__args [3] = new JniArgumentValue (native_modeReuseCache);
			var __r = _members.InstanceMethods.StartCreateInstance ("(Lkotlinx/serialization/json/internal/JsonStringBuilder;Lkotlinx/serialization/json/Json;Lkotlinx/serialization/json/internal/WriteMode;[Lkotlinx/serialization/json/JsonEncoder;)V", this.GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Lkotlinx/serialization/json/internal/JsonStringBuilder;Lkotlinx/serialization/json/Json;Lkotlinx/serialization/json/internal/WriteMode;[Lkotlinx/serialization/json/JsonEncoder;)V", this, __args);
		} finally {
			// Same copy-back as the composer constructor: cache entries written by Java reach the
			// managed array before the local reference is freed.
			if (modeReuseCache != null) {
				JNIEnv.CopyArray (native_modeReuseCache, modeReuseCache);
				JNIEnv.DeleteLocalRef (native_modeReuseCache);
			}
			global::System.GC.KeepAlive (output);
			global::System.GC.KeepAlive (json);
			global::System.GC.KeepAlive (mode);
			global::System.GC.KeepAlive (modeReuseCache);
		}
	}

	public unsafe global::Kotlinx.Serialization.Json.Json Json {
		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='StreamingJsonEncoder']/method[@name='getJson' and count(parameter)=0]"
		[Register ("getJson", "()Lkotlinx/serialization/json/Json;", "")]
		get {
			const string __id = "getJson.()Lkotlinx/serialization/json/Json;";
			try {
				// Virtual Java call with no managed override path, since no callback handler is
				// registered. The result wrapper owns the returned local reference.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.Json> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}

	public unsafe global::Kotlinx.Serialization.Modules.SerializersModule SerializersModule {
		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='StreamingJsonEncoder']/method[@name='getSerializersModule' and count(parameter)=0]"
		[Register ("getSerializersModule", "()Lkotlinx/serialization/modules/SerializersModule;", "")]
		get {
			const string __id = "getSerializersModule.()Lkotlinx/serialization/modules/SerializersModule;";
			try {
				// Same pattern as Json: a virtual Java call whose local reference is handed to the
				// returned wrapper.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Modules.SerializersModule> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='StreamingJsonEncoder']/method[@name='encodeJsonElement' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.json.JsonElement']]"
	[Register ("encodeJsonElement", "(Lkotlinx/serialization/json/JsonElement;)V", "")]
	public unsafe void EncodeJsonElement (global::Kotlinx.Serialization.Json.JsonElement element)
	{
		const string __id = "encodeJsonElement.(Lkotlinx/serialization/json/JsonElement;)V";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null element is passed as a zero handle, so Java receives null.
			__args [0] = new JniArgumentValue ((element == null) ? IntPtr.Zero : ((global::Java.Lang.Object) element).Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		} finally {
			global::System.GC.KeepAlive (element);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='StreamingJsonEncoder']/method[@name='encodeNullableSerializableElement' and count(parameter)=4 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor'] and parameter[2][@type='int'] and parameter[3][@type='kotlinx.serialization.SerializationStrategy'] and parameter[4][@type='T']]"
	[Register ("encodeNullableSerializableElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;ILkotlinx/serialization/SerializationStrategy;Ljava/lang/Object;)V", "")]
	[global::Java.Interop.JavaTypeParameters (new global::System.String [] {"T"})]
	public override unsafe void EncodeNullableSerializableElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index, global::Kotlinx.Serialization.ISerializationStrategy serializer, global::Java.Lang.Object? value)
	{
		// Converted before the try block, so the local reference exists for the whole call and is
		// freed in finally. A null value gives a zero handle, and Java receives null.
		IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
		const string __id = "encodeNullableSerializableElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;ILkotlinx/serialization/SerializationStrategy;Ljava/lang/Object;)V";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
			// The element index crosses JNI as a plain int, with no range check on the managed
			// side.
			__args [1] = new JniArgumentValue (index);
			__args [2] = new JniArgumentValue ((serializer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) serializer).Handle);
			__args [3] = new JniArgumentValue (native_value);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		} finally {
			// Deleting the local reference here keeps repeated element writes from filling the
			// thread's JNI local reference table.
			JNIEnv.DeleteLocalRef (native_value);
			global::System.GC.KeepAlive (descriptor);
			global::System.GC.KeepAlive (serializer);
			global::System.GC.KeepAlive (value);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='StreamingJsonEncoder']/method[@name='encodeSerializableValue' and count(parameter)=2 and parameter[1][@type='kotlinx.serialization.SerializationStrategy'] and parameter[2][@type='T']]"
	[Register ("encodeSerializableValue", "(Lkotlinx/serialization/SerializationStrategy;Ljava/lang/Object;)V", "")]
	[global::Java.Interop.JavaTypeParameters (new global::System.String [] {"T"})]
	public override unsafe void EncodeSerializableValue (global::Kotlinx.Serialization.ISerializationStrategy serializer, global::Java.Lang.Object? value)
	{
		// Uses the same handle handling as EncodeNullableSerializableElement: a local reference
		// for value, freed in finally.
		IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
		const string __id = "encodeSerializableValue.(Lkotlinx/serialization/SerializationStrategy;Ljava/lang/Object;)V";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((serializer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) serializer).Handle);
			__args [1] = new JniArgumentValue (native_value);
			// The Java encoder writes the value through the given serializer; nothing is returned.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_value);
			global::System.GC.KeepAlive (serializer);
			global::System.GC.KeepAlive (value);
		}
	}

	/// <summary>
	/// Built once from the Java class name and managed type; every member lookup in this class goes
	/// through it.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/json/internal/StreamingJsonEncoder", typeof (StreamingJsonEncoder));
}
