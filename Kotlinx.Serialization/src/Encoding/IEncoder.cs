/*
 * Lets managed code call a JVM object that implements kotlinx.serialization.encoding.Encoder
 * through JNI, and lets the JVM call back into a managed IEncoder. For managed-to-JVM calls, each
 * public method looks up its JNI method ID against class_ref the first time it is used, packs its
 * arguments into a stack-allocated JValue array and invokes it on Handle. Object results come back
 * as local references that the returned wrapper takes over. For JVM-to-managed calls, each
 * Get…Handler builds a delegate around an n_ method once. That n_ method turns the raw handles
 * back into managed objects without taking ownership and forwards the call. The constructor must
 * validate the handle and pin class_ref before any call, and Dispose releases that pin.
 */
using System;
using Android.Runtime;

namespace Kotlinx.Serialization.Encoding {
    // Metadata.xml XPath class reference: path="/api/package[@name='kotlinx.serialization.encoding']/interface[@name='Encoder']"
    [Register ("kotlinx/serialization/encoding/Encoder", DoNotGenerateAcw=true)]
    internal class IEncoderInvoker : Java.Lang.Object, IEncoder, IBaseEncoder {
	/// <summary>
	/// Peer-member table for the JNI type name of the Encoder interface. It is static, so every
	/// invoker shares it. JniPeerMembers returns it, and java_class_ref reads the interface class
	/// from it.
	/// </summary>
	static readonly Java.Interop.JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/encoding/Encoder", typeof (IEncoderInvoker));

	/// <summary>
	/// Handle of the Encoder interface class itself, not of the wrapped object's concrete class.
	/// Only Validate uses it, for the instance-of check.
	/// </summary>
	static IntPtr java_class_ref {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
	[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
	public override Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	/// <summary>
	/// Returns the per-instance class_ref, which is the concrete runtime class of the wrapped
	/// object, rather than the shared interface class.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
	[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
	protected override IntPtr ThresholdClass {
		get { return class_ref; }
	}

	/// <summary>
	/// Reports the managed peer type recorded in the shared member table.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
	[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
	protected override Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Global reference to the wrapped object's concrete JVM class. The constructor sets it and
	/// Dispose deletes it and resets it to zero. Every GetMethodID lookup below resolves against
	/// it, so method IDs come from the concrete class.
	/// </summary>
	IntPtr class_ref;

	/// <summary>
	/// Returns the managed peer for a JVM handle. transfer says whether the caller's reference is
	/// handed over or kept by the caller.
	/// </summary>
	public static IEncoder GetObject (IntPtr handle, JniHandleOwnership transfer)
	{
		return Java.Lang.Object.GetObject<IEncoder> (handle, transfer);
	}

	/// <summary>
	/// Runs inside the base-constructor argument, so the check happens before the base class takes
	/// the handle. A handle that is not an Encoder throws InvalidCastException, and the message
	/// names the JVM class actually found, so no wrapper is built for the wrong type.
	/// </summary>
	static IntPtr Validate (IntPtr handle)
	{
		if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
			throw new InvalidCastException ("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance (handle) + "' to type 'kotlinx.serialization.encoding.Encoder'.");
		return handle;
	}

	protected override void Dispose (bool disposing)
	{
		// The zero check and reset stop a second Dispose from deleting the same global reference
		// twice. base.Dispose runs last, after the class reference is gone.
		if (class_ref != IntPtr.Zero)
			JNIEnv.DeleteGlobalRef (class_ref);
		class_ref = IntPtr.Zero;
		base.Dispose (disposing);
	}

	public IEncoderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
	{
		// GetObjectClass gives a local reference that is valid only in the current JNI frame. It
		// is promoted to a global reference so it can outlive that frame, and the local one is
		// deleted at once so local references don't pile up.
		IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
		class_ref = JNIEnv.NewGlobalRef (local_ref);
		JNIEnv.DeleteLocalRef (local_ref);
	}

	/// <summary>
	/// Static cache for the inbound delegate, shared by all instances and built on first request.
	/// </summary>
	static Delegate cb_beginCollection_Lkotlinx_serialization_descriptors_SerialDescriptor_I;
	/// <summary>
	/// Creates the delegate once and returns the cached one after that. Its delegate type must
	/// match the n_ method's parameters: two pointers, a descriptor reference and an int, returning
	/// a reference.
	/// </summary>
	static Delegate GetBeginCollection_Lkotlinx_serialization_descriptors_SerialDescriptor_IHandler ()
	{
		if (cb_beginCollection_Lkotlinx_serialization_descriptors_SerialDescriptor_I == null)
			cb_beginCollection_Lkotlinx_serialization_descriptors_SerialDescriptor_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLI_L (n_BeginCollection_Lkotlinx_serialization_descriptors_SerialDescriptor_I));
		return cb_beginCollection_Lkotlinx_serialization_descriptors_SerialDescriptor_I;
	}

	/// <summary>
	/// Inbound entry for beginCollection. The receiver and descriptor are wrapped with
	/// DoNotTransfer because the JVM still owns the references it passed in.
	/// </summary>
	static IntPtr n_BeginCollection_Lkotlinx_serialization_descriptors_SerialDescriptor_I (IntPtr jnienv, IntPtr native__this, IntPtr native_descriptor, int collectionSize)
	{
		IEncoder encoder = Java.Lang.Object.GetObject<IEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor = Java.Lang.Object.GetObject<Kotlinx.Serialization.Descriptors.ISerialDescriptor> (native_descriptor, JniHandleOwnership.DoNotTransfer);
		// The managed result is turned into a fresh local handle, which the JVM receives as the
		// return value.
		IntPtr result = JNIEnv.ToLocalJniHandle (encoder.BeginCollection (descriptor, collectionSize));
		return result;
	}

	/// <summary>
	/// Per-instance method-ID cache, where zero means not yet looked up. It is per instance because
	/// the lookup uses this instance's class_ref.
	/// </summary>
	IntPtr id_beginCollection_Lkotlinx_serialization_descriptors_SerialDescriptor_I;
	public unsafe ICompositeEncoder BeginCollection (Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int collectionSize)
	{
		// The JNI signature string must match the Kotlin method exactly: one SerialDescriptor and
		// one int, returning CompositeEncoder. Any mismatch makes the lookup fail.
		if (id_beginCollection_Lkotlinx_serialization_descriptors_SerialDescriptor_I == IntPtr.Zero)
			id_beginCollection_Lkotlinx_serialization_descriptors_SerialDescriptor_I = JNIEnv.GetMethodID (class_ref, "beginCollection", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)Lkotlinx/serialization/encoding/CompositeEncoder;");
		// Two stack slots, one for the descriptor and one for collectionSize. They are freed when
		// the method returns, so nothing needs cleanup.
		JValue* args = stackalloc JValue [2];
		// A null descriptor is passed as a zero handle, which the JVM sees as null. A non-null
		// descriptor is cast to Java.Lang.Object to reach its Handle, so the object must be a
		// Java.Lang.Object or the cast throws.
		args [0] = new JValue ((descriptor == null) ? IntPtr.Zero : ((Java.Lang.Object) descriptor).Handle);
		args [1] = new JValue (collectionSize);
		// TransferLocalRef hands the returned local reference to the wrapper, which is why no
		// DeleteLocalRef follows.
		ICompositeEncoder result = Java.Lang.Object.GetObject<ICompositeEncoder> (JNIEnv.CallObjectMethod (Handle, id_beginCollection_Lkotlinx_serialization_descriptors_SerialDescriptor_I, args), JniHandleOwnership.TransferLocalRef);
		return result;
	}

	static Delegate cb_beginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_;
	static Delegate GetBeginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_Handler ()
	{
		if (cb_beginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_ == null)
			cb_beginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_BeginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_));
		return cb_beginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_;
	}

	/// <summary>
	/// Same inbound pattern as beginCollection, but with the descriptor as the only argument.
	/// </summary>
	static IntPtr n_BeginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_ (IntPtr jnienv, IntPtr native__this, IntPtr native_descriptor)
	{
		IEncoder encoder = Java.Lang.Object.GetObject<IEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor = Java.Lang.Object.GetObject<Kotlinx.Serialization.Descriptors.ISerialDescriptor> (native_descriptor, JniHandleOwnership.DoNotTransfer);
		IntPtr result = JNIEnv.ToLocalJniHandle (encoder.BeginStructure (descriptor));
		return result;
	}

	IntPtr id_beginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_;
	/// <summary>
	/// Same outbound pattern as BeginCollection, but with one argument: a null descriptor becomes a
	/// JVM null, and the CompositeEncoder result takes over the returned local reference.
	/// </summary>
	public unsafe ICompositeEncoder BeginStructure (Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor)
	{
		if (id_beginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_ == IntPtr.Zero)
			id_beginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_ = JNIEnv.GetMethodID (class_ref, "beginStructure", "(Lkotlinx/serialization/descriptors/SerialDescriptor;)Lkotlinx/serialization/encoding/CompositeEncoder;");
		JValue* args = stackalloc JValue [1];
		args [0] = new JValue ((descriptor == null) ? IntPtr.Zero : ((Java.Lang.Object) descriptor).Handle);
		ICompositeEncoder result = Java.Lang.Object.GetObject<ICompositeEncoder> (JNIEnv.CallObjectMethod (Handle, id_beginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_, args), JniHandleOwnership.TransferLocalRef);
		return result;
	}

	static Delegate cb_encodeBoolean_Z;
	static Delegate GetEncodeBoolean_ZHandler ()
	{
		if (cb_encodeBoolean_Z == null)
			cb_encodeBoolean_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZ_V (n_EncodeBoolean_Z));
		return cb_encodeBoolean_Z;
	}

	/// <summary>
	/// Primitive callbacks only need the receiver rebuilt, because the value arrives already
	/// converted to its managed type.
	/// </summary>
	static void n_EncodeBoolean_Z (IntPtr jnienv, IntPtr native__this, bool value)
	{
		IEncoder encoder = Java.Lang.Object.GetObject<IEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		encoder.EncodeBoolean (value);
	}

	IntPtr id_encodeBoolean_Z;
	/// <summary>
	/// Primitive arguments carry no JNI references, so after the call there is nothing to delete.
	/// The same holds for the other single-primitive Encode methods below.
	/// </summary>
	public unsafe void EncodeBoolean (bool value)
	{
		if (id_encodeBoolean_Z == IntPtr.Zero)
			id_encodeBoolean_Z = JNIEnv.GetMethodID (class_ref, "encodeBoolean", "(Z)V");
		JValue* args = stackalloc JValue [1];
		args [0] = new JValue (value);
		JNIEnv.CallVoidMethod (Handle, id_encodeBoolean_Z, args);
	}

	static Delegate cb_encodeByte_B;
	static Delegate GetEncodeByte_BHandler ()
	{
		if (cb_encodeByte_B == null)
			cb_encodeByte_B = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPB_V (n_EncodeByte_B));
		return cb_encodeByte_B;
	}

	/// <summary>
	/// sbyte matches the JVM's signed byte, range -128 to 127. For example, the bit pattern 0xFF
	/// arrives and leaves as -1, not 255.
	/// </summary>
	static void n_EncodeByte_B (IntPtr jnienv, IntPtr native__this, sbyte value)
	{
		IEncoder encoder = Java.Lang.Object.GetObject<IEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		encoder.EncodeByte (value);
	}

	IntPtr id_encodeByte_B;
	/// <summary>
	/// The "(B)V" lookup pairs with an sbyte JValue. Passing a managed byte instead would not fit
	/// this signature.
	/// </summary>
	public unsafe void EncodeByte (sbyte value)
	{
		if (id_encodeByte_B == IntPtr.Zero)
			id_encodeByte_B = JNIEnv.GetMethodID (class_ref, "encodeByte", "(B)V");
		JValue* args = stackalloc JValue [1];
		args [0] = new JValue (value);
		JNIEnv.CallVoidMethod (Handle, id_encodeByte_B, args);
	}

	static Delegate cb_encodeChar_C;
	static Delegate GetEncodeChar_CHandler ()
	{
		if (cb_encodeChar_C == null)
			cb_encodeChar_C = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPC_V (n_EncodeChar_C));
		return cb_encodeChar_C;
	}

	static void n_EncodeChar_C (IntPtr jnienv, IntPtr native__this, char value)
	{
		IEncoder encoder = Java.Lang.Object.GetObject<IEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		encoder.EncodeChar (value);
	}

	IntPtr id_encodeChar_C;
	/// <summary>
	/// A managed char and a JVM char are both one UTF-16 code unit, so a value is passed through
	/// unchanged.
	/// </summary>
	public unsafe void EncodeChar (char value)
	{
		if (id_encodeChar_C == IntPtr.Zero)
			id_encodeChar_C = JNIEnv.GetMethodID (class_ref, "encodeChar", "(C)V");
		JValue* args = stackalloc JValue [1];
		args [0] = new JValue (value);
		JNIEnv.CallVoidMethod (Handle, id_encodeChar_C, args);
	}

	static Delegate cb_encodeDouble_D;
	static Delegate GetEncodeDouble_DHandler ()
	{
		if (cb_encodeDouble_D == null)
			cb_encodeDouble_D = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPD_V (n_EncodeDouble_D));
		return cb_encodeDouble_D;
	}

	static void n_EncodeDouble_D (IntPtr jnienv, IntPtr native__this, double value)
	{
		IEncoder encoder = Java.Lang.Object.GetObject<IEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		encoder.EncodeDouble (value);
	}

	IntPtr id_encodeDouble_D;
	/// <summary>
	/// The double is passed unchanged as a 64-bit value under the "(D)V" signature.
	/// </summary>
	public unsafe void EncodeDouble (double value)
	{
		if (id_encodeDouble_D == IntPtr.Zero)
			id_encodeDouble_D = JNIEnv.GetMethodID (class_ref, "encodeDouble", "(D)V");
		JValue* args = stackalloc JValue [1];
		args [0] = new JValue (value);
		JNIEnv.CallVoidMethod (Handle, id_encodeDouble_D, args);
	}

	static Delegate cb_encodeEnum_Lkotlinx_serialization_descriptors_SerialDescriptor_I;
	static Delegate GetEncodeEnum_Lkotlinx_serialization_descriptors_SerialDescriptor_IHandler ()
	{
		if (cb_encodeEnum_Lkotlinx_serialization_descriptors_SerialDescriptor_I == null)
			cb_encodeEnum_Lkotlinx_serialization_descriptors_SerialDescriptor_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLI_V (n_EncodeEnum_Lkotlinx_serialization_descriptors_SerialDescriptor_I));
		return cb_encodeEnum_Lkotlinx_serialization_descriptors_SerialDescriptor_I;
	}

	/// <summary>
	/// The enum value arrives as an index into enumDescriptor together with the descriptor. Both
	/// are forwarded as they are.
	/// </summary>
	static void n_EncodeEnum_Lkotlinx_serialization_descriptors_SerialDescriptor_I (IntPtr jnienv, IntPtr native__this, IntPtr native_enumDescriptor, int index)
	{
		IEncoder encoder = Java.Lang.Object.GetObject<IEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		Kotlinx.Serialization.Descriptors.ISerialDescriptor enumDescriptor = Java.Lang.Object.GetObject<Kotlinx.Serialization.Descriptors.ISerialDescriptor> (native_enumDescriptor, JniHandleOwnership.DoNotTransfer);
		encoder.EncodeEnum (enumDescriptor, index);
	}

	IntPtr id_encodeEnum_Lkotlinx_serialization_descriptors_SerialDescriptor_I;
	/// <summary>
	/// Packs the descriptor handle, or zero for null, and the index. The index is not range-checked
	/// here. For example, index 2 is sent as the int 2, whether or not the descriptor has that many
	/// elements.
	/// </summary>
	public unsafe void EncodeEnum (Kotlinx.Serialization.Descriptors.ISerialDescriptor enumDescriptor, int index)
	{
		if (id_encodeEnum_Lkotlinx_serialization_descriptors_SerialDescriptor_I == IntPtr.Zero)
			id_encodeEnum_Lkotlinx_serialization_descriptors_SerialDescriptor_I = JNIEnv.GetMethodID (class_ref, "encodeEnum", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)V");
		JValue* args = stackalloc JValue [2];
		args [0] = new JValue ((enumDescriptor == null) ? IntPtr.Zero : ((Java.Lang.Object) enumDescriptor).Handle);
		args [1] = new JValue (index);
		JNIEnv.CallVoidMethod (Handle, id_encodeEnum_Lkotlinx_serialization_descriptors_SerialDescriptor_I, args);
	}

	static Delegate cb_encodeFloat_F;
	static Delegate GetEncodeFloat_FHandler ()
	{
		if (cb_encodeFloat_F == null)
			cb_encodeFloat_F = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPF_V (n_EncodeFloat_F));
		return cb_encodeFloat_F;
	}

	static void n_EncodeFloat_F (IntPtr jnienv, IntPtr native__this, float value)
	{
		IEncoder encoder = Java.Lang.Object.GetObject<IEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		encoder.EncodeFloat (value);
	}

	IntPtr id_encodeFloat_F;
	/// <summary>
	/// The float is passed as 32 bits under the "(F)V" signature. Widening it to double would not
	/// match this lookup.
	/// </summary>
	public unsafe void EncodeFloat (float value)
	{
		if (id_encodeFloat_F == IntPtr.Zero)
			id_encodeFloat_F = JNIEnv.GetMethodID (class_ref, "encodeFloat", "(F)V");
		JValue* args = stackalloc JValue [1];
		args [0] = new JValue (value);
		JNIEnv.CallVoidMethod (Handle, id_encodeFloat_F, args);
	}

	static Delegate cb_encodeInline_Lkotlinx_serialization_descriptors_SerialDescriptor_;
	static Delegate GetEncodeInline_Lkotlinx_serialization_descriptors_SerialDescriptor_Handler ()
	{
		if (cb_encodeInline_Lkotlinx_serialization_descriptors_SerialDescriptor_ == null)
			cb_encodeInline_Lkotlinx_serialization_descriptors_SerialDescriptor_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_EncodeInline_Lkotlinx_serialization_descriptors_SerialDescriptor_));
		return cb_encodeInline_Lkotlinx_serialization_descriptors_SerialDescriptor_;
	}

	/// <summary>
	/// The managed EncodeInline result is returned to the JVM as a new local handle, just like the
	/// composite-encoder results.
	/// </summary>
	static IntPtr n_EncodeInline_Lkotlinx_serialization_descriptors_SerialDescriptor_ (IntPtr jnienv, IntPtr native__this, IntPtr native_inlineDescriptor)
	{
		IEncoder encoder = Java.Lang.Object.GetObject<IEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		Kotlinx.Serialization.Descriptors.ISerialDescriptor inlineDescriptor = Java.Lang.Object.GetObject<Kotlinx.Serialization.Descriptors.ISerialDescriptor> (native_inlineDescriptor, JniHandleOwnership.DoNotTransfer);
		IntPtr result = JNIEnv.ToLocalJniHandle (encoder.EncodeInline (inlineDescriptor));
		return result;
	}

	IntPtr id_encodeInline_Lkotlinx_serialization_descriptors_SerialDescriptor_;
	/// <summary>
	/// Returns another IEncoder wrapped around the JVM result. It can be a different object from
	/// this one, so callers should use the returned encoder and not assume it is this invoker.
	/// </summary>
	public unsafe IEncoder EncodeInline (Kotlinx.Serialization.Descriptors.ISerialDescriptor inlineDescriptor)
	{
		if (id_encodeInline_Lkotlinx_serialization_descriptors_SerialDescriptor_ == IntPtr.Zero)
			id_encodeInline_Lkotlinx_serialization_descriptors_SerialDescriptor_ = JNIEnv.GetMethodID (class_ref, "encodeInline", "(Lkotlinx/serialization/descriptors/SerialDescriptor;)Lkotlinx/serialization/encoding/Encoder;");
		JValue* args = stackalloc JValue [1];
		args [0] = new JValue ((inlineDescriptor == null) ? IntPtr.Zero : ((Java.Lang.Object) inlineDescriptor).Handle);
		IEncoder result = Java.Lang.Object.GetObject<IEncoder> (JNIEnv.CallObjectMethod (Handle, id_encodeInline_Lkotlinx_serialization_descriptors_SerialDescriptor_, args), JniHandleOwnership.TransferLocalRef);
		return result;
	}

	static Delegate cb_encodeInt_I;
	static Delegate GetEncodeInt_IHandler ()
	{
		if (cb_encodeInt_I == null)
			cb_encodeInt_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_EncodeInt_I));
		return cb_encodeInt_I;
	}

	static void n_EncodeInt_I (IntPtr jnienv, IntPtr native__this, int value)
	{
		IEncoder encoder = Java.Lang.Object.GetObject<IEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		encoder.EncodeInt (value);
	}

	IntPtr id_encodeInt_I;
	/// <summary>
	/// The int is passed as 32 bits under the "(I)V" signature.
	/// </summary>
	public unsafe void EncodeInt (int value)
	{
		if (id_encodeInt_I == IntPtr.Zero)
			id_encodeInt_I = JNIEnv.GetMethodID (class_ref, "encodeInt", "(I)V");
		JValue* args = stackalloc JValue [1];
		args [0] = new JValue (value);
		JNIEnv.CallVoidMethod (Handle, id_encodeInt_I, args);
	}

	static Delegate cb_encodeLong_J;
	static Delegate GetEncodeLong_JHandler ()
	{
		if (cb_encodeLong_J == null)
			cb_encodeLong_J = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJ_V (n_EncodeLong_J));
		return cb_encodeLong_J;
	}

	static void n_EncodeLong_J (IntPtr jnienv, IntPtr native__this, long value)
	{
		IEncoder encoder = Java.Lang.Object.GetObject<IEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		encoder.EncodeLong (value);
	}

	IntPtr id_encodeLong_J;
	/// <summary>
	/// The long is passed as 64 bits under the "(J)V" signature.
	/// </summary>
	public unsafe void EncodeLong (long value)
	{
		if (id_encodeLong_J == IntPtr.Zero)
			id_encodeLong_J = JNIEnv.GetMethodID (class_ref, "encodeLong", "(J)V");
		JValue* args = stackalloc JValue [1];
		args [0] = new JValue (value);
		JNIEnv.CallVoidMethod (Handle, id_encodeLong_J, args);
	}

	static Delegate cb_encodeNotNullMark;
	static Delegate GetEncodeNotNullMarkHandler ()
	{
		if (cb_encodeNotNullMark == null)
			cb_encodeNotNullMark = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_EncodeNotNullMark));
		return cb_encodeNotNullMark;
	}

	/// <summary>
	/// Callbacks with no arguments only need the receiver rebuilt before forwarding.
	/// </summary>
	static void n_EncodeNotNullMark (IntPtr jnienv, IntPtr native__this)
	{
		IEncoder encoder = Java.Lang.Object.GetObject<IEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		encoder.EncodeNotNullMark ();
	}

	IntPtr id_encodeNotNullMark;
	/// <summary>
	/// Takes no arguments, so no JValue array is built and the method needs no unsafe context. It
	/// uses the CallVoidMethod overload without an argument array.
	/// </summary>
	public void EncodeNotNullMark ()
	{
		if (id_encodeNotNullMark == IntPtr.Zero)
			id_encodeNotNullMark = JNIEnv.GetMethodID (class_ref, "encodeNotNullMark", "()V");
		JNIEnv.CallVoidMethod (Handle, id_encodeNotNullMark);
	}

	static Delegate cb_encodeNull;
	static Delegate GetEncodeNullHandler ()
	{
		if (cb_encodeNull == null)
			cb_encodeNull = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_EncodeNull));
		return cb_encodeNull;
	}

	static void n_EncodeNull (IntPtr jnienv, IntPtr native__this)
	{
		IEncoder encoder = Java.Lang.Object.GetObject<IEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		encoder.EncodeNull ();
	}

	IntPtr id_encodeNull;
	/// <summary>
	/// Same argument-less pattern as EncodeNotNullMark, using a separately cached method ID.
	/// </summary>
	public void EncodeNull ()
	{
		if (id_encodeNull == IntPtr.Zero)
			id_encodeNull = JNIEnv.GetMethodID (class_ref, "encodeNull", "()V");
		JNIEnv.CallVoidMethod (Handle, id_encodeNull);
	}

	static Delegate cb_encodeNullableSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_;
	static Delegate GetEncodeNullableSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_Handler ()
	{
		if (cb_encodeNullableSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ == null)
			cb_encodeNullableSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_V (n_EncodeNullableSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_));
		return cb_encodeNullableSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_;
	}

	/// <summary>
	/// Both the serializer and the value are rebuilt with DoNotTransfer, and the value is seen as a
	/// plain Java.Lang.Object. A zero value handle reaches the managed encoder as whatever
	/// GetObject yields for it.
	/// </summary>
	static void n_EncodeNullableSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_serializer, IntPtr native_value)
	{
		IEncoder encoder = Java.Lang.Object.GetObject<IEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		ISerializationStrategy serializer = Java.Lang.Object.GetObject<ISerializationStrategy> (native_serializer, JniHandleOwnership.DoNotTransfer);
		Java.Lang.Object value = Java.Lang.Object.GetObject<Java.Lang.Object> (native_value, JniHandleOwnership.DoNotTransfer);
		encoder.EncodeNullableSerializableValue (serializer, value);
	}

	IntPtr id_encodeNullableSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_;
	/// <summary>
	/// The serializer and value references are handled differently: the serializer's existing
	/// Handle is borrowed, while the value gets a new local reference that this method must
	/// release.
	/// </summary>
	public unsafe void EncodeNullableSerializableValue (ISerializationStrategy serializer, Java.Lang.Object value)
	{
		if (id_encodeNullableSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ == IntPtr.Zero)
			id_encodeNullableSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "encodeNullableSerializableValue", "(Lkotlinx/serialization/SerializationStrategy;Ljava/lang/Object;)V");
		// The value gets its own local reference here because it is typed as a general
		// Java.Lang.Object. That reference belongs to this method.
		IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
		JValue* args = stackalloc JValue [2];
		args [0] = new JValue ((serializer == null) ? IntPtr.Zero : ((Java.Lang.Object) serializer).Handle);
		args [1] = new JValue (native_value);
		JNIEnv.CallVoidMethod (Handle, id_encodeNullableSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_, args);
		// The value's local reference is deleted only after the call returns. Deleting it earlier
		// would hand the JVM a dead reference, and skipping the delete would leak one local
		// reference per call.
		JNIEnv.DeleteLocalRef (native_value);
	}

	static Delegate cb_encodeSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_;
	static Delegate GetEncodeSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_Handler ()
	{
		if (cb_encodeSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ == null)
			cb_encodeSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_V (n_EncodeSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_));
		return cb_encodeSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_;
	}

	/// <summary>
	/// Same inbound shape as the nullable variant. Both reach the managed encoder as a serializer
	/// and a plain Java.Lang.Object.
	/// </summary>
	static void n_EncodeSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_serializer, IntPtr native_value)
	{
		IEncoder encoder = Java.Lang.Object.GetObject<IEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		ISerializationStrategy serializer = Java.Lang.Object.GetObject<ISerializationStrategy> (native_serializer, JniHandleOwnership.DoNotTransfer);
		Java.Lang.Object value = Java.Lang.Object.GetObject<Java.Lang.Object> (native_value, JniHandleOwnership.DoNotTransfer);
		encoder.EncodeSerializableValue (serializer, value);
	}

	IntPtr id_encodeSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_;
	/// <summary>
	/// Same steps as EncodeNullableSerializableValue: borrow the serializer handle, create a local
	/// reference for the value, call, then delete that reference.
	/// </summary>
	public unsafe void EncodeSerializableValue (ISerializationStrategy serializer, Java.Lang.Object value)
	{
		if (id_encodeSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ == IntPtr.Zero)
			id_encodeSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "encodeSerializableValue", "(Lkotlinx/serialization/SerializationStrategy;Ljava/lang/Object;)V");
		// This local reference is created before the argument array is filled and deleted after
		// the call, so it stays valid for the whole JVM call.
		IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
		JValue* args = stackalloc JValue [2];
		args [0] = new JValue ((serializer == null) ? IntPtr.Zero : ((Java.Lang.Object) serializer).Handle);
		args [1] = new JValue (native_value);
		JNIEnv.CallVoidMethod (Handle, id_encodeSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_, args);
		JNIEnv.DeleteLocalRef (native_value);
	}

	static Delegate cb_encodeShort_S;
	static Delegate GetEncodeShort_SHandler ()
	{
		if (cb_encodeShort_S == null)
			cb_encodeShort_S = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPS_V (n_EncodeShort_S));
		return cb_encodeShort_S;
	}

	static void n_EncodeShort_S (IntPtr jnienv, IntPtr native__this, short value)
	{
		IEncoder encoder = Java.Lang.Object.GetObject<IEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		encoder.EncodeShort (value);
	}

	IntPtr id_encodeShort_S;
	/// <summary>
	/// The short is passed as 16 bits under the "(S)V" signature.
	/// </summary>
	public unsafe void EncodeShort (short value)
	{
		if (id_encodeShort_S == IntPtr.Zero)
			id_encodeShort_S = JNIEnv.GetMethodID (class_ref, "encodeShort", "(S)V");
		JValue* args = stackalloc JValue [1];
		args [0] = new JValue (value);
		JNIEnv.CallVoidMethod (Handle, id_encodeShort_S, args);
	}

	static Delegate cb_encodeString_Ljava_lang_String_;
	static Delegate GetEncodeString_Ljava_lang_String_Handler ()
	{
		if (cb_encodeString_Ljava_lang_String_ == null)
			cb_encodeString_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_EncodeString_Ljava_lang_String_));
		return cb_encodeString_Ljava_lang_String_;
	}

	static void n_EncodeString_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_value)
	{
		IEncoder encoder = Java.Lang.Object.GetObject<IEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		// GetString copies the JVM string into a managed string. DoNotTransfer leaves the incoming
		// reference to the JVM.
		string value = JNIEnv.GetString (native_value, JniHandleOwnership.DoNotTransfer);
		encoder.EncodeString (value);
	}

	IntPtr id_encodeString_Ljava_lang_String_;
	public unsafe void EncodeString (string value)
	{
		if (id_encodeString_Ljava_lang_String_ == IntPtr.Zero)
			id_encodeString_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "encodeString", "(Ljava/lang/String;)V");
		// NewString copies the managed string into a new JVM string and returns a local reference,
		// which is released after the call.
		IntPtr native_value = JNIEnv.NewString (value);
		JValue* args = stackalloc JValue [1];
		args [0] = new JValue (native_value);
		JNIEnv.CallVoidMethod (Handle, id_encodeString_Ljava_lang_String_, args);
		// Deleted after CallVoidMethod, so the JVM string stays alive while the call runs and no
		// local reference is left behind for each string encoded.
		JNIEnv.DeleteLocalRef (native_value);
	}
	}
}
