/*
 * Wraps the Java class kotlinx/serialization/json/internal/JsonTreeEncoder so .NET code can create
 * and drive it through JNI. Managed members turn arguments into JNI handles and invoke the Java
 * method by name and signature through the static _members. Static n_ callbacks with cached
 * delegates let Java reach managed overrides of Current, EncodeNullableSerializableElement and
 * PutElement. The constructor hands Java a Json instance and an IFunction1 nodeConsumer, and
 * Content exposes the Java getContent map as a managed dictionary.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Json.Internal;

// Metadata.xml XPath class reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='JsonTreeEncoder']"
[global::Android.Runtime.Register("kotlinx/serialization/json/internal/JsonTreeEncoder", DoNotGenerateAcw = true)]
public class JsonTreeEncoder : global::Kotlinx.Serialization.Json.Internal.AbstractJsonTreeEncoder
{
	/// <summary>
	/// Gives the JNI handle of the Java class held by _members. The new modifier hides the parent's
	/// class_ref, so code here reaches JsonTreeEncoder itself.
	/// </summary>
	internal static new IntPtr class_ref {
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
	/// <summary>
	/// Wraps an existing Java object instead of creating one; transfer says whether this wrapper
	/// takes over the passed reference.
	/// </summary>
	protected JsonTreeEncoder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	/// <summary>
	/// Creates the Java JsonTreeEncoder from json and nodeConsumer. Neither argument is a string,
	/// so no local reference is created here, and the finally block only keeps the two wrappers
	/// alive while their handles sit in __args.
	/// </summary>
	[Register (".ctor", "(Lkotlinx/serialization/json/Json;Lkotlin/jvm/functions/Function1;)V", "")]
	public unsafe JsonTreeEncoder (global::Kotlinx.Serialization.Json.Json json, global::Kotlin.Jvm.Functions.IFunction1 nodeConsumer) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		const string __id = "(Lkotlinx/serialization/json/Json;Lkotlin/jvm/functions/Function1;)V";

		// A non-zero handle means this wrapper is already bound to a Java object, so the Java
		// constructor is skipped rather than creating a second instance.
		if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
			return;

		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((json == null) ? IntPtr.Zero : ((global::Java.Lang.Object) json).Handle);
			__args [1] = new JniArgumentValue ((nodeConsumer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) nodeConsumer).Handle);
			// StartCreateInstance obtains the Java object, SetHandle binds it and takes over its
			// local reference, and FinishCreateInstance completes the constructor call with the
			// same two arguments.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
		} finally {
			GC.KeepAlive (json);
			GC.KeepAlive (nodeConsumer);
		}
	}

	/// <summary>
	/// Binds this managed type to its Java class name once per type; every JNI call below resolves
	/// its method through it.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/json/internal/JsonTreeEncoder", typeof (JsonTreeEncoder));
	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='JsonTreeEncoder']/method[@name='getContent' and count(parameter)=0]"
	protected unsafe global::System.Collections.Generic.IDictionary<string, global::Kotlinx.Serialization.Json.JsonElement>? Content {
		// getContent is called non-virtually and has no callback connector, so it always runs the
		// Java class's own implementation and cannot be overridden from managed code. The returned
		// Map's local reference goes to JavaDictionary.FromJniHandle with TransferLocalRef. The !
		// asserts a non-null result even though the property type is nullable.
		[Register ("getContent", "()Ljava/util/Map;", "")]
		get {
			try {
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("getContent.()Ljava/util/Map;", this, null);
				return global::Android.Runtime.JavaDictionary<string, global::Kotlinx.Serialization.Json.JsonElement>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
			}
		}
	}

	static Delegate? cb_getCurrent;
#pragma warning disable 0169
	/// <summary>
	/// Builds the delegate for n_GetCurrent on first request and caches it; its name is the
	/// connector in the Current getter's Register attribute.
	/// </summary>
	static Delegate GetGetCurrentHandler ()
	{
		if (cb_getCurrent == null)
			cb_getCurrent = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCurrent);
		return cb_getCurrent;
	}

	/// <summary>
	/// Java-to-managed entry point for getCurrent. It reads the managed Current property, so an
	/// override runs, and returns the element as a new local reference for the Java caller.
	/// </summary>
	static IntPtr n_GetCurrent (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.Internal.JsonTreeEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Current);
		return __ret;
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='JsonTreeEncoder']/method[@name='getCurrent' and count(parameter)=0]"
	public override unsafe global::Kotlinx.Serialization.Json.JsonElement Current {
		// Calls Java getCurrent virtually and wraps the returned JsonElement, taking over its
		// local reference.
		[Register ("getCurrent", "()Lkotlinx/serialization/json/JsonElement;", "GetGetCurrentHandler")]
		get {
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getCurrent.()Lkotlinx/serialization/json/JsonElement;", this, null);
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.JsonElement> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
			}
		}
	}

	static Delegate? cb_encodeNullableSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_;
#pragma warning disable 0169
	/// <summary>
	/// Builds and caches the delegate that lets Java call n_EncodeNullableSerializableElement.
	/// </summary>
	static Delegate GetEncodeNullableSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_Handler ()
	{
		if (cb_encodeNullableSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ == null)
			cb_encodeNullableSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLILL_V) n_EncodeNullableSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_);
		return cb_encodeNullableSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_;
	}

	/// <summary>
	/// Wraps the descriptor, serializer and value handles without taking ownership and passes index
	/// through as a plain int. The value is wrapped as Java.Lang.Object because the Java parameter
	/// is the generic T, erased to Object.
	/// </summary>
	static void n_EncodeNullableSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_descriptor, int index, IntPtr native_serializer, IntPtr native_value)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.Internal.JsonTreeEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var descriptor = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (native_descriptor, JniHandleOwnership.DoNotTransfer)!;
		var serializer = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.ISerializationStrategy> (native_serializer, JniHandleOwnership.DoNotTransfer)!;
		var value = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_value, JniHandleOwnership.DoNotTransfer)!;
		__this.EncodeNullableSerializableElement (descriptor, index, serializer, value);
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='JsonTreeEncoder']/method[@name='encodeNullableSerializableElement' and count(parameter)=4 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor'] and parameter[2][@type='int'] and parameter[3][@type='kotlinx.serialization.SerializationStrategy'] and parameter[4][@type='T']]"
	[Register ("encodeNullableSerializableElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;ILkotlinx/serialization/SerializationStrategy;Ljava/lang/Object;)V", "GetEncodeNullableSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_Handler")]
	[global::Java.Interop.JavaTypeParameters ("T")]
	public override unsafe void EncodeNullableSerializableElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index, global::Kotlinx.Serialization.ISerializationStrategy? serializer, global::Java.Lang.Object? value)
	{
		// ToLocalJniHandle gives this method its own local reference to value, which the finally
		// block deletes. The descriptor and serializer pass their existing handles, and a null
		// serializer becomes IntPtr.Zero.
		IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
			// The index is passed as is, with no bounds check against the descriptor on this side.
			__args [1] = new JniArgumentValue (index);
			__args [2] = new JniArgumentValue ((serializer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) serializer).Handle);
			__args [3] = new JniArgumentValue (native_value);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("encodeNullableSerializableElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;ILkotlinx/serialization/SerializationStrategy;Ljava/lang/Object;)V", this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_value);
			GC.KeepAlive (descriptor);
			GC.KeepAlive (serializer);
			GC.KeepAlive (value);
		}
	}

	static Delegate? cb_putElement_Ljava_lang_String_Lkotlinx_serialization_json_JsonElement_;
#pragma warning disable 0169
	static Delegate GetPutElement_Ljava_lang_String_Lkotlinx_serialization_json_JsonElement_Handler ()
	{
		if (cb_putElement_Ljava_lang_String_Lkotlinx_serialization_json_JsonElement_ == null)
			cb_putElement_Ljava_lang_String_Lkotlinx_serialization_json_JsonElement_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_PutElement_Ljava_lang_String_Lkotlinx_serialization_json_JsonElement_);
		return cb_putElement_Ljava_lang_String_Lkotlinx_serialization_json_JsonElement_;
	}

	/// <summary>
	/// Java-to-managed entry point for putElement. It converts the key jstring to a .NET string and
	/// wraps the element, neither taking ownership, then calls the managed PutElement.
	/// </summary>
	static void n_PutElement_Ljava_lang_String_Lkotlinx_serialization_json_JsonElement_ (IntPtr jnienv, IntPtr native__this, IntPtr native_key, IntPtr native_element)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.Internal.JsonTreeEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var key = JNIEnv.GetString (native_key, JniHandleOwnership.DoNotTransfer)!;
		var element = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.JsonElement> (native_element, JniHandleOwnership.DoNotTransfer)!;
		__this.PutElement (key, element);
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='JsonTreeEncoder']/method[@name='putElement' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='kotlinx.serialization.json.JsonElement']]"
	[Register ("putElement", "(Ljava/lang/String;Lkotlinx/serialization/json/JsonElement;)V", "GetPutElement_Ljava_lang_String_Lkotlinx_serialization_json_JsonElement_Handler")]
	public override unsafe void PutElement (string key, global::Kotlinx.Serialization.Json.JsonElement element)
	{
		// The key becomes a new Java string local reference, deleted in finally. The element's
		// existing handle is passed, and the element wrapper is kept alive until the Java call
		// returns.
		IntPtr native_key = JNIEnv.NewString (key);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_key);
			__args [1] = new JniArgumentValue ((element == null) ? IntPtr.Zero : ((global::Java.Lang.Object) element).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("putElement.(Ljava/lang/String;Lkotlinx/serialization/json/JsonElement;)V", this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_key);
			GC.KeepAlive (element);
		}
	}

}
