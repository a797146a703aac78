/*
 * Wraps the Java class kotlinx/serialization/json/internal/JsonTreeDecoder so .NET code can create
 * and drive it through JNI. Managed members turn their arguments into JNI handles and call the
 * Java method, found by name and signature through the shared static _members. They then wrap any
 * returned reference as a managed object. Each overridable method also has a static n_ callback
 * and a cached delegate; the handler named in its Register attribute lets Java call back into a
 * managed override. Every instance call goes through the handle that a constructor binds to this
 * wrapper.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Json.Internal;

// Metadata.xml XPath class reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='JsonTreeDecoder']"
[global::Android.Runtime.Register("kotlinx/serialization/json/internal/JsonTreeDecoder", DoNotGenerateAcw = true)]
public class JsonTreeDecoder : global::Kotlinx.Serialization.Json.Internal.AbstractJsonTreeDecoder
{
	/// <summary>
	/// Gives the JNI handle of the Java class held by _members. The new modifier hides the parent's
	/// class_ref, so code in this type reaches JsonTreeDecoder rather than its parent class.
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
	/// Wraps an existing Java object rather than creating one. The transfer argument states whether
	/// this wrapper takes over the passed reference, for example TransferLocalRef when a JNI call
	/// has just returned it.
	/// </summary>
	protected JsonTreeDecoder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	/// <summary>
	/// Creates a new Java JsonTreeDecoder that reads from the given JsonObject. The base is chained
	/// with IntPtr.Zero, so no Java object exists until the body below runs. A null
	/// polyDiscriminator or polyDescriptor is passed on as a null Java reference.
	/// </summary>
	[Register (".ctor", "(Lkotlinx/serialization/json/Json;Lkotlinx/serialization/json/JsonObject;Ljava/lang/String;Lkotlinx/serialization/descriptors/SerialDescriptor;)V", "")]
	public unsafe JsonTreeDecoder (global::Kotlinx.Serialization.Json.Json json, global::Kotlinx.Serialization.Json.JsonObject value, string? polyDiscriminator, global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? polyDescriptor) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// This JNI signature picks the four-argument Java constructor and must match, in order,
		// the argument slots filled below.
		const string __id = "(Lkotlinx/serialization/json/Json;Lkotlinx/serialization/json/JsonObject;Ljava/lang/String;Lkotlinx/serialization/descriptors/SerialDescriptor;)V";

		// A non-zero handle means the wrapper is already bound to a Java object, and running the
		// Java constructor again would create a second one; returning keeps the existing binding.
		if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
			return;

		// The Java string is a local reference owned by this method; the finally block deletes it
		// whether or not construction throws.
		IntPtr native_polyDiscriminator = JNIEnv.NewString (polyDiscriminator);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			// A null managed reference becomes IntPtr.Zero, which Java sees as null; otherwise the
			// wrapper's existing handle is passed without creating a new reference.
			__args [0] = new JniArgumentValue ((json == null) ? IntPtr.Zero : ((global::Java.Lang.Object) json).Handle);
			__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
			__args [2] = new JniArgumentValue (native_polyDiscriminator);
			__args [3] = new JniArgumentValue ((polyDescriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) polyDescriptor).Handle);
			// StartCreateInstance obtains the Java object for this runtime type, SetHandle binds
			// it to this wrapper and takes over the returned local reference, and
			// FinishCreateInstance completes construction with the same arguments.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_polyDiscriminator);
			// Keeping the argument wrappers alive until here stops the collector from releasing
			// their Java references while their raw handles still sit in __args.
			GC.KeepAlive (json);
			GC.KeepAlive (value);
			GC.KeepAlive (polyDescriptor);
		}
	}

	/// <summary>
	/// Calls the Kotlin default-arguments form of the constructor. Each set bit in defaultsMask
	/// makes Java use the default for the matching parameter, counting json as bit 0. For example,
	/// defaultsMask 12 (bits 2 and 3) gives polyDiscriminator and polyDescriptor their defaults,
	/// whatever values are passed for them. The marker parameter only tells this overload apart.
	/// </summary>
	[Register (".ctor", "(Lkotlinx/serialization/json/Json;Lkotlinx/serialization/json/JsonObject;Ljava/lang/String;Lkotlinx/serialization/descriptors/SerialDescriptor;ILkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
	public unsafe JsonTreeDecoder (global::Kotlinx.Serialization.Json.Json json, global::Kotlinx.Serialization.Json.JsonObject value, string? polyDiscriminator, global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? polyDescriptor, int defaultsMask, global::Kotlin.Jvm.Internal.DefaultConstructorMarker? marker) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		const string __id = "(Lkotlinx/serialization/json/Json;Lkotlinx/serialization/json/JsonObject;Ljava/lang/String;Lkotlinx/serialization/descriptors/SerialDescriptor;ILkotlin/jvm/internal/DefaultConstructorMarker;)V";

		if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
			return;

		IntPtr native_polyDiscriminator = JNIEnv.NewString (polyDiscriminator);
		try {
			// Six slots, one per parameter in the signature above; defaultsMask travels as a plain
			// int with no handle to release.
			JniArgumentValue* __args = stackalloc JniArgumentValue [6];
			__args [0] = new JniArgumentValue ((json == null) ? IntPtr.Zero : ((global::Java.Lang.Object) json).Handle);
			__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
			__args [2] = new JniArgumentValue (native_polyDiscriminator);
			__args [3] = new JniArgumentValue ((polyDescriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) polyDescriptor).Handle);
			__args [4] = new JniArgumentValue (defaultsMask);
			__args [5] = new JniArgumentValue ((marker == null) ? IntPtr.Zero : ((global::Java.Lang.Object) marker).Handle);
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_polyDiscriminator);
			GC.KeepAlive (json);
			GC.KeepAlive (value);
			GC.KeepAlive (polyDescriptor);
			GC.KeepAlive (marker);
		}
	}

	/// <summary>
	/// Binds this managed type to its Java class name once per type. Every member call, and the
	/// class_ref and Threshold properties, read their class and method lookups from it.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/json/internal/JsonTreeDecoder", typeof (JsonTreeDecoder));
	static Delegate? cb_beginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_;
#pragma warning disable 0169
	/// <summary>
	/// Builds the delegate for n_BeginStructure on first request and reuses it afterwards. This
	/// method's name is the connector in BeginStructure's Register attribute, which is how a
	/// managed subclass's override is registered with Java.
	/// </summary>
	static Delegate GetBeginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_Handler ()
	{
		if (cb_beginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_ == null)
			cb_beginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_BeginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_);
		return cb_beginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_;
	}

	/// <summary>
	/// Java-to-managed entry point. It wraps the incoming handles with DoNotTransfer because the
	/// Java caller still owns them, then calls the virtual BeginStructure so any managed override
	/// runs.
	/// </summary>
	static IntPtr n_BeginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_ (IntPtr jnienv, IntPtr native__this, IntPtr native_descriptor)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.Internal.JsonTreeDecoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var descriptor = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (native_descriptor, JniHandleOwnership.DoNotTransfer)!;
		// The returned decoder goes back to Java as a new local reference, which becomes the Java
		// method's result.
		IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.BeginStructure (descriptor));
		return __ret;
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='JsonTreeDecoder']/method[@name='beginStructure' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor']]"
	[Register ("beginStructure", "(Lkotlinx/serialization/descriptors/SerialDescriptor;)Lkotlinx/serialization/encoding/CompositeDecoder;", "GetBeginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_Handler")]
	public override unsafe global::Kotlinx.Serialization.Encoding.ICompositeDecoder BeginStructure (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor)
	{
		// Invokes Java beginStructure through virtual dispatch on this object and wraps the
		// returned CompositeDecoder. TransferLocalRef lets the wrapper release the local reference
		// the call produced.
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
			// The lookup key joins the Java method name and its JNI signature, so the method ID is
			// resolved for exactly this overload.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("beginStructure.(Lkotlinx/serialization/descriptors/SerialDescriptor;)Lkotlinx/serialization/encoding/CompositeDecoder;", this, __args);
			return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Encoding.ICompositeDecoder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		} finally {
			GC.KeepAlive (descriptor);
		}
	}

	static Delegate? cb_currentElement_Ljava_lang_String_;
#pragma warning disable 0169
	static Delegate GetCurrentElement_Ljava_lang_String_Handler ()
	{
		if (cb_currentElement_Ljava_lang_String_ == null)
			cb_currentElement_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CurrentElement_Ljava_lang_String_);
		return cb_currentElement_Ljava_lang_String_;
	}

	/// <summary>
	/// Converts the jstring tag to a .NET string, without taking ownership, before calling the
	/// managed CurrentElement. The resulting JsonElement goes back to Java as a new local
	/// reference.
	/// </summary>
	static IntPtr n_CurrentElement_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_tag)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.Internal.JsonTreeDecoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var tag = JNIEnv.GetString (native_tag, JniHandleOwnership.DoNotTransfer)!;
		IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CurrentElement (tag));
		return __ret;
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='JsonTreeDecoder']/method[@name='currentElement' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register ("currentElement", "(Ljava/lang/String;)Lkotlinx/serialization/json/JsonElement;", "GetCurrentElement_Ljava_lang_String_Handler")]
	protected override unsafe global::Kotlinx.Serialization.Json.JsonElement CurrentElement (string tag)
	{
		// Gets the JsonElement for tag by calling Java currentElement. The tag becomes a new Java
		// string local reference that the finally block deletes. No GC.KeepAlive is needed because
		// no managed wrapper's handle is passed.
		IntPtr native_tag = JNIEnv.NewString (tag);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_tag);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("currentElement.(Ljava/lang/String;)Lkotlinx/serialization/json/JsonElement;", this, __args);
			return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.JsonElement> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		} finally {
			JNIEnv.DeleteLocalRef (native_tag);
		}
	}

	static Delegate? cb_decodeElementIndex_Lkotlinx_serialization_descriptors_SerialDescriptor_;
#pragma warning disable 0169
	static Delegate GetDecodeElementIndex_Lkotlinx_serialization_descriptors_SerialDescriptor_Handler ()
	{
		if (cb_decodeElementIndex_Lkotlinx_serialization_descriptors_SerialDescriptor_ == null)
			cb_decodeElementIndex_Lkotlinx_serialization_descriptors_SerialDescriptor_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_DecodeElementIndex_Lkotlinx_serialization_descriptors_SerialDescriptor_);
		return cb_decodeElementIndex_Lkotlinx_serialization_descriptors_SerialDescriptor_;
	}

	/// <summary>
	/// Callback for decodeElementIndex. The int result crosses JNI directly, so unlike the
	/// object-returning callbacks it needs no handle conversion.
	/// </summary>
	static int n_DecodeElementIndex_Lkotlinx_serialization_descriptors_SerialDescriptor_ (IntPtr jnienv, IntPtr native__this, IntPtr native_descriptor)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.Internal.JsonTreeDecoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var descriptor = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (native_descriptor, JniHandleOwnership.DoNotTransfer)!;
		int __ret = __this.DecodeElementIndex (descriptor);
		return __ret;
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='JsonTreeDecoder']/method[@name='decodeElementIndex' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor']]"
	[Register ("decodeElementIndex", "(Lkotlinx/serialization/descriptors/SerialDescriptor;)I", "GetDecodeElementIndex_Lkotlinx_serialization_descriptors_SerialDescriptor_Handler")]
	public override unsafe int DecodeElementIndex (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
			// Returns the Java method's int result unchanged; this wrapper adds no range checks or
			// special values of its own.
			int __result = _members.InstanceMethods.InvokeVirtualInt32Method ("decodeElementIndex.(Lkotlinx/serialization/descriptors/SerialDescriptor;)I", this, __args);
			return __result;
		} finally {
			GC.KeepAlive (descriptor);
		}
	}

	static Delegate? cb_decodeNotNullMark;
#pragma warning disable 0169
	static Delegate GetDecodeNotNullMarkHandler ()
	{
		if (cb_decodeNotNullMark == null)
			cb_decodeNotNullMark = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_DecodeNotNullMark);
		return cb_decodeNotNullMark;
	}

	static bool n_DecodeNotNullMark (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.Internal.JsonTreeDecoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		bool __ret = __this.DecodeNotNullMark ();
		return __ret;
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='JsonTreeDecoder']/method[@name='decodeNotNullMark' and count(parameter)=0]"
	[Register ("decodeNotNullMark", "()Z", "GetDecodeNotNullMarkHandler")]
	public override unsafe bool DecodeNotNullMark ()
	{
		try {
			// Passing null for the argument pointer matches the no-argument ()Z signature, and the
			// empty finally has nothing to release.
			bool __result = _members.InstanceMethods.InvokeVirtualBooleanMethod ("decodeNotNullMark.()Z", this, null);
			return __result;
		} finally {
		}
	}

	static Delegate? cb_endStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_;
#pragma warning disable 0169
	static Delegate GetEndStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_Handler ()
	{
		if (cb_endStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_ == null)
			cb_endStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_EndStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_);
		return cb_endStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_;
	}

	/// <summary>
	/// Callback for endStructure. It returns nothing, so it only wraps the handles and calls the
	/// managed EndStructure.
	/// </summary>
	static void n_EndStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_ (IntPtr jnienv, IntPtr native__this, IntPtr native_descriptor)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.Internal.JsonTreeDecoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var descriptor = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (native_descriptor, JniHandleOwnership.DoNotTransfer)!;
		__this.EndStructure (descriptor);
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='JsonTreeDecoder']/method[@name='endStructure' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor']]"
	[Register ("endStructure", "(Lkotlinx/serialization/descriptors/SerialDescriptor;)V", "GetEndStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_Handler")]
	public override unsafe void EndStructure (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
			// Calls Java endStructure with the descriptor handle; the descriptor wrapper stays
			// alive until the call returns.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("endStructure.(Lkotlinx/serialization/descriptors/SerialDescriptor;)V", this, __args);
		} finally {
			GC.KeepAlive (descriptor);
		}
	}

}
