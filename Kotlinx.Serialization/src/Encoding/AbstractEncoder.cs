/*
 * Binds the Java class kotlinx.serialization.encoding.AbstractEncoder into .NET, so managed code
 * can call its encoding methods and managed subclasses can override them. Calls go two ways. Each
 * public method packs its arguments into a stack array of JniArgumentValue and invokes the Java
 * method named by a "name.signature" string through the shared _members table. Each private static
 * n_ method is the entry point Java uses to reach a managed override: it resolves the managed
 * peers behind its handles and calls the public virtual method. A connector method builds the
 * delegate for each callback on first request and caches it in a static field. Methods ending in
 * Element are not virtual and have no connector, so Java calls to them never come back into
 * managed code.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Kotlinx.Serialization.Encoding
{
	/// <summary>
	/// The Register attribute ties this type to the Java class name used for every JNI lookup.
	/// DoNotGenerateAcw=true means no Java callable wrapper is generated for this binding type
	/// itself, because the Java class already exists in the library. Managed subclasses still get
	/// wrappers of their own, and Java reaches their overrides through those wrappers.
	/// </summary>
	[Register ("kotlinx/serialization/encoding/AbstractEncoder", DoNotGenerateAcw=true)]
	public abstract class AbstractEncoder : Java.Lang.Object, global::Kotlinx.Serialization.Encoding.ICompositeEncoder, global::Kotlinx.Serialization.Encoding.IBaseEncoder, global::Kotlinx.Serialization.Encoding.IEncoder
	{
		/// <summary>
		/// Raw JNI handle of the Java class, read from the peer type held by _members; being
		/// internal, it is visible to other code in the assembly as well as to this class.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Activation constructor, used when a Java object already exists and the runtime needs a
		/// managed wrapper for it, for example when GetObject meets a handle with no live peer.
		/// transfer tells the wrapper whether to take over the passed reference (TransferLocalRef)
		/// or leave it with the caller (DoNotTransfer). A managed subclass needs a constructor with
		/// this same signature to be activatable from Java.
		/// </summary>
		protected AbstractEncoder (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		/// <summary>
		/// One table per type, created at type initialization, holding the Java class and resolved
		/// method IDs; every call below finds its method by the "name.signature" string it passes,
		/// so a mistyped string shows up only when that particular call runs.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/encoding/AbstractEncoder", typeof (AbstractEncoder));

		/// <summary>
		/// Hands the shared member table to the Java.Lang.Object base, so base-class plumbing
		/// resolves members against this Java class; the attributes hide it from the debugger and
		/// from code completion.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override unsafe global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {return _members;}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report the Java class and managed type that this
		/// binding declares; the base object machinery compares them with an instance's real type
		/// to tell a plain binding instance from a managed subclass.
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

		// Metadata.xml XPath constructor reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='AbstractEncoder']/constructor[@name='AbstractEncoder' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe AbstractEncoder ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor ran with IntPtr.Zero, so a non-zero handle here means a Java
			// instance is already bound to this object, as during activation from the Java side;
			// going on would create a second Java object for one managed object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// GetType() is passed instead of typeof(AbstractEncoder): the Java class is
				// abstract, so the object created belongs to the Java wrapper of the concrete
				// managed subclass, and its overridden methods call back into the n_ methods
				// below. "()V" selects the Java constructor that takes no arguments.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// TransferLocalRef gives the new local reference to this object, which keeps a
				// longer-lived reference of its own; a bare local reference would stop being valid
				// once the current JNI frame ends.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Creation is completed only after SetHandle, so the Java object is already tied
				// to this managed peer when its construction finishes.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate for beginCollection. It stays null until the runtime first asks
		/// for it through the connector below, and is then shared by all instances.
		/// </summary>
		static Delegate cb_beginCollection_Lkotlinx_serialization_descriptors_SerialDescriptor_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in the Register attribute on BeginCollection; the runtime looks it up by
		/// that name when it registers a managed subclass's native methods. The cast picks the
		/// marshalling delegate for the native shape: env pointer, this pointer, one object
		/// reference and an int, returning an object reference.
		/// </summary>
		static Delegate GetBeginCollection_Lkotlinx_serialization_descriptors_SerialDescriptor_IHandler ()
		{
			if (cb_beginCollection_Lkotlinx_serialization_descriptors_SerialDescriptor_I == null)
				cb_beginCollection_Lkotlinx_serialization_descriptors_SerialDescriptor_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_L) n_BeginCollection_Lkotlinx_serialization_descriptors_SerialDescriptor_I);
			return cb_beginCollection_Lkotlinx_serialization_descriptors_SerialDescriptor_I;
		}

		/// <summary>
		/// Java enters here when it calls beginCollection on a managed subclass. Both handles are
		/// borrowed from the JNI call frame, hence DoNotTransfer. GetObject maps native__this back
		/// to the managed instance and native_descriptor to its wrapper, and the C# virtual call
		/// then reaches the override.
		/// </summary>
		private static IntPtr n_BeginCollection_Lkotlinx_serialization_descriptors_SerialDescriptor_I (IntPtr jnienv, IntPtr native__this, IntPtr native_descriptor, int collectionSize)
		{
			// The ! operators only silence nullable warnings; a null descriptor coming from Java
			// still reaches BeginCollection as null.
			var __this = global::Java.Lang.Object.GetObject<AbstractEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var descriptor = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (native_descriptor, JniHandleOwnership.DoNotTransfer)!;
			global::Kotlinx.Serialization.Encoding.ICompositeEncoder __ret = __this.BeginCollection (descriptor, collectionSize);
			// The managed result is turned into a new local reference that Java receives as the
			// return value; releasing it is left to the Java side once this native call returns.
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='AbstractEncoder']/method[@name='beginCollection' and count(parameter)=2 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor'] and parameter[2][@type='int']]"
		[Register ("beginCollection", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)Lkotlinx/serialization/encoding/CompositeEncoder;", "GetBeginCollection_Lkotlinx_serialization_descriptors_SerialDescriptor_IHandler")]
		public virtual unsafe global::Kotlinx.Serialization.Encoding.ICompositeEncoder BeginCollection (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor, int collectionSize)
		{
			try {
				// stackalloc keeps the argument array off the heap. Its length must equal the
				// parameter count of the JNI signature (an object and an int, so 2), and the slots
				// must follow the signature's order.
				var __args = stackalloc JniArgumentValue [2];
				// A null descriptor is sent as a null Java reference; otherwise the wrapper's
				// existing handle is borrowed, so no new local reference is made here and none has
				// to be released.
				__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				__args [1] = new JniArgumentValue (collectionSize);
				// The method is found by the exact "beginCollection.(...)..." string; the name and
				// the JNI signature after the dot must match the Java class, or the lookup fails
				// when this line runs.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("beginCollection.(Lkotlinx/serialization/descriptors/SerialDescriptor;I)Lkotlinx/serialization/encoding/CompositeEncoder;", this, __args);
				// TransferLocalRef lets the wrapper take over and release the returned local
				// reference. GetObject reuses an existing managed peer when the Java object has
				// one, so the result may be a managed subclass instance and not a fresh wrapper.
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Encoding.ICompositeEncoder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Only the descriptor's raw handle was copied into __args, so this keeps the
				// wrapper reachable until the Java call has returned; otherwise the GC could
				// collect it and release that handle mid-call.
				global::System.GC.KeepAlive (descriptor);
			}
		}

		/// <summary>
		/// Callback delegate cache for beginStructure, filled on first request like the collection
		/// callback above.
		/// </summary>
		static Delegate cb_beginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_;
#pragma warning disable 0169
		/// <summary>
		/// _JniMarshal_PPL_L is env, this and one object argument returning an object, matching the
		/// "(L...;)L...;" signature given in the Register attribute.
		/// </summary>
		static Delegate GetBeginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_Handler ()
		{
			if (cb_beginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_ == null)
				cb_beginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_BeginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_);
			return cb_beginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_;
		}

		/// <summary>
		/// Called from Java when a managed subclass overrides BeginStructure; the composite encoder
		/// the override returns is handed back to Java as a reference, so the Java caller can go on
		/// writing elements to it.
		/// </summary>
		private static IntPtr n_BeginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_ (IntPtr jnienv, IntPtr native__this, IntPtr native_descriptor)
		{
			var __this = global::Java.Lang.Object.GetObject<AbstractEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var descriptor = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (native_descriptor, JniHandleOwnership.DoNotTransfer)!;
			// Whatever encoder the override returns, which may be this object or a different one,
			// is what Java receives.
			global::Kotlinx.Serialization.Encoding.ICompositeEncoder __ret = __this.BeginStructure (descriptor);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='AbstractEncoder']/method[@name='beginStructure' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor']]"
		[Register ("beginStructure", "(Lkotlinx/serialization/descriptors/SerialDescriptor;)Lkotlinx/serialization/encoding/CompositeEncoder;", "GetBeginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_Handler")]
		public virtual unsafe global::Kotlinx.Serialization.Encoding.ICompositeEncoder BeginStructure (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor)
		{
			// Same pattern as BeginCollection, with a single argument slot.
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				// In kotlinx.serialization, the composite encoder returned here takes the element
				// writes of the structure, and endStructure is then called with the same
				// descriptor.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("beginStructure.(Lkotlinx/serialization/descriptors/SerialDescriptor;)Lkotlinx/serialization/encoding/CompositeEncoder;", this, __args);
				// The returned local reference is owned by this call and passed on to the wrapper,
				// as in BeginCollection.
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Encoding.ICompositeEncoder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				global::System.GC.KeepAlive (descriptor);
			}
		}

		/// <summary>
		/// Callback delegate cache for encodeBoolean.
		/// </summary>
		static Delegate cb_encodeBoolean_Z;
#pragma warning disable 0169
		/// <summary>
		/// _JniMarshal_PPZ_V: Z is the JNI code for boolean and V for void, matching "(Z)V".
		/// </summary>
		static Delegate GetEncodeBoolean_ZHandler ()
		{
			if (cb_encodeBoolean_Z == null)
				cb_encodeBoolean_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_EncodeBoolean_Z);
			return cb_encodeBoolean_Z;
		}

		/// <summary>
		/// The jboolean arrives already converted to bool by the marshalling delegate, so only the
		/// this handle needs resolving.
		/// </summary>
		private static void n_EncodeBoolean_Z (IntPtr jnienv, IntPtr native__this, bool value)
		{
			var __this = global::Java.Lang.Object.GetObject<AbstractEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.EncodeBoolean (value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='AbstractEncoder']/method[@name='encodeBoolean' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("encodeBoolean", "(Z)V", "GetEncodeBoolean_ZHandler")]
		public virtual unsafe void EncodeBoolean (bool value)
		{
			// Primitive arguments go into JniArgumentValue by value, so there is nothing to
			// release or keep alive afterwards, and the finally block has no work.
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				// Virtual JNI call through the method ID for "encodeBoolean.(Z)V"; no reference
				// comes back, because the method returns void.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("encodeBoolean.(Z)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='AbstractEncoder']/method[@name='encodeBooleanElement' and count(parameter)=3 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor'] and parameter[2][@type='int'] and parameter[3][@type='boolean']]"
		[Register ("encodeBooleanElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;IZ)V", "")]
		public unsafe void EncodeBooleanElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor, int index, bool value)
		{
			// Not virtual, and registered with an empty connector: Java calls to
			// encodeBooleanElement run the Java body and never a managed override. The descriptor
			// and index say which element of the structure the value belongs to.
			try {
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				__args [1] = new JniArgumentValue (index);
				__args [2] = new JniArgumentValue (value);
				// A non-virtual invocation runs AbstractEncoder's own Java body for
				// encodeBooleanElement, even when the instance's Java class overrides it.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("encodeBooleanElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;IZ)V", this, __args);
			} finally {
				// Keeps the descriptor wrapper reachable until the non-virtual call is done, since
				// only its handle travelled in __args.
				global::System.GC.KeepAlive (descriptor);
			}
		}

		/// <summary>
		/// Callback delegate cache for encodeByte.
		/// </summary>
		static Delegate cb_encodeByte_B;
#pragma warning disable 0169
		static Delegate GetEncodeByte_BHandler ()
		{
			if (cb_encodeByte_B == null)
				cb_encodeByte_B = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPB_V) n_EncodeByte_B);
			return cb_encodeByte_B;
		}

		/// <summary>
		/// Java byte is signed 8-bit, hence sbyte with range -128..127. A value such as 200 from an
		/// unsigned source must be cast first, and (sbyte)200 arrives as -56.
		/// </summary>
		private static void n_EncodeByte_B (IntPtr jnienv, IntPtr native__this, sbyte value)
		{
			var __this = global::Java.Lang.Object.GetObject<AbstractEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.EncodeByte (value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='AbstractEncoder']/method[@name='encodeByte' and count(parameter)=1 and parameter[1][@type='byte']]"
		[Register ("encodeByte", "(B)V", "GetEncodeByte_BHandler")]
		public virtual unsafe void EncodeByte (sbyte value)
		{
			// The sbyte fills the jbyte slot that matches "B" in the signature; nothing is
			// allocated, so nothing needs cleanup.
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("encodeByte.(B)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='AbstractEncoder']/method[@name='encodeByteElement' and count(parameter)=3 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor'] and parameter[2][@type='int'] and parameter[3][@type='byte']]"
		[Register ("encodeByteElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;IB)V", "")]
		public unsafe void EncodeByteElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor, int index, sbyte value)
		{
			// Element form of EncodeByte; like the other Element methods it is not virtual and
			// Java never calls back into it.
			try {
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				__args [1] = new JniArgumentValue (index);
				__args [2] = new JniArgumentValue (value);
				// Argument order follows "(L...;IB)V": descriptor, then element index, then the
				// signed byte.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("encodeByteElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;IB)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (descriptor);
			}
		}

		/// <summary>
		/// Callback delegate cache for encodeChar.
		/// </summary>
		static Delegate cb_encodeChar_C;
#pragma warning disable 0169
		static Delegate GetEncodeChar_CHandler ()
		{
			if (cb_encodeChar_C == null)
				cb_encodeChar_C = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPC_V) n_EncodeChar_C);
			return cb_encodeChar_C;
		}

		/// <summary>
		/// Java char and .NET char are both 16-bit UTF-16 code units, so the value crosses
		/// unchanged. A character outside the Basic Multilingual Plane cannot fit in one char; it
		/// needs a surrogate pair.
		/// </summary>
		private static void n_EncodeChar_C (IntPtr jnienv, IntPtr native__this, char value)
		{
			var __this = global::Java.Lang.Object.GetObject<AbstractEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.EncodeChar (value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='AbstractEncoder']/method[@name='encodeChar' and count(parameter)=1 and parameter[1][@type='char']]"
		[Register ("encodeChar", "(C)V", "GetEncodeChar_CHandler")]
		public virtual unsafe void EncodeChar (char value)
		{
			// The char is stored as a jchar for "(C)V"; no local reference is created.
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("encodeChar.(C)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='AbstractEncoder']/method[@name='encodeCharElement' and count(parameter)=3 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor'] and parameter[2][@type='int'] and parameter[3][@type='char']]"
		[Register ("encodeCharElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;IC)V", "")]
		public unsafe void EncodeCharElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor, int index, char value)
		{
			// Element form of EncodeChar, called non-virtually in Java.
			try {
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				__args [1] = new JniArgumentValue (index);
				__args [2] = new JniArgumentValue (value);
				// The "IC" part of the signature means the index comes before the char value,
				// which is why slot 1 holds the index and slot 2 the value.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("encodeCharElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;IC)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (descriptor);
			}
		}

		/// <summary>
		/// Callback delegate cache for encodeDouble.
		/// </summary>
		static Delegate cb_encodeDouble_D;
#pragma warning disable 0169
		static Delegate GetEncodeDouble_DHandler ()
		{
			if (cb_encodeDouble_D == null)
				cb_encodeDouble_D = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPD_V) n_EncodeDouble_D);
			return cb_encodeDouble_D;
		}

		/// <summary>
		/// 64-bit IEEE double on both sides, so NaN and infinities pass through the bridge without
		/// conversion.
		/// </summary>
		private static void n_EncodeDouble_D (IntPtr jnienv, IntPtr native__this, double value)
		{
			var __this = global::Java.Lang.Object.GetObject<AbstractEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.EncodeDouble (value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='AbstractEncoder']/method[@name='encodeDouble' and count(parameter)=1 and parameter[1][@type='double']]"
		[Register ("encodeDouble", "(D)V", "GetEncodeDouble_DHandler")]
		public virtual unsafe void EncodeDouble (double value)
		{
			// D is the JNI code for double; the value is stored by value.
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("encodeDouble.(D)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='AbstractEncoder']/method[@name='encodeDoubleElement' and count(parameter)=3 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor'] and parameter[2][@type='int'] and parameter[3][@type='double']]"
		[Register ("encodeDoubleElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;ID)V", "")]
		public unsafe void EncodeDoubleElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor, int index, double value)
		{
			// Element form of EncodeDouble; runs AbstractEncoder's Java body directly.
			try {
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				__args [1] = new JniArgumentValue (index);
				__args [2] = new JniArgumentValue (value);
				// Non-virtual void call; a Java subclass override of encodeDoubleElement is
				// bypassed.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("encodeDoubleElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;ID)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (descriptor);
			}
		}

		/// <summary>
		/// Callback delegate cache for encodeElement, whose Java method returns a boolean.
		/// </summary>
		static Delegate cb_encodeElement_Lkotlinx_serialization_descriptors_SerialDescriptor_I;
#pragma warning disable 0169
		/// <summary>
		/// _JniMarshal_PPLI_Z: object and int arguments with a Z (boolean) result, matching
		/// "(L...;I)Z".
		/// </summary>
		static Delegate GetEncodeElement_Lkotlinx_serialization_descriptors_SerialDescriptor_IHandler ()
		{
			if (cb_encodeElement_Lkotlinx_serialization_descriptors_SerialDescriptor_I == null)
				cb_encodeElement_Lkotlinx_serialization_descriptors_SerialDescriptor_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_Z) n_EncodeElement_Lkotlinx_serialization_descriptors_SerialDescriptor_I);
			return cb_encodeElement_Lkotlinx_serialization_descriptors_SerialDescriptor_I;
		}

		/// <summary>
		/// The bool from the managed override goes back to Java as the jboolean result; no
		/// reference is created, so nothing has to be converted.
		/// </summary>
		private static bool n_EncodeElement_Lkotlinx_serialization_descriptors_SerialDescriptor_I (IntPtr jnienv, IntPtr native__this, IntPtr native_descriptor, int index)
		{
			var __this = global::Java.Lang.Object.GetObject<AbstractEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var descriptor = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (native_descriptor, JniHandleOwnership.DoNotTransfer)!;
			bool __ret = __this.EncodeElement (descriptor, index);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='AbstractEncoder']/method[@name='encodeElement' and count(parameter)=2 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor'] and parameter[2][@type='int']]"
		[Register ("encodeElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)Z", "GetEncodeElement_Lkotlinx_serialization_descriptors_SerialDescriptor_IHandler")]
		public virtual unsafe bool EncodeElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor, int index)
		{
			// The descriptor and index identify one element of the structure; the index is passed
			// as given, with no range check on this side.
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				__args [1] = new JniArgumentValue (index);
				 // InvokeVirtualBooleanMethod returns the Java result already converted to bool,
				 // so the descriptor is the only thing kept alive afterwards.
				 var __rm_Boolean = _members.InstanceMethods.InvokeVirtualBooleanMethod ("encodeElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;I)Z", this, __args);
				return __rm_Boolean;
			} finally {
				global::System.GC.KeepAlive (descriptor);
			}
		}

		/// <summary>
		/// Callback delegate cache for encodeEnum.
		/// </summary>
		static Delegate cb_encodeEnum_Lkotlinx_serialization_descriptors_SerialDescriptor_I;
#pragma warning disable 0169
		static Delegate GetEncodeEnum_Lkotlinx_serialization_descriptors_SerialDescriptor_IHandler ()
		{
			if (cb_encodeEnum_Lkotlinx_serialization_descriptors_SerialDescriptor_I == null)
				cb_encodeEnum_Lkotlinx_serialization_descriptors_SerialDescriptor_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_EncodeEnum_Lkotlinx_serialization_descriptors_SerialDescriptor_I);
			return cb_encodeEnum_Lkotlinx_serialization_descriptors_SerialDescriptor_I;
		}

		/// <summary>
		/// Same shape as encodeElement but returning void; the int is the position of the enum
		/// constant within enumDescriptor, so the third constant arrives as 2.
		/// </summary>
		private static void n_EncodeEnum_Lkotlinx_serialization_descriptors_SerialDescriptor_I (IntPtr jnienv, IntPtr native__this, IntPtr native_enumDescriptor, int index)
		{
			var __this = global::Java.Lang.Object.GetObject<AbstractEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var enumDescriptor = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (native_enumDescriptor, JniHandleOwnership.DoNotTransfer)!;
			__this.EncodeEnum (enumDescriptor, index);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='AbstractEncoder']/method[@name='encodeEnum' and count(parameter)=2 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor'] and parameter[2][@type='int']]"
		[Register ("encodeEnum", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)V", "GetEncodeEnum_Lkotlinx_serialization_descriptors_SerialDescriptor_IHandler")]
		public virtual unsafe void EncodeEnum (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? enumDescriptor, int index)
		{
			// enumDescriptor gets the same null-to-zero-handle mapping as the other descriptor
			// parameters.
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((enumDescriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) enumDescriptor).Handle);
				__args [1] = new JniArgumentValue (index);
				// Virtual void call with "(L...;I)V"; the index is sent as a plain jint.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("encodeEnum.(Lkotlinx/serialization/descriptors/SerialDescriptor;I)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (enumDescriptor);
			}
		}

		/// <summary>
		/// Callback delegate cache for encodeFloat.
		/// </summary>
		static Delegate cb_encodeFloat_F;
#pragma warning disable 0169
		static Delegate GetEncodeFloat_FHandler ()
		{
			if (cb_encodeFloat_F == null)
				cb_encodeFloat_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_EncodeFloat_F);
			return cb_encodeFloat_F;
		}

		/// <summary>
		/// 32-bit float on both sides; the value is not widened to double on the way.
		/// </summary>
		private static void n_EncodeFloat_F (IntPtr jnienv, IntPtr native__this, float value)
		{
			var __this = global::Java.Lang.Object.GetObject<AbstractEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.EncodeFloat (value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='AbstractEncoder']/method[@name='encodeFloat' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("encodeFloat", "(F)V", "GetEncodeFloat_FHandler")]
		public virtual unsafe void EncodeFloat (float value)
		{
			// F is the JNI code for float.
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("encodeFloat.(F)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='AbstractEncoder']/method[@name='encodeFloatElement' and count(parameter)=3 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor'] and parameter[2][@type='int'] and parameter[3][@type='float']]"
		[Register ("encodeFloatElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;IF)V", "")]
		public unsafe void EncodeFloatElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor, int index, float value)
		{
			// Element form of EncodeFloat, called non-virtually.
			try {
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				__args [1] = new JniArgumentValue (index);
				__args [2] = new JniArgumentValue (value);
				// Slot order is descriptor, index, float, as "IF" in the signature demands.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("encodeFloatElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;IF)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (descriptor);
			}
		}

		/// <summary>
		/// Callback delegate cache for encodeInline, which returns an encoder.
		/// </summary>
		static Delegate cb_encodeInline_Lkotlinx_serialization_descriptors_SerialDescriptor_;
#pragma warning disable 0169
		static Delegate GetEncodeInline_Lkotlinx_serialization_descriptors_SerialDescriptor_Handler ()
		{
			if (cb_encodeInline_Lkotlinx_serialization_descriptors_SerialDescriptor_ == null)
				cb_encodeInline_Lkotlinx_serialization_descriptors_SerialDescriptor_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_EncodeInline_Lkotlinx_serialization_descriptors_SerialDescriptor_);
			return cb_encodeInline_Lkotlinx_serialization_descriptors_SerialDescriptor_;
		}

		/// <summary>
		/// The managed override's IEncoder result is converted to a new local reference for Java,
		/// the same way BeginStructure handles its result.
		/// </summary>
		private static IntPtr n_EncodeInline_Lkotlinx_serialization_descriptors_SerialDescriptor_ (IntPtr jnienv, IntPtr native__this, IntPtr native_inlineDescriptor)
		{
			var __this = global::Java.Lang.Object.GetObject<AbstractEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var inlineDescriptor = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (native_inlineDescriptor, JniHandleOwnership.DoNotTransfer)!;
			global::Kotlinx.Serialization.Encoding.IEncoder __ret = __this.EncodeInline (inlineDescriptor);
			// A managed encoder from the override is passed back by its Java reference, so Java
			// code ends up calling through that encoder's own bridge.
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='AbstractEncoder']/method[@name='encodeInline' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor']]"
		[Register ("encodeInline", "(Lkotlinx/serialization/descriptors/SerialDescriptor;)Lkotlinx/serialization/encoding/Encoder;", "GetEncodeInline_Lkotlinx_serialization_descriptors_SerialDescriptor_Handler")]
		public virtual unsafe global::Kotlinx.Serialization.Encoding.IEncoder EncodeInline (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? inlineDescriptor)
		{
			// inlineDescriptor is borrowed like any other descriptor and kept alive in finally.
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((inlineDescriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) inlineDescriptor).Handle);
				// The result type is Encoder and not CompositeEncoder: the caller writes a single
				// value through it, not a run of indexed elements.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("encodeInline.(Lkotlinx/serialization/descriptors/SerialDescriptor;)Lkotlinx/serialization/encoding/Encoder;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Encoding.IEncoder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				global::System.GC.KeepAlive (inlineDescriptor);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='AbstractEncoder']/method[@name='encodeInlineElement' and count(parameter)=2 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor'] and parameter[2][@type='int']]"
		[Register ("encodeInlineElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)Lkotlinx/serialization/encoding/Encoder;", "")]
		public unsafe global::Kotlinx.Serialization.Encoding.IEncoder EncodeInlineElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor, int index)
		{
			// Element form of EncodeInline: not virtual, and it yields an encoder for the element
			// at index.
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				__args [1] = new JniArgumentValue (index);
				// InvokeNonvirtualObjectMethod runs AbstractEncoder's Java body and hands back a
				// local reference, which GetObject takes over through TransferLocalRef.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("encodeInlineElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;I)Lkotlinx/serialization/encoding/Encoder;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Encoding.IEncoder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				global::System.GC.KeepAlive (descriptor);
			}
		}

		/// <summary>
		/// Callback delegate cache for encodeInt.
		/// </summary>
		static Delegate cb_encodeInt_I;
#pragma warning disable 0169
		static Delegate GetEncodeInt_IHandler ()
		{
			if (cb_encodeInt_I == null)
				cb_encodeInt_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_EncodeInt_I);
			return cb_encodeInt_I;
		}

		/// <summary>
		/// 32-bit signed int on both sides, so the full range -2147483648..2147483647 crosses
		/// unchanged.
		/// </summary>
		private static void n_EncodeInt_I (IntPtr jnienv, IntPtr native__this, int value)
		{
			var __this = global::Java.Lang.Object.GetObject<AbstractEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.EncodeInt (value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='AbstractEncoder']/method[@name='encodeInt' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("encodeInt", "(I)V", "GetEncodeInt_IHandler")]
		public virtual unsafe void EncodeInt (int value)
		{
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("encodeInt.(I)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='AbstractEncoder']/method[@name='encodeIntElement' and count(parameter)=3 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("encodeIntElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;II)V", "")]
		public unsafe void EncodeIntElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor, int index, int value)
		{
			// Element form of EncodeInt. Both the index and the value are ints, which is why the
			// signature reads "II".
			try {
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				__args [1] = new JniArgumentValue (index);
				__args [2] = new JniArgumentValue (value);
				// Non-virtual call, so managed subclasses cannot change what this does.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("encodeIntElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;II)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (descriptor);
			}
		}

		/// <summary>
		/// Callback delegate cache for encodeLong.
		/// </summary>
		static Delegate cb_encodeLong_J;
#pragma warning disable 0169
		static Delegate GetEncodeLong_JHandler ()
		{
			if (cb_encodeLong_J == null)
				cb_encodeLong_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_V) n_EncodeLong_J);
			return cb_encodeLong_J;
		}

		/// <summary>
		/// Java long and .NET long are both 64-bit signed, so no narrowing takes place.
		/// </summary>
		private static void n_EncodeLong_J (IntPtr jnienv, IntPtr native__this, long value)
		{
			var __this = global::Java.Lang.Object.GetObject<AbstractEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.EncodeLong (value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='AbstractEncoder']/method[@name='encodeLong' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("encodeLong", "(J)V", "GetEncodeLong_JHandler")]
		public virtual unsafe void EncodeLong (long value)
		{
			// J is the JNI code for long.
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("encodeLong.(J)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='AbstractEncoder']/method[@name='encodeLongElement' and count(parameter)=3 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor'] and parameter[2][@type='int'] and parameter[3][@type='long']]"
		[Register ("encodeLongElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;IJ)V", "")]
		public unsafe void EncodeLongElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor, int index, long value)
		{
			// Element form of EncodeLong, called non-virtually.
			try {
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				__args [1] = new JniArgumentValue (index);
				__args [2] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("encodeLongElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;IJ)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (descriptor);
			}
		}

		/// <summary>
		/// Callback delegate cache for encodeNotNullMark, a call with no arguments.
		/// </summary>
		static Delegate cb_encodeNotNullMark;
#pragma warning disable 0169
		/// <summary>
		/// _JniMarshal_PP_V: only the env and this pointers, no arguments and a void result.
		/// </summary>
		static Delegate GetEncodeNotNullMarkHandler ()
		{
			if (cb_encodeNotNullMark == null)
				cb_encodeNotNullMark = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_EncodeNotNullMark);
			return cb_encodeNotNullMark;
		}

		/// <summary>
		/// Only native__this has to be resolved, because the Java method takes no parameters.
		/// </summary>
		private static void n_EncodeNotNullMark (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<AbstractEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.EncodeNotNullMark ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='AbstractEncoder']/method[@name='encodeNotNullMark' and count(parameter)=0]"
		[Register ("encodeNotNullMark", "()V", "GetEncodeNotNullMarkHandler")]
		public virtual unsafe void EncodeNotNullMark ()
		{
			try {
				// Passing null instead of an argument array is valid here because "()V" declares
				// no parameters.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("encodeNotNullMark.()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Callback delegate cache for encodeNull.
		/// </summary>
		static Delegate cb_encodeNull;
#pragma warning disable 0169
		static Delegate GetEncodeNullHandler ()
		{
			if (cb_encodeNull == null)
				cb_encodeNull = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_EncodeNull);
			return cb_encodeNull;
		}

		/// <summary>
		/// Same shape as the not-null mark callback: resolve the instance, then make the virtual
		/// managed call.
		/// </summary>
		private static void n_EncodeNull (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<AbstractEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.EncodeNull ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='AbstractEncoder']/method[@name='encodeNull' and count(parameter)=0]"
		[Register ("encodeNull", "()V", "GetEncodeNullHandler")]
		public virtual unsafe void EncodeNull ()
		{
			try {
				// No arguments, so none are packed and nothing has to be kept alive.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("encodeNull.()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Callback delegate cache for encodeNullableSerializableElement.
		/// </summary>
		static Delegate cb_encodeNullableSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_;
#pragma warning disable 0169
		/// <summary>
		/// _JniMarshal_PPLILL_V: an object, an int and two more objects, returning void, in the
		/// order of the Java parameters.
		/// </summary>
		static Delegate GetEncodeNullableSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_Handler ()
		{
			if (cb_encodeNullableSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ == null)
				cb_encodeNullableSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLILL_V) n_EncodeNullableSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_);
			return cb_encodeNullableSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_;
		}

		/// <summary>
		/// Four values arrive: the descriptor and index of the element, the serializer strategy and
		/// the value. The value is typed as Java.Lang.Object because the Java method's type
		/// parameter T is erased to java.lang.Object in the JNI signature.
		/// </summary>
		private static void n_EncodeNullableSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_descriptor, int index, IntPtr native_serializer, IntPtr native_value)
		{
			var __this = global::Java.Lang.Object.GetObject<AbstractEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var descriptor = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (native_descriptor, JniHandleOwnership.DoNotTransfer)!;
			var serializer = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.ISerializationStrategy> (native_serializer, JniHandleOwnership.DoNotTransfer)!;
			// The value handle is borrowed like the others, and the resulting wrapper is passed to
			// the managed override as it comes.
			var value = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_value, JniHandleOwnership.DoNotTransfer)!;
			__this.EncodeNullableSerializableElement (descriptor, index, serializer, value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='AbstractEncoder']/method[@name='encodeNullableSerializableElement' and count(parameter)=4 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor'] and parameter[2][@type='int'] and parameter[3][@type='kotlinx.serialization.SerializationStrategy'] and parameter[4][@type='java.lang.Object']]"
		[Register ("encodeNullableSerializableElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;ILkotlinx/serialization/SerializationStrategy;Ljava/lang/Object;)V", "GetEncodeNullableSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_Handler")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public virtual unsafe void EncodeNullableSerializableElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor, int index, global::Kotlinx.Serialization.ISerializationStrategy? serializer, global::Java.Lang.Object? value)
		{
			// Unlike descriptor and serializer, whose existing handles are borrowed, value gets a
			// local reference of its own here, which this method owns and releases in finally.
			var native_value = JNIEnv.ToLocalJniHandle (value);
			try {
				var __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				__args [1] = new JniArgumentValue (index);
				__args [2] = new JniArgumentValue ((serializer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) serializer).Handle);
				// Slot 3 carries the reference made above and not value.Handle, so its lifetime is
				// governed by the DeleteLocalRef below.
				__args [3] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("encodeNullableSerializableElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;ILkotlinx/serialization/SerializationStrategy;Ljava/lang/Object;)V", this, __args);
			} finally {
				// The local reference is released even when the Java call throws. JNI allows only
				// a limited number of live local references per native frame, so repeated encodes
				// without this release could exhaust them.
				JNIEnv.DeleteLocalRef (native_value);
				// The three wrappers are kept reachable until after the call and the reference
				// release, since only their handles went into __args.
				global::System.GC.KeepAlive (descriptor);
				global::System.GC.KeepAlive (serializer);
				global::System.GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Callback delegate cache for encodeNullableSerializableValue.
		/// </summary>
		static Delegate cb_encodeNullableSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetEncodeNullableSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_Handler ()
		{
			if (cb_encodeNullableSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ == null)
				cb_encodeNullableSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_EncodeNullableSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_);
			return cb_encodeNullableSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_;
		}

		/// <summary>
		/// Two borrowed handles, the serializer and the value; no descriptor or index, because this
		/// encodes a standalone value and not an element.
		/// </summary>
		private static void n_EncodeNullableSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_serializer, IntPtr native_value)
		{
			var __this = global::Java.Lang.Object.GetObject<AbstractEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var serializer = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.ISerializationStrategy> (native_serializer, JniHandleOwnership.DoNotTransfer)!;
			var value = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_value, JniHandleOwnership.DoNotTransfer)!;
			__this.EncodeNullableSerializableValue (serializer, value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='AbstractEncoder']/method[@name='encodeNullableSerializableValue' and count(parameter)=2 and parameter[1][@type='kotlinx.serialization.SerializationStrategy'] and parameter[2][@type='java.lang.Object']]"
		[Register ("encodeNullableSerializableValue", "(Lkotlinx/serialization/SerializationStrategy;Ljava/lang/Object;)V", "GetEncodeNullableSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_Handler")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public virtual unsafe void EncodeNullableSerializableValue (global::Kotlinx.Serialization.ISerializationStrategy? serializer, global::Java.Lang.Object? value)
		{
			// As in the element variant, value gets a local reference owned here and released in
			// finally.
			var native_value = JNIEnv.ToLocalJniHandle (value);
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((serializer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) serializer).Handle);
				__args [1] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("encodeNullableSerializableValue.(Lkotlinx/serialization/SerializationStrategy;Ljava/lang/Object;)V", this, __args);
			} finally {
				// Release of the value's local reference, paired with the ToLocalJniHandle call
				// above.
				JNIEnv.DeleteLocalRef (native_value);
				global::System.GC.KeepAlive (serializer);
				global::System.GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Callback delegate cache for encodeSerializableElement.
		/// </summary>
		static Delegate cb_encodeSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetEncodeSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_Handler ()
		{
			if (cb_encodeSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ == null)
				cb_encodeSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLILL_V) n_EncodeSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_);
			return cb_encodeSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_;
		}

		/// <summary>
		/// Same layout as the nullable element callback: descriptor, index, serializer, value.
		/// </summary>
		private static void n_EncodeSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_descriptor, int index, IntPtr native_serializer, IntPtr native_value)
		{
			var __this = global::Java.Lang.Object.GetObject<AbstractEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var descriptor = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (native_descriptor, JniHandleOwnership.DoNotTransfer)!;
			var serializer = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.ISerializationStrategy> (native_serializer, JniHandleOwnership.DoNotTransfer)!;
			var value = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_value, JniHandleOwnership.DoNotTransfer)!;
			__this.EncodeSerializableElement (descriptor, index, serializer, value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='AbstractEncoder']/method[@name='encodeSerializableElement' and count(parameter)=4 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor'] and parameter[2][@type='int'] and parameter[3][@type='kotlinx.serialization.SerializationStrategy'] and parameter[4][@type='java.lang.Object']]"
		[Register ("encodeSerializableElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;ILkotlinx/serialization/SerializationStrategy;Ljava/lang/Object;)V", "GetEncodeSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_Handler")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public virtual unsafe void EncodeSerializableElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor, int index, global::Kotlinx.Serialization.ISerializationStrategy? serializer, global::Java.Lang.Object? value)
		{
			// A local reference for value is created before the try, so the finally only ever
			// deletes a reference that exists.
			var native_value = JNIEnv.ToLocalJniHandle (value);
			try {
				var __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				__args [1] = new JniArgumentValue (index);
				__args [2] = new JniArgumentValue ((serializer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) serializer).Handle);
				__args [3] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("encodeSerializableElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;ILkotlinx/serialization/SerializationStrategy;Ljava/lang/Object;)V", this, __args);
			} finally {
				// Released whether or not the Java call succeeds.
				JNIEnv.DeleteLocalRef (native_value);
				global::System.GC.KeepAlive (descriptor);
				global::System.GC.KeepAlive (serializer);
				global::System.GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Callback delegate cache for encodeSerializableValue.
		/// </summary>
		static Delegate cb_encodeSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetEncodeSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_Handler ()
		{
			if (cb_encodeSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ == null)
				cb_encodeSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_EncodeSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_);
			return cb_encodeSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_;
		}

		/// <summary>
		/// Resolves the serializer and the value and passes both on; the value keeps the erased
		/// Java.Lang.Object type.
		/// </summary>
		private static void n_EncodeSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_serializer, IntPtr native_value)
		{
			var __this = global::Java.Lang.Object.GetObject<AbstractEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var serializer = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.ISerializationStrategy> (native_serializer, JniHandleOwnership.DoNotTransfer)!;
			var value = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_value, JniHandleOwnership.DoNotTransfer)!;
			__this.EncodeSerializableValue (serializer, value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='AbstractEncoder']/method[@name='encodeSerializableValue' and count(parameter)=2 and parameter[1][@type='kotlinx.serialization.SerializationStrategy'] and parameter[2][@type='java.lang.Object']]"
		[Register ("encodeSerializableValue", "(Lkotlinx/serialization/SerializationStrategy;Ljava/lang/Object;)V", "GetEncodeSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_Handler")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public virtual unsafe void EncodeSerializableValue (global::Kotlinx.Serialization.ISerializationStrategy? serializer, global::Java.Lang.Object? value)
		{
			// Same reference handling as EncodeNullableSerializableValue: the value gets its own
			// local reference, released after the call.
			var native_value = JNIEnv.ToLocalJniHandle (value);
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((serializer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) serializer).Handle);
				__args [1] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("encodeSerializableValue.(Lkotlinx/serialization/SerializationStrategy;Ljava/lang/Object;)V", this, __args);
			} finally {
				// Deleting the reference does not affect the value wrapper, which stays usable by
				// the caller.
				JNIEnv.DeleteLocalRef (native_value);
				global::System.GC.KeepAlive (serializer);
				global::System.GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Callback delegate cache for encodeShort.
		/// </summary>
		static Delegate cb_encodeShort_S;
#pragma warning disable 0169
		static Delegate GetEncodeShort_SHandler ()
		{
			if (cb_encodeShort_S == null)
				cb_encodeShort_S = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPS_V) n_EncodeShort_S);
			return cb_encodeShort_S;
		}

		/// <summary>
		/// 16-bit signed on both sides, range -32768..32767; a ushort of 40000 would have to be
		/// cast first and would arrive as -25536.
		/// </summary>
		private static void n_EncodeShort_S (IntPtr jnienv, IntPtr native__this, short value)
		{
			var __this = global::Java.Lang.Object.GetObject<AbstractEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.EncodeShort (value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='AbstractEncoder']/method[@name='encodeShort' and count(parameter)=1 and parameter[1][@type='short']]"
		[Register ("encodeShort", "(S)V", "GetEncodeShort_SHandler")]
		public virtual unsafe void EncodeShort (short value)
		{
			// S is the JNI code for short.
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("encodeShort.(S)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='AbstractEncoder']/method[@name='encodeShortElement' and count(parameter)=3 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor'] and parameter[2][@type='int'] and parameter[3][@type='short']]"
		[Register ("encodeShortElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;IS)V", "")]
		public unsafe void EncodeShortElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor, int index, short value)
		{
			// Element form of EncodeShort, called non-virtually.
			try {
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				__args [1] = new JniArgumentValue (index);
				__args [2] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("encodeShortElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;IS)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (descriptor);
			}
		}

		/// <summary>
		/// Callback delegate cache for encodeString.
		/// </summary>
		static Delegate cb_encodeString_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetEncodeString_Ljava_lang_String_Handler ()
		{
			if (cb_encodeString_Ljava_lang_String_ == null)
				cb_encodeString_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_EncodeString_Ljava_lang_String_);
			return cb_encodeString_Ljava_lang_String_;
		}

		/// <summary>
		/// Strings cross as java.lang.String references and not as wrappers, so they are converted
		/// to .NET strings instead of being resolved with GetObject.
		/// </summary>
		private static void n_EncodeString_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_value)
		{
			var __this = global::Java.Lang.Object.GetObject<AbstractEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// GetString copies the Java characters into a new .NET string, and DoNotTransfer
			// leaves the borrowed reference for Java to free. A null Java string gives null, which
			// value! passes on despite the non-nullable parameter.
			string? value = JNIEnv.GetString (native_value, JniHandleOwnership.DoNotTransfer);
			__this.EncodeString (value!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='AbstractEncoder']/method[@name='encodeString' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("encodeString", "(Ljava/lang/String;)V", "GetEncodeString_Ljava_lang_String_Handler")]
		public virtual unsafe void EncodeString (string value)
		{
			// NewString copies the .NET string into a new Java string and returns a local
			// reference owned by this method.
			var native_value = JNIEnv.NewString (value);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("encodeString.(Ljava/lang/String;)V", this, __args);
			} finally {
				// Releases the temporary Java string; the .NET string is unaffected.
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='AbstractEncoder']/method[@name='encodeStringElement' and count(parameter)=3 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor'] and parameter[2][@type='int'] and parameter[3][@type='java.lang.String']]"
		[Register ("encodeStringElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;ILjava/lang/String;)V", "")]
		public unsafe void EncodeStringElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor, int index, string value)
		{
			// Element form of EncodeString: the text is copied into a new Java string, then passed
			// with the descriptor and index to the non-virtual Java body.
			var native_value = JNIEnv.NewString (value);
			try {
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				__args [1] = new JniArgumentValue (index);
				__args [2] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("encodeStringElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;ILjava/lang/String;)V", this, __args);
			} finally {
				// The Java string reference is released first, then the descriptor wrapper is kept
				// alive past the call.
				JNIEnv.DeleteLocalRef (native_value);
				global::System.GC.KeepAlive (descriptor);
			}
		}

		/// <summary>
		/// Callback delegate cache for encodeValue.
		/// </summary>
		static Delegate cb_encodeValue_Ljava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetEncodeValue_Ljava_lang_Object_Handler ()
		{
			if (cb_encodeValue_Ljava_lang_Object_ == null)
				cb_encodeValue_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_EncodeValue_Ljava_lang_Object_);
			return cb_encodeValue_Ljava_lang_Object_;
		}

		/// <summary>
		/// Resolves the instance and the value wrapper from borrowed handles.
		/// </summary>
		private static void n_EncodeValue_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_value)
		{
			var __this = global::Java.Lang.Object.GetObject<AbstractEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Here the ! is applied only at the call, so a null Java value still reaches
			// EncodeValue as null.
			var value = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_value, JniHandleOwnership.DoNotTransfer);
			__this.EncodeValue (value!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='AbstractEncoder']/method[@name='encodeValue' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[Register ("encodeValue", "(Ljava/lang/Object;)V", "GetEncodeValue_Ljava_lang_Object_Handler")]
		public virtual unsafe void EncodeValue (global::Java.Lang.Object value)
		{
			// value is declared non-nullable, yet the null check below still maps null to a zero
			// handle, as for the other reference parameters.
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("encodeValue.(Ljava/lang/Object;)V", this, __args);
			} finally {
				// Keeps the value wrapper alive until the Java call returns, since only its handle
				// was passed.
				global::System.GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Callback delegate cache for endStructure.
		/// </summary>
		static Delegate cb_endStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_;
#pragma warning disable 0169
		static Delegate GetEndStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_Handler ()
		{
			if (cb_endStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_ == null)
				cb_endStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_EndStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_);
			return cb_endStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_;
		}

		/// <summary>
		/// Resolves the instance and the descriptor, then calls the managed override; no result
		/// goes back to Java.
		/// </summary>
		private static void n_EndStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_ (IntPtr jnienv, IntPtr native__this, IntPtr native_descriptor)
		{
			var __this = global::Java.Lang.Object.GetObject<AbstractEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var descriptor = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (native_descriptor, JniHandleOwnership.DoNotTransfer)!;
			__this.EndStructure (descriptor);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='AbstractEncoder']/method[@name='endStructure' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor']]"
		[Register ("endStructure", "(Lkotlinx/serialization/descriptors/SerialDescriptor;)V", "GetEndStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_Handler")]
		public virtual unsafe void EndStructure (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor)
		{
			// In kotlinx.serialization this closes a structure opened by beginStructure, and it
			// receives that same descriptor.
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				// Virtual void call with a single object argument.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("endStructure.(Lkotlinx/serialization/descriptors/SerialDescriptor;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (descriptor);
			}
		}

		/// <summary>
		/// Callback delegate cache for shouldEncodeElementDefault.
		/// </summary>
		static Delegate cb_shouldEncodeElementDefault_Lkotlinx_serialization_descriptors_SerialDescriptor_I;
#pragma warning disable 0169
		static Delegate GetShouldEncodeElementDefault_Lkotlinx_serialization_descriptors_SerialDescriptor_IHandler ()
		{
			if (cb_shouldEncodeElementDefault_Lkotlinx_serialization_descriptors_SerialDescriptor_I == null)
				cb_shouldEncodeElementDefault_Lkotlinx_serialization_descriptors_SerialDescriptor_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_Z) n_ShouldEncodeElementDefault_Lkotlinx_serialization_descriptors_SerialDescriptor_I);
			return cb_shouldEncodeElementDefault_Lkotlinx_serialization_descriptors_SerialDescriptor_I;
		}

		/// <summary>
		/// The override's bool is returned to Java directly as the jboolean result.
		/// </summary>
		private static bool n_ShouldEncodeElementDefault_Lkotlinx_serialization_descriptors_SerialDescriptor_I (IntPtr jnienv, IntPtr native__this, IntPtr native_descriptor, int index)
		{
			var __this = global::Java.Lang.Object.GetObject<AbstractEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var descriptor = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (native_descriptor, JniHandleOwnership.DoNotTransfer)!;
			bool __ret = __this.ShouldEncodeElementDefault (descriptor, index);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='AbstractEncoder']/method[@name='shouldEncodeElementDefault' and count(parameter)=2 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor'] and parameter[2][@type='int']]"
		[Register ("shouldEncodeElementDefault", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)Z", "GetShouldEncodeElementDefault_Lkotlinx_serialization_descriptors_SerialDescriptor_IHandler")]
		public virtual unsafe bool ShouldEncodeElementDefault (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor, int index)
		{
			// In kotlinx.serialization the descriptor and index name an element whose value equals
			// its default, and the result says whether it is written anyway.
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				__args [1] = new JniArgumentValue (index);
				 // The Java boolean comes back already converted to bool; only the descriptor has
				 // to be kept alive afterwards.
				 var __rm_Boolean = _members.InstanceMethods.InvokeVirtualBooleanMethod ("shouldEncodeElementDefault.(Lkotlinx/serialization/descriptors/SerialDescriptor;I)Z", this, __args);
				return __rm_Boolean;
			} finally {
				global::System.GC.KeepAlive (descriptor);
			}
		}

	}
}
