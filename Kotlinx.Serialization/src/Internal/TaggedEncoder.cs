/*
 * Exposes the Java class kotlinx/serialization/internal/TaggedEncoder to managed code as an
 * abstract peer type. Calls made from C# are packed into JNI argument arrays and forwarded to the
 * Java method named by each "name.signature" string. Calls Java makes on overridable members come
 * back through static n_ callbacks into the managed virtual members. The static _members table,
 * built from the Java class name, supplies method lookups and the class handle for these calls.
 * Object arguments travel either as the wrapper's own handle, kept reachable with GC.KeepAlive
 * until the call returns, or as a fresh local reference deleted in a finally block.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Internal {
	/// <summary>
	/// <para>A basic implementation of <c>CompositeEncoder</c> that adds an additional <c>Tag</c> label to each encoded value, allowing them to be identified later. </para>
	/// </summary>
	/// <java-name>
	/// kotlinx/serialization/internal/TaggedEncoder
	/// </java-name>
	[global::Android.Runtime.Register ("kotlinx/serialization/internal/TaggedEncoder", DoNotGenerateAcw=true)]
	[global::Java.Interop.JavaTypeParameters (new string [] {"Tag"})]
	public abstract class TaggedEncoder : global::Java.Lang.Object, global::Kotlinx.Serialization.Encoding.ICompositeEncoder, global::Kotlinx.Serialization.Encoding.IEncoder {
		// Delegate caches for the Java-to-managed callbacks, one per overridable member. Each
		// starts null and is filled the first time the matching Get…Handler method runs. The
		// static field also keeps the delegate reachable, so the garbage collector cannot reclaim
		// it while the Java runtime holds a native pointer to it.
		static Delegate? cb_getSerializersModule;
		static Delegate? cb_beginCollection_Lkotlinx_serialization_descriptors_SerialDescriptor_I;
		static Delegate? cb_beginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_;
		static Delegate? cb_encodeNull;
		static Delegate? cb_encodeNullableSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_;
		static Delegate? cb_encodeNullableSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_;
		static Delegate? cb_encodeSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_;
		static Delegate? cb_encodeSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_;
		static Delegate? cb_encodeTaggedBoolean_Ljava_lang_Object_Z;
		static Delegate? cb_encodeTaggedByte_Ljava_lang_Object_B;
		static Delegate? cb_encodeTaggedChar_Ljava_lang_Object_C;
		static Delegate? cb_encodeTaggedDouble_Ljava_lang_Object_D;
		static Delegate? cb_encodeTaggedEnum_Ljava_lang_Object_Lkotlinx_serialization_descriptors_SerialDescriptor_I;
		static Delegate? cb_encodeTaggedFloat_Ljava_lang_Object_F;
		static Delegate? cb_encodeTaggedInline_Ljava_lang_Object_Lkotlinx_serialization_descriptors_SerialDescriptor_;
		static Delegate? cb_encodeTaggedInt_Ljava_lang_Object_I;
		static Delegate? cb_encodeTaggedLong_Ljava_lang_Object_J;
		static Delegate? cb_encodeTaggedNull_Ljava_lang_Object_;
		static Delegate? cb_encodeTaggedShort_Ljava_lang_Object_S;
		static Delegate? cb_encodeTaggedString_Ljava_lang_Object_Ljava_lang_String_;
		static Delegate? cb_encodeTaggedValue_Ljava_lang_Object_Ljava_lang_Object_;
		static Delegate? cb_endEncode_Lkotlinx_serialization_descriptors_SerialDescriptor_;
		static Delegate? cb_getTag_Lkotlinx_serialization_descriptors_SerialDescriptor_I;
		static Delegate? cb_shouldEncodeElementDefault_Lkotlinx_serialization_descriptors_SerialDescriptor_I;
		// Has no managed body: a concrete subclass must supply the tag for element index of p0.
		// Java reaches the override through GetGetTag_…Handler and n_GetTag_…, which wrap the
		// returned object in a local reference for the Java caller.
		[global::Android.Runtime.Register ("getTag", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)Ljava/lang/Object;", "GetGetTag_Lkotlinx_serialization_descriptors_SerialDescriptor_IHandler")]
		protected abstract global::Java.Lang.Object? GetTag (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? p0, int index);
		// JNI handle of the Java class object, taken from _members. It hides the base class_ref so
		// code in this type resolves members against TaggedEncoder rather than java.lang.Object.
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		// Hands the base Java.Lang.Object the member table for this class, so lookups done by the
		// base type use the TaggedEncoder JNI class. Both attributes hide it from debugger windows
		// and code completion.
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		// Reports the TaggedEncoder JNI class handle in place of the base type's. It reads the
		// same _members entry as class_ref, so the two values cannot disagree.
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		// Managed counterpart of ThresholdClass, the type _members was built for. Keeping both
		// from one table holds the JNI class and the managed type in step.
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Wraps a Java object that already exists instead of creating one. transfer tells the base
		// class whether to take over javaReference or leave its lifetime to the caller.
		protected TaggedEncoder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Creates a new Java object through the no-argument "()V" constructor and ties it to this
		// managed instance. The class is abstract, so GetType() here is always a subclass type.
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe TaggedEncoder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle at this point means a Java peer is already attached, as when the
			// runtime builds this object around an existing Java instance. Creating a second peer
			// would leave two Java objects for one managed object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Allocates the Java object for the runtime type passed in, not for TaggedEncoder
				// itself, so a subclass's Java-side counterpart is the one created.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// Stores the reference before the Java constructor runs. TransferLocalRef lets the
				// base class take over the local reference, so nothing is left for this method to
				// release.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor only after SetHandle. Any call into the n_ callbacks
				// made during construction can then resolve native__this back to this very
				// instance.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Reads the Java getCurrentTag result and wraps it as a Java.Lang.Object, or null if Java
		// returned no object. There is no setter and no handler, so managed code cannot change how
		// it is computed.
		protected unsafe global::Java.Lang.Object? CurrentTag {
			[global::Android.Runtime.Register ("getCurrentTag", "()Ljava/lang/Object;", "")]
			get {
				const string __id = "getCurrentTag.()Ljava/lang/Object;";
				try {
					// A nonvirtual call runs the TaggedEncoder implementation of getCurrentTag
					// even when the Java object's class overrides it. The null argument pointer
					// reflects the empty "()" signature.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					// TransferLocalRef lets the wrapper consume the local reference returned by
					// the JNI call. Without it the reference would stay open until the native
					// frame unwinds.
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Same marshaling as CurrentTag but forwards to getCurrentTagOrNull. The managed side adds
		// no check of its own, so any difference between the two getters comes from the Java
		// methods.
		protected unsafe global::Java.Lang.Object? CurrentTagOrNull {
			[global::Android.Runtime.Register ("getCurrentTagOrNull", "()Ljava/lang/Object;", "")]
			get {
				const string __id = "getCurrentTagOrNull.()Ljava/lang/Object;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Called by the Android runtime when it registers natives for a managed subclass that
		// overrides SerializersModule. The name is the third argument of the Register attribute on
		// the getter.
		static Delegate GetGetSerializersModuleHandler ()
		{
			// The first call builds the delegate and later calls return the cached one.
			// JNINativeWrapper.CreateDelegate wraps n_GetSerializersModule with the exception
			// handling needed where managed code is entered from Java.
			if (cb_getSerializersModule == null)
				cb_getSerializersModule = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSerializersModule);
			return cb_getSerializersModule;
		}

		// Entry point when Java calls getSerializersModule on an object whose managed class
		// overrides the property. jnienv is the calling thread's JNI environment and native__this
		// is the Java receiver.
		static IntPtr n_GetSerializersModule (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer, because the receiver reference belongs to the JNI call frame and must
			// not be released by the wrapper lookup. The null-forgiving operator suppresses the
			// nullable warning on the result.
			TaggedEncoder __this = global::Java.Lang.Object.GetObject<TaggedEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns a new local reference to the module, which becomes the Java method's return
			// value. A null property value is passed on as IntPtr.Zero.
			return JNIEnv.ToLocalJniHandle (__this.SerializersModule);
		}

		// Virtual so a subclass can supply its own module. The base getter calls the Java
		// getSerializersModule through the virtual path and wraps whatever object comes back.
		public virtual unsafe global::Kotlinx.Serialization.Modules.SerializersModule? SerializersModule {
			[global::Android.Runtime.Register ("getSerializersModule", "()Lkotlinx/serialization/modules/SerializersModule;", "GetGetSerializersModuleHandler")]
			get {
				const string __id = "getSerializersModule.()Lkotlinx/serialization/modules/SerializersModule;";
				try {
					// InvokeVirtualObjectMethod lets the peer-member helper pick virtual or
					// nonvirtual dispatch. A managed override that calls base therefore reaches
					// the Java body instead of looping back into itself.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Modules.SerializersModule> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Registration hook for managed overrides of BeginCollection. The cast fixes the native
		// shape: env, receiver, descriptor reference and the int size, returning a reference.
		static Delegate GetBeginCollection_Lkotlinx_serialization_descriptors_SerialDescriptor_IHandler ()
		{
			if (cb_beginCollection_Lkotlinx_serialization_descriptors_SerialDescriptor_I == null)
				cb_beginCollection_Lkotlinx_serialization_descriptors_SerialDescriptor_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int, IntPtr>) n_BeginCollection_Lkotlinx_serialization_descriptors_SerialDescriptor_I);
			return cb_beginCollection_Lkotlinx_serialization_descriptors_SerialDescriptor_I;
		}

		// Java-to-managed bridge for beginCollection. Both object arguments are wrapped without
		// taking ownership, the managed override runs, and its encoder is returned as a new local
		// reference.
		static IntPtr n_BeginCollection_Lkotlinx_serialization_descriptors_SerialDescriptor_I (IntPtr jnienv, IntPtr native__this, IntPtr native_descriptor, int collectionSize)
		{
			TaggedEncoder __this = global::Java.Lang.Object.GetObject<TaggedEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The descriptor reference comes from Java. GetObject returns an existing managed
			// wrapper or creates one, and null stays null.
			global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (native_descriptor, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.BeginCollection (descriptor, collectionSize));
			return __ret;
		}

		// Forwards to Java beginCollection. The "(…;I)…" signature means one descriptor reference
		// followed by a Java int, which matches the two-slot argument array below.
		[global::Android.Runtime.Register ("beginCollection", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)Lkotlinx/serialization/encoding/CompositeEncoder;", "GetBeginCollection_Lkotlinx_serialization_descriptors_SerialDescriptor_IHandler")]
		public virtual unsafe global::Kotlinx.Serialization.Encoding.ICompositeEncoder? BeginCollection (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor, int collectionSize)
		{
			const string __id = "beginCollection.(Lkotlinx/serialization/descriptors/SerialDescriptor;I)Lkotlinx/serialization/encoding/CompositeEncoder;";
			try {
				// Argument slots live on the stack, so nothing has to be freed after the call. The
				// count must match the parameter list in __id.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null descriptor becomes IntPtr.Zero, which Java receives as null. Any non-null
				// value must derive from Java.Lang.Object, otherwise the cast throws
				// InvalidCastException before the call is made.
				__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				// The size goes through by value. For example, collectionSize 3 reaches Java as
				// the int 3 with no conversion, since C# int and Java int are both 32-bit.
				__args [1] = new JniArgumentValue (collectionSize);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned CompositeEncoder reference. If Java returns this same object,
				// GetObject can resolve it to an existing managed peer.
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Encoding.ICompositeEncoder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the descriptor wrapper reachable until the JNI call has returned.
				// Otherwise the GC could finalize it and release the handle stored in __args while
				// Java is still using it.
				GC.KeepAlive (descriptor);
			}
		}

		// Registration hook for managed overrides of BeginStructure, shaped as env, receiver and
		// descriptor in, one reference out.
		static Delegate GetBeginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_Handler ()
		{
			if (cb_beginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_ == null)
				cb_beginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_BeginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_);
			return cb_beginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_;
		}

		// Bridges Java beginStructure calls into the managed override and returns its result to
		// Java as a local reference.
		static IntPtr n_BeginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_ (IntPtr jnienv, IntPtr native__this, IntPtr native_descriptor)
		{
			TaggedEncoder __this = global::Java.Lang.Object.GetObject<TaggedEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (native_descriptor, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.BeginStructure (descriptor));
			return __ret;
		}

		// Forwards to Java beginStructure with a single descriptor argument. Overridable because
		// the Register attribute names a handler.
		[global::Android.Runtime.Register ("beginStructure", "(Lkotlinx/serialization/descriptors/SerialDescriptor;)Lkotlinx/serialization/encoding/CompositeEncoder;", "GetBeginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_Handler")]
		public virtual unsafe global::Kotlinx.Serialization.Encoding.ICompositeEncoder? BeginStructure (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor)
		{
			const string __id = "beginStructure.(Lkotlinx/serialization/descriptors/SerialDescriptor;)Lkotlinx/serialization/encoding/CompositeEncoder;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The returned object is wrapped as an ICompositeEncoder. The local reference from
				// the JNI call is consumed by the wrapper.
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Encoding.ICompositeEncoder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (descriptor);
			}
		}

		// Non-virtual and registered with an empty handler name, so a managed subclass cannot
		// replace it for Java callers. The Z in "(Z)V" is the JNI code for boolean.
		[global::Android.Runtime.Register ("encodeBoolean", "(Z)V", "")]
		public unsafe void EncodeBoolean (bool value)
		{
			const string __id = "encodeBoolean.(Z)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				// The nonvirtual call always runs the TaggedEncoder Java body of encodeBoolean,
				// whatever subclass the Java object belongs to.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Packs descriptor, index and value into three slots matching "(…;IZ)V". For example, (d,
		// 2, true) becomes [handle of d, 2, true] and goes to the Java encodeBooleanElement.
		[global::Android.Runtime.Register ("encodeBooleanElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;IZ)V", "")]
		public unsafe void EncodeBooleanElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor, int index, bool value)
		{
			const string __id = "encodeBooleanElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;IZ)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				__args [1] = new JniArgumentValue (index);
				__args [2] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (descriptor);
			}
		}

		// Takes sbyte because the Java byte behind the B code is signed. A value of -1 reaches
		// Java as -1, not as 255.
		[global::Android.Runtime.Register ("encodeByte", "(B)V", "")]
		public unsafe void EncodeByte (sbyte value)
		{
			const string __id = "encodeByte.(B)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Same three-slot layout as EncodeBooleanElement, with B as the final code in place of Z.
		[global::Android.Runtime.Register ("encodeByteElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;IB)V", "")]
		public unsafe void EncodeByteElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor, int index, sbyte value)
		{
			const string __id = "encodeByteElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;IB)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				__args [1] = new JniArgumentValue (index);
				__args [2] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (descriptor);
			}
		}

		// Java char and C# char are both 16-bit UTF-16 code units, so the value passes through
		// unchanged under the C signature code.
		[global::Android.Runtime.Register ("encodeChar", "(C)V", "")]
		public unsafe void EncodeChar (char value)
		{
			const string __id = "encodeChar.(C)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Descriptor, index and a UTF-16 code unit, matching "(…;IC)V". The descriptor is held by
		// GC.KeepAlive until the call ends.
		[global::Android.Runtime.Register ("encodeCharElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;IC)V", "")]
		public unsafe void EncodeCharElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor, int index, char value)
		{
			const string __id = "encodeCharElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;IC)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				__args [1] = new JniArgumentValue (index);
				__args [2] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (descriptor);
			}
		}

		// Forwards a 64-bit double under the D code. Values such as NaN or infinity are passed as
		// they are, with no managed check.
		[global::Android.Runtime.Register ("encodeDouble", "(D)V", "")]
		public unsafe void EncodeDouble (double value)
		{
			const string __id = "encodeDouble.(D)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Element form of the double encoder, laid out as descriptor, int index and the double.
		[global::Android.Runtime.Register ("encodeDoubleElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;ID)V", "")]
		public unsafe void EncodeDoubleElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor, int index, double value)
		{
			const string __id = "encodeDoubleElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;ID)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				__args [1] = new JniArgumentValue (index);
				__args [2] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (descriptor);
			}
		}

		// Sends the enum descriptor and an entry index to Java encodeEnum. The index is not
		// range-checked here, so any bounds check belongs to the Java side.
		[global::Android.Runtime.Register ("encodeEnum", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)V", "")]
		public unsafe void EncodeEnum (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? enumDescriptor, int index)
		{
			const string __id = "encodeEnum.(Lkotlinx/serialization/descriptors/SerialDescriptor;I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((enumDescriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) enumDescriptor).Handle);
				__args [1] = new JniArgumentValue (index);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (enumDescriptor);
			}
		}

		// A single 32-bit float argument under the F code.
		[global::Android.Runtime.Register ("encodeFloat", "(F)V", "")]
		public unsafe void EncodeFloat (float value)
		{
			const string __id = "encodeFloat.(F)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Element form of the float encoder, laid out as descriptor, int index and float.
		[global::Android.Runtime.Register ("encodeFloatElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;IF)V", "")]
		public unsafe void EncodeFloatElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor, int index, float value)
		{
			const string __id = "encodeFloatElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;IF)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				__args [1] = new JniArgumentValue (index);
				__args [2] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (descriptor);
			}
		}

		// Returns the Encoder that Java encodeInline produces for inlineDescriptor, wrapped as
		// IEncoder. A null Java result comes back as null.
		[global::Android.Runtime.Register ("encodeInline", "(Lkotlinx/serialization/descriptors/SerialDescriptor;)Lkotlinx/serialization/encoding/Encoder;", "")]
		public unsafe global::Kotlinx.Serialization.Encoding.IEncoder? EncodeInline (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? inlineDescriptor)
		{
			const string __id = "encodeInline.(Lkotlinx/serialization/descriptors/SerialDescriptor;)Lkotlinx/serialization/encoding/Encoder;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((inlineDescriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) inlineDescriptor).Handle);
				// Nonvirtual object call, so the TaggedEncoder Java body of encodeInline runs. A
				// subclass changes the result through EncodeTaggedInline instead, which is
				// overridable.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Encoding.IEncoder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (inlineDescriptor);
			}
		}

		// Element form of EncodeInline, taking descriptor and index and returning the Java Encoder
		// as IEncoder.
		[global::Android.Runtime.Register ("encodeInlineElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)Lkotlinx/serialization/encoding/Encoder;", "")]
		public unsafe global::Kotlinx.Serialization.Encoding.IEncoder? EncodeInlineElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor, int index)
		{
			const string __id = "encodeInlineElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;I)Lkotlinx/serialization/encoding/Encoder;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				__args [1] = new JniArgumentValue (index);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Encoding.IEncoder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (descriptor);
			}
		}

		[global::Android.Runtime.Register ("encodeInt", "(I)V", "")]
		public unsafe void EncodeInt (int value)
		{
			const string __id = "encodeInt.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Element form with two int slots, matching the "II" in the signature. The first is the
		// index and the second is the value, so swapping them compiles but encodes a different
		// element.
		[global::Android.Runtime.Register ("encodeIntElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;II)V", "")]
		public unsafe void EncodeIntElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor, int index, int value)
		{
			const string __id = "encodeIntElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;II)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				__args [1] = new JniArgumentValue (index);
				__args [2] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (descriptor);
			}
		}

		// Java long is 64-bit and uses the J code, not L, which introduces object types.
		[global::Android.Runtime.Register ("encodeLong", "(J)V", "")]
		public unsafe void EncodeLong (long value)
		{
			const string __id = "encodeLong.(J)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Element form with an int index and a long value, matching the "IJ" in the signature.
		[global::Android.Runtime.Register ("encodeLongElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;IJ)V", "")]
		public unsafe void EncodeLongElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor, int index, long value)
		{
			const string __id = "encodeLongElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;IJ)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				__args [1] = new JniArgumentValue (index);
				__args [2] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (descriptor);
			}
		}

		// No arguments, so null is passed as the argument pointer. It forwards nonvirtually to
		// Java encodeNotNullMark.
		[global::Android.Runtime.Register ("encodeNotNullMark", "()V", "")]
		public unsafe void EncodeNotNullMark ()
		{
			const string __id = "encodeNotNullMark.()V";
			try {
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Registration hook for managed overrides of EncodeNull, using an Action because the Java
		// method returns void.
		static Delegate GetEncodeNullHandler ()
		{
			if (cb_encodeNull == null)
				cb_encodeNull = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_EncodeNull);
			return cb_encodeNull;
		}

		// Runs when Java calls encodeNull on an object whose managed class overrides it. Only the
		// receiver is resolved before the override is called.
		static void n_EncodeNull (IntPtr jnienv, IntPtr native__this)
		{
			TaggedEncoder __this = global::Java.Lang.Object.GetObject<TaggedEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.EncodeNull ();
		}

		// Virtual in both C# and Java, with a handler, so a subclass can redefine how null is
		// written. The base implementation calls the Java encodeNull.
		[global::Android.Runtime.Register ("encodeNull", "()V", "GetEncodeNullHandler")]
		public virtual unsafe void EncodeNull ()
		{
			const string __id = "encodeNull.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Registration hook for EncodeNullableSerializableElement. Four of the native parameters
		// are references and one is the int index.
		static Delegate GetEncodeNullableSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_Handler ()
		{
			if (cb_encodeNullableSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ == null)
				cb_encodeNullableSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, IntPtr, IntPtr>) n_EncodeNullableSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_);
			return cb_encodeNullableSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_;
		}

		// Wraps descriptor, serializer and value without taking ownership of the Java references,
		// then calls the managed override. A Java null value arrives as a null Java.Lang.Object.
		static void n_EncodeNullableSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_descriptor, int index, IntPtr native_serializer, IntPtr native_value)
		{
			TaggedEncoder __this = global::Java.Lang.Object.GetObject<TaggedEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (native_descriptor, JniHandleOwnership.DoNotTransfer);
			global::Kotlinx.Serialization.ISerializationStrategy? serializer = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.ISerializationStrategy> (native_serializer, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object? value = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_value, JniHandleOwnership.DoNotTransfer);
			__this.EncodeNullableSerializableElement (descriptor, index, serializer, value);
		}

		// The Java method is generic in T. The C# side passes value as a plain Java.Lang.Object,
		// so serializer and value must agree at run time, since no compile-time check links them.
		[global::Android.Runtime.Register ("encodeNullableSerializableElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;ILkotlinx/serialization/SerializationStrategy;Ljava/lang/Object;)V", "GetEncodeNullableSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_Handler")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public virtual unsafe void EncodeNullableSerializableElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor, int index, global::Kotlinx.Serialization.ISerializationStrategy? serializer, global::Java.Lang.Object? value)
		{
			const string __id = "encodeNullableSerializableElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;ILkotlinx/serialization/SerializationStrategy;Ljava/lang/Object;)V";
			// Unlike the descriptor, the value goes through a fresh local reference. It must be
			// deleted in the finally block, or local references would pile up on threads that
			// never return to Java.
			IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				__args [1] = new JniArgumentValue (index);
				__args [2] = new JniArgumentValue ((serializer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) serializer).Handle);
				// Fills the last of the four slots, so the order descriptor, index, serializer,
				// value matches the signature in __id.
				__args [3] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// The local reference is released even if the Java call throws. Because value is
				// still kept alive afterwards, its own handle stays valid throughout the call.
				JNIEnv.DeleteLocalRef (native_value);
				GC.KeepAlive (descriptor);
				GC.KeepAlive (serializer);
				GC.KeepAlive (value);
			}
		}

		// Registration hook for EncodeNullableSerializableValue, the form without a descriptor and
		// index.
		static Delegate GetEncodeNullableSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_Handler ()
		{
			if (cb_encodeNullableSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ == null)
				cb_encodeNullableSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_EncodeNullableSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_);
			return cb_encodeNullableSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_;
		}

		// Java-to-managed bridge taking only a serializer and a value, both wrapped without taking
		// ownership.
		static void n_EncodeNullableSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_serializer, IntPtr native_value)
		{
			TaggedEncoder __this = global::Java.Lang.Object.GetObject<TaggedEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Kotlinx.Serialization.ISerializationStrategy? serializer = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.ISerializationStrategy> (native_serializer, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object? value = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_value, JniHandleOwnership.DoNotTransfer);
			__this.EncodeNullableSerializableValue (serializer, value);
		}

		// Two-argument form of EncodeNullableSerializableElement, with the same local-reference
		// handling for value.
		[global::Android.Runtime.Register ("encodeNullableSerializableValue", "(Lkotlinx/serialization/SerializationStrategy;Ljava/lang/Object;)V", "GetEncodeNullableSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_Handler")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public virtual unsafe void EncodeNullableSerializableValue (global::Kotlinx.Serialization.ISerializationStrategy? serializer, global::Java.Lang.Object? value)
		{
			const string __id = "encodeNullableSerializableValue.(Lkotlinx/serialization/SerializationStrategy;Ljava/lang/Object;)V";
			// A new local reference for value, paired with the DeleteLocalRef in the finally
			// block.
			IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((serializer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) serializer).Handle);
				__args [1] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
				GC.KeepAlive (serializer);
				GC.KeepAlive (value);
			}
		}

		// Registration hook for EncodeSerializableElement, with the same native shape as the
		// nullable element form.
		static Delegate GetEncodeSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_Handler ()
		{
			if (cb_encodeSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ == null)
				cb_encodeSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, IntPtr, IntPtr>) n_EncodeSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_);
			return cb_encodeSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_;
		}

		// Resolves all three references without taking ownership, then calls the override with the
		// untouched index.
		static void n_EncodeSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_descriptor, int index, IntPtr native_serializer, IntPtr native_value)
		{
			TaggedEncoder __this = global::Java.Lang.Object.GetObject<TaggedEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (native_descriptor, JniHandleOwnership.DoNotTransfer);
			global::Kotlinx.Serialization.ISerializationStrategy? serializer = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.ISerializationStrategy> (native_serializer, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object? value = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_value, JniHandleOwnership.DoNotTransfer);
			__this.EncodeSerializableElement (descriptor, index, serializer, value);
		}

		// Same marshaling as EncodeNullableSerializableElement but forwards to
		// encodeSerializableElement. The managed code adds no null check, so value may still be
		// null here.
		[global::Android.Runtime.Register ("encodeSerializableElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;ILkotlinx/serialization/SerializationStrategy;Ljava/lang/Object;)V", "GetEncodeSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_Handler")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public virtual unsafe void EncodeSerializableElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor, int index, global::Kotlinx.Serialization.ISerializationStrategy? serializer, global::Java.Lang.Object? value)
		{
			const string __id = "encodeSerializableElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;ILkotlinx/serialization/SerializationStrategy;Ljava/lang/Object;)V";
			IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				__args [1] = new JniArgumentValue (index);
				__args [2] = new JniArgumentValue ((serializer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) serializer).Handle);
				__args [3] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
				GC.KeepAlive (descriptor);
				GC.KeepAlive (serializer);
				GC.KeepAlive (value);
			}
		}

		// Registration hook for EncodeSerializableValue.
		static Delegate GetEncodeSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_Handler ()
		{
			if (cb_encodeSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ == null)
				cb_encodeSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_EncodeSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_);
			return cb_encodeSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_;
		}

		// Java-to-managed bridge for encodeSerializableValue, taking serializer and value.
		static void n_EncodeSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_serializer, IntPtr native_value)
		{
			TaggedEncoder __this = global::Java.Lang.Object.GetObject<TaggedEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Kotlinx.Serialization.ISerializationStrategy? serializer = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.ISerializationStrategy> (native_serializer, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object? value = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_value, JniHandleOwnership.DoNotTransfer);
			__this.EncodeSerializableValue (serializer, value);
		}

		// Forwards serializer and value to Java encodeSerializableValue. Overriding it changes how
		// every value given to this encoder directly is serialized.
		[global::Android.Runtime.Register ("encodeSerializableValue", "(Lkotlinx/serialization/SerializationStrategy;Ljava/lang/Object;)V", "GetEncodeSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_Handler")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public virtual unsafe void EncodeSerializableValue (global::Kotlinx.Serialization.ISerializationStrategy? serializer, global::Java.Lang.Object? value)
		{
			const string __id = "encodeSerializableValue.(Lkotlinx/serialization/SerializationStrategy;Ljava/lang/Object;)V";
			IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((serializer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) serializer).Handle);
				__args [1] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
				GC.KeepAlive (serializer);
				GC.KeepAlive (value);
			}
		}

		// A 16-bit Java short under the S code, invoked nonvirtually.
		[global::Android.Runtime.Register ("encodeShort", "(S)V", "")]
		public unsafe void EncodeShort (short value)
		{
			const string __id = "encodeShort.(S)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Element form with an int index and a short value, matching the "IS" in the signature.
		[global::Android.Runtime.Register ("encodeShortElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;IS)V", "")]
		public unsafe void EncodeShortElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor, int index, short value)
		{
			const string __id = "encodeShortElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;IS)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				__args [1] = new JniArgumentValue (index);
				__args [2] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (descriptor);
			}
		}

		// A .NET string cannot be passed to JNI as it is, so a java.lang.String is built first and
		// released afterwards.
		[global::Android.Runtime.Register ("encodeString", "(Ljava/lang/String;)V", "")]
		public unsafe void EncodeString (string? value)
		{
			const string __id = "encodeString.(Ljava/lang/String;)V";
			// NewString creates a Java string from the characters of value as a local reference.
			// It is the object Java receives, not the managed string.
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				// Frees the Java string whether or not encodeString threw. The managed string
				// needs no GC.KeepAlive because Java only ever sees the new Java string.
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		// Element form of EncodeString. The Java string is built before the try so the finally
		// block can always delete it.
		[global::Android.Runtime.Register ("encodeStringElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;ILjava/lang/String;)V", "")]
		public unsafe void EncodeStringElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor, int index, string? value)
		{
			const string __id = "encodeStringElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;ILjava/lang/String;)V";
			// Created ahead of the argument array so its handle can fill the third slot.
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				__args [1] = new JniArgumentValue (index);
				__args [2] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
				GC.KeepAlive (descriptor);
			}
		}

		// Registration hook for overrides of EncodeTaggedBoolean. Java calls it with the tag and
		// the value that belongs to that tag.
		static Delegate GetEncodeTaggedBoolean_Ljava_lang_Object_ZHandler ()
		{
			if (cb_encodeTaggedBoolean_Ljava_lang_Object_Z == null)
				cb_encodeTaggedBoolean_Ljava_lang_Object_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_EncodeTaggedBoolean_Ljava_lang_Object_Z);
			return cb_encodeTaggedBoolean_Ljava_lang_Object_Z;
		}

		// Wraps the tag without taking ownership and passes the boolean straight to the managed
		// override.
		static void n_EncodeTaggedBoolean_Ljava_lang_Object_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_tag, bool value)
		{
			TaggedEncoder __this = global::Java.Lang.Object.GetObject<TaggedEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Object? tag = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_tag, JniHandleOwnership.DoNotTransfer);
			__this.EncodeTaggedBoolean (tag, value);
		}

		// Protected and virtual, so a subclass of this encoder decides how a tagged boolean is
		// written. The base forwards to the Java encodeTaggedBoolean.
		[global::Android.Runtime.Register ("encodeTaggedBoolean", "(Ljava/lang/Object;Z)V", "GetEncodeTaggedBoolean_Ljava_lang_Object_ZHandler")]
		protected virtual unsafe void EncodeTaggedBoolean (global::Java.Lang.Object? tag, bool value)
		{
			const string __id = "encodeTaggedBoolean.(Ljava/lang/Object;Z)V";
			// The tag is a Java.Lang.Object and is passed as a new local reference, which the
			// finally block deletes.
			IntPtr native_tag = JNIEnv.ToLocalJniHandle (tag);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_tag);
				__args [1] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// The local reference is deleted before GC.KeepAlive runs, which is harmless
				// because the call has already returned.
				JNIEnv.DeleteLocalRef (native_tag);
				GC.KeepAlive (tag);
			}
		}

		// Registration hook for the tagged byte override.
		static Delegate GetEncodeTaggedByte_Ljava_lang_Object_BHandler ()
		{
			if (cb_encodeTaggedByte_Ljava_lang_Object_B == null)
				cb_encodeTaggedByte_Ljava_lang_Object_B = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, sbyte>) n_EncodeTaggedByte_Ljava_lang_Object_B);
			return cb_encodeTaggedByte_Ljava_lang_Object_B;
		}

		// Bridges Java encodeTaggedByte to the managed override with a signed byte value.
		static void n_EncodeTaggedByte_Ljava_lang_Object_B (IntPtr jnienv, IntPtr native__this, IntPtr native_tag, sbyte value)
		{
			TaggedEncoder __this = global::Java.Lang.Object.GetObject<TaggedEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Object? tag = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_tag, JniHandleOwnership.DoNotTransfer);
			__this.EncodeTaggedByte (tag, value);
		}

		// Overridable writer for a tagged signed byte. The value reaches Java unchanged as a B.
		[global::Android.Runtime.Register ("encodeTaggedByte", "(Ljava/lang/Object;B)V", "GetEncodeTaggedByte_Ljava_lang_Object_BHandler")]
		protected virtual unsafe void EncodeTaggedByte (global::Java.Lang.Object? tag, sbyte value)
		{
			const string __id = "encodeTaggedByte.(Ljava/lang/Object;B)V";
			IntPtr native_tag = JNIEnv.ToLocalJniHandle (tag);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_tag);
				__args [1] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_tag);
				GC.KeepAlive (tag);
			}
		}

		// Registration hook for the tagged char override.
		static Delegate GetEncodeTaggedChar_Ljava_lang_Object_CHandler ()
		{
			if (cb_encodeTaggedChar_Ljava_lang_Object_C == null)
				cb_encodeTaggedChar_Ljava_lang_Object_C = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, char>) n_EncodeTaggedChar_Ljava_lang_Object_C);
			return cb_encodeTaggedChar_Ljava_lang_Object_C;
		}

		// Bridges Java encodeTaggedChar to the managed override with a UTF-16 code unit.
		static void n_EncodeTaggedChar_Ljava_lang_Object_C (IntPtr jnienv, IntPtr native__this, IntPtr native_tag, char value)
		{
			TaggedEncoder __this = global::Java.Lang.Object.GetObject<TaggedEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Object? tag = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_tag, JniHandleOwnership.DoNotTransfer);
			__this.EncodeTaggedChar (tag, value);
		}

		// Overridable writer for a tagged char, using the same local-reference handling as the
		// other tagged writers.
		[global::Android.Runtime.Register ("encodeTaggedChar", "(Ljava/lang/Object;C)V", "GetEncodeTaggedChar_Ljava_lang_Object_CHandler")]
		protected virtual unsafe void EncodeTaggedChar (global::Java.Lang.Object? tag, char value)
		{
			const string __id = "encodeTaggedChar.(Ljava/lang/Object;C)V";
			IntPtr native_tag = JNIEnv.ToLocalJniHandle (tag);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_tag);
				__args [1] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_tag);
				GC.KeepAlive (tag);
			}
		}

		// Registration hook for the tagged double override.
		static Delegate GetEncodeTaggedDouble_Ljava_lang_Object_DHandler ()
		{
			if (cb_encodeTaggedDouble_Ljava_lang_Object_D == null)
				cb_encodeTaggedDouble_Ljava_lang_Object_D = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, double>) n_EncodeTaggedDouble_Ljava_lang_Object_D);
			return cb_encodeTaggedDouble_Ljava_lang_Object_D;
		}

		// Bridges Java encodeTaggedDouble to the managed override with a 64-bit value.
		static void n_EncodeTaggedDouble_Ljava_lang_Object_D (IntPtr jnienv, IntPtr native__this, IntPtr native_tag, double value)
		{
			TaggedEncoder __this = global::Java.Lang.Object.GetObject<TaggedEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Object? tag = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_tag, JniHandleOwnership.DoNotTransfer);
			__this.EncodeTaggedDouble (tag, value);
		}

		// Overridable writer for a tagged double.
		[global::Android.Runtime.Register ("encodeTaggedDouble", "(Ljava/lang/Object;D)V", "GetEncodeTaggedDouble_Ljava_lang_Object_DHandler")]
		protected virtual unsafe void EncodeTaggedDouble (global::Java.Lang.Object? tag, double value)
		{
			const string __id = "encodeTaggedDouble.(Ljava/lang/Object;D)V";
			IntPtr native_tag = JNIEnv.ToLocalJniHandle (tag);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_tag);
				__args [1] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_tag);
				GC.KeepAlive (tag);
			}
		}

		// Registration hook for the tagged enum override. The native parameters are the tag, the
		// descriptor and the ordinal.
		static Delegate GetEncodeTaggedEnum_Ljava_lang_Object_Lkotlinx_serialization_descriptors_SerialDescriptor_IHandler ()
		{
			if (cb_encodeTaggedEnum_Ljava_lang_Object_Lkotlinx_serialization_descriptors_SerialDescriptor_I == null)
				cb_encodeTaggedEnum_Ljava_lang_Object_Lkotlinx_serialization_descriptors_SerialDescriptor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, int>) n_EncodeTaggedEnum_Ljava_lang_Object_Lkotlinx_serialization_descriptors_SerialDescriptor_I);
			return cb_encodeTaggedEnum_Ljava_lang_Object_Lkotlinx_serialization_descriptors_SerialDescriptor_I;
		}

		// Wraps tag and enumDescriptor without taking ownership, then passes the ordinal on
		// unchanged.
		static void n_EncodeTaggedEnum_Ljava_lang_Object_Lkotlinx_serialization_descriptors_SerialDescriptor_I (IntPtr jnienv, IntPtr native__this, IntPtr native_tag, IntPtr native_enumDescriptor, int ordinal)
		{
			TaggedEncoder __this = global::Java.Lang.Object.GetObject<TaggedEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Object? tag = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_tag, JniHandleOwnership.DoNotTransfer);
			global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? enumDescriptor = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (native_enumDescriptor, JniHandleOwnership.DoNotTransfer);
			__this.EncodeTaggedEnum (tag, enumDescriptor, ordinal);
		}

		// Overridable writer for a tagged enum entry, given by its descriptor and ordinal. An
		// ordinal of 0 names the first entry of the descriptor.
		[global::Android.Runtime.Register ("encodeTaggedEnum", "(Ljava/lang/Object;Lkotlinx/serialization/descriptors/SerialDescriptor;I)V", "GetEncodeTaggedEnum_Ljava_lang_Object_Lkotlinx_serialization_descriptors_SerialDescriptor_IHandler")]
		protected virtual unsafe void EncodeTaggedEnum (global::Java.Lang.Object? tag, global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? enumDescriptor, int ordinal)
		{
			const string __id = "encodeTaggedEnum.(Ljava/lang/Object;Lkotlinx/serialization/descriptors/SerialDescriptor;I)V";
			IntPtr native_tag = JNIEnv.ToLocalJniHandle (tag);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_tag);
				// The descriptor goes as its own handle, while the tag above goes as a new local
				// reference. Only the tag needs DeleteLocalRef; both are kept alive.
				__args [1] = new JniArgumentValue ((enumDescriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) enumDescriptor).Handle);
				__args [2] = new JniArgumentValue (ordinal);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_tag);
				GC.KeepAlive (tag);
				GC.KeepAlive (enumDescriptor);
			}
		}

		// Registration hook for the tagged float override.
		static Delegate GetEncodeTaggedFloat_Ljava_lang_Object_FHandler ()
		{
			if (cb_encodeTaggedFloat_Ljava_lang_Object_F == null)
				cb_encodeTaggedFloat_Ljava_lang_Object_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, float>) n_EncodeTaggedFloat_Ljava_lang_Object_F);
			return cb_encodeTaggedFloat_Ljava_lang_Object_F;
		}

		// Bridges Java encodeTaggedFloat to the managed override.
		static void n_EncodeTaggedFloat_Ljava_lang_Object_F (IntPtr jnienv, IntPtr native__this, IntPtr native_tag, float value)
		{
			TaggedEncoder __this = global::Java.Lang.Object.GetObject<TaggedEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Object? tag = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_tag, JniHandleOwnership.DoNotTransfer);
			__this.EncodeTaggedFloat (tag, value);
		}

		// Overridable writer for a tagged 32-bit float.
		[global::Android.Runtime.Register ("encodeTaggedFloat", "(Ljava/lang/Object;F)V", "GetEncodeTaggedFloat_Ljava_lang_Object_FHandler")]
		protected virtual unsafe void EncodeTaggedFloat (global::Java.Lang.Object? tag, float value)
		{
			const string __id = "encodeTaggedFloat.(Ljava/lang/Object;F)V";
			IntPtr native_tag = JNIEnv.ToLocalJniHandle (tag);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_tag);
				__args [1] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_tag);
				GC.KeepAlive (tag);
			}
		}

		// Registration hook for EncodeTaggedInline. It is a Func because the Java method returns
		// an Encoder.
		static Delegate GetEncodeTaggedInline_Ljava_lang_Object_Lkotlinx_serialization_descriptors_SerialDescriptor_Handler ()
		{
			if (cb_encodeTaggedInline_Ljava_lang_Object_Lkotlinx_serialization_descriptors_SerialDescriptor_ == null)
				cb_encodeTaggedInline_Ljava_lang_Object_Lkotlinx_serialization_descriptors_SerialDescriptor_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_EncodeTaggedInline_Ljava_lang_Object_Lkotlinx_serialization_descriptors_SerialDescriptor_);
			return cb_encodeTaggedInline_Ljava_lang_Object_Lkotlinx_serialization_descriptors_SerialDescriptor_;
		}

		// Java-to-managed bridge that lets an override supply the Encoder used for an inline value
		// under the given tag.
		static IntPtr n_EncodeTaggedInline_Ljava_lang_Object_Lkotlinx_serialization_descriptors_SerialDescriptor_ (IntPtr jnienv, IntPtr native__this, IntPtr native_tag, IntPtr native_inlineDescriptor)
		{
			TaggedEncoder __this = global::Java.Lang.Object.GetObject<TaggedEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Object? tag = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_tag, JniHandleOwnership.DoNotTransfer);
			global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? inlineDescriptor = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (native_inlineDescriptor, JniHandleOwnership.DoNotTransfer);
			// Whatever the override returns becomes a new local reference for Java, and a null
			// result becomes IntPtr.Zero.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.EncodeTaggedInline (tag, inlineDescriptor));
			return __ret;
		}

		// Overridable producer of the Encoder for an inline value under a tag. Return types must
		// be Java.Lang.Object-derived IEncoder peers so they can cross back to Java.
		[global::Android.Runtime.Register ("encodeTaggedInline", "(Ljava/lang/Object;Lkotlinx/serialization/descriptors/SerialDescriptor;)Lkotlinx/serialization/encoding/Encoder;", "GetEncodeTaggedInline_Ljava_lang_Object_Lkotlinx_serialization_descriptors_SerialDescriptor_Handler")]
		protected virtual unsafe global::Kotlinx.Serialization.Encoding.IEncoder? EncodeTaggedInline (global::Java.Lang.Object? tag, global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? inlineDescriptor)
		{
			const string __id = "encodeTaggedInline.(Ljava/lang/Object;Lkotlinx/serialization/descriptors/SerialDescriptor;)Lkotlinx/serialization/encoding/Encoder;";
			IntPtr native_tag = JNIEnv.ToLocalJniHandle (tag);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_tag);
				__args [1] = new JniArgumentValue ((inlineDescriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) inlineDescriptor).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The returned Encoder reference is consumed by the wrapper. The tag's local
				// reference is still released in the finally block.
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Encoding.IEncoder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_tag);
				GC.KeepAlive (tag);
				GC.KeepAlive (inlineDescriptor);
			}
		}

		// Registration hook for the tagged int override.
		static Delegate GetEncodeTaggedInt_Ljava_lang_Object_IHandler ()
		{
			if (cb_encodeTaggedInt_Ljava_lang_Object_I == null)
				cb_encodeTaggedInt_Ljava_lang_Object_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_EncodeTaggedInt_Ljava_lang_Object_I);
			return cb_encodeTaggedInt_Ljava_lang_Object_I;
		}

		// Bridges Java encodeTaggedInt to the managed override.
		static void n_EncodeTaggedInt_Ljava_lang_Object_I (IntPtr jnienv, IntPtr native__this, IntPtr native_tag, int value)
		{
			TaggedEncoder __this = global::Java.Lang.Object.GetObject<TaggedEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Object? tag = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_tag, JniHandleOwnership.DoNotTransfer);
			__this.EncodeTaggedInt (tag, value);
		}

		// Overridable writer for a tagged 32-bit int.
		[global::Android.Runtime.Register ("encodeTaggedInt", "(Ljava/lang/Object;I)V", "GetEncodeTaggedInt_Ljava_lang_Object_IHandler")]
		protected virtual unsafe void EncodeTaggedInt (global::Java.Lang.Object? tag, int value)
		{
			const string __id = "encodeTaggedInt.(Ljava/lang/Object;I)V";
			IntPtr native_tag = JNIEnv.ToLocalJniHandle (tag);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_tag);
				__args [1] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_tag);
				GC.KeepAlive (tag);
			}
		}

		// Registration hook for the tagged long override.
		static Delegate GetEncodeTaggedLong_Ljava_lang_Object_JHandler ()
		{
			if (cb_encodeTaggedLong_Ljava_lang_Object_J == null)
				cb_encodeTaggedLong_Ljava_lang_Object_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, long>) n_EncodeTaggedLong_Ljava_lang_Object_J);
			return cb_encodeTaggedLong_Ljava_lang_Object_J;
		}

		// Bridges Java encodeTaggedLong to the managed override with a 64-bit value.
		static void n_EncodeTaggedLong_Ljava_lang_Object_J (IntPtr jnienv, IntPtr native__this, IntPtr native_tag, long value)
		{
			TaggedEncoder __this = global::Java.Lang.Object.GetObject<TaggedEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Object? tag = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_tag, JniHandleOwnership.DoNotTransfer);
			__this.EncodeTaggedLong (tag, value);
		}

		// Overridable writer for a tagged long.
		[global::Android.Runtime.Register ("encodeTaggedLong", "(Ljava/lang/Object;J)V", "GetEncodeTaggedLong_Ljava_lang_Object_JHandler")]
		protected virtual unsafe void EncodeTaggedLong (global::Java.Lang.Object? tag, long value)
		{
			const string __id = "encodeTaggedLong.(Ljava/lang/Object;J)V";
			IntPtr native_tag = JNIEnv.ToLocalJniHandle (tag);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_tag);
				__args [1] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_tag);
				GC.KeepAlive (tag);
			}
		}

		// Registration hook for EncodeTaggedNull, which receives only the tag.
		static Delegate GetEncodeTaggedNull_Ljava_lang_Object_Handler ()
		{
			if (cb_encodeTaggedNull_Ljava_lang_Object_ == null)
				cb_encodeTaggedNull_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_EncodeTaggedNull_Ljava_lang_Object_);
			return cb_encodeTaggedNull_Ljava_lang_Object_;
		}

		// Bridges Java encodeTaggedNull to the managed override. No value is marshaled because the
		// null is implied by the call.
		static void n_EncodeTaggedNull_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_tag)
		{
			TaggedEncoder __this = global::Java.Lang.Object.GetObject<TaggedEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Object? tag = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_tag, JniHandleOwnership.DoNotTransfer);
			__this.EncodeTaggedNull (tag);
		}

		// Overridable writer for a null under a tag. The base forwards with a one-slot argument
		// array.
		[global::Android.Runtime.Register ("encodeTaggedNull", "(Ljava/lang/Object;)V", "GetEncodeTaggedNull_Ljava_lang_Object_Handler")]
		protected virtual unsafe void EncodeTaggedNull (global::Java.Lang.Object? tag)
		{
			const string __id = "encodeTaggedNull.(Ljava/lang/Object;)V";
			// Even a null tag goes through ToLocalJniHandle, so the finally block always has a
			// value to pass to DeleteLocalRef.
			IntPtr native_tag = JNIEnv.ToLocalJniHandle (tag);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_tag);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_tag);
				GC.KeepAlive (tag);
			}
		}

		// Registration hook for the tagged short override.
		static Delegate GetEncodeTaggedShort_Ljava_lang_Object_SHandler ()
		{
			if (cb_encodeTaggedShort_Ljava_lang_Object_S == null)
				cb_encodeTaggedShort_Ljava_lang_Object_S = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, short>) n_EncodeTaggedShort_Ljava_lang_Object_S);
			return cb_encodeTaggedShort_Ljava_lang_Object_S;
		}

		// Bridges Java encodeTaggedShort to the managed override.
		static void n_EncodeTaggedShort_Ljava_lang_Object_S (IntPtr jnienv, IntPtr native__this, IntPtr native_tag, short value)
		{
			TaggedEncoder __this = global::Java.Lang.Object.GetObject<TaggedEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Object? tag = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_tag, JniHandleOwnership.DoNotTransfer);
			__this.EncodeTaggedShort (tag, value);
		}

		// Overridable writer for a tagged 16-bit short.
		[global::Android.Runtime.Register ("encodeTaggedShort", "(Ljava/lang/Object;S)V", "GetEncodeTaggedShort_Ljava_lang_Object_SHandler")]
		protected virtual unsafe void EncodeTaggedShort (global::Java.Lang.Object? tag, short value)
		{
			const string __id = "encodeTaggedShort.(Ljava/lang/Object;S)V";
			IntPtr native_tag = JNIEnv.ToLocalJniHandle (tag);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_tag);
				__args [1] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_tag);
				GC.KeepAlive (tag);
			}
		}

		// Registration hook for EncodeTaggedString. Both native parameters after the receiver are
		// references.
		static Delegate GetEncodeTaggedString_Ljava_lang_Object_Ljava_lang_String_Handler ()
		{
			if (cb_encodeTaggedString_Ljava_lang_Object_Ljava_lang_String_ == null)
				cb_encodeTaggedString_Ljava_lang_Object_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_EncodeTaggedString_Ljava_lang_Object_Ljava_lang_String_);
			return cb_encodeTaggedString_Ljava_lang_Object_Ljava_lang_String_;
		}

		// Converts the Java tag and string into managed form before calling the override.
		static void n_EncodeTaggedString_Ljava_lang_Object_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_tag, IntPtr native_value)
		{
			TaggedEncoder __this = global::Java.Lang.Object.GetObject<TaggedEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Object? tag = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_tag, JniHandleOwnership.DoNotTransfer);
			// GetString copies the Java string's characters into a .NET string. DoNotTransfer
			// leaves the incoming reference to the JNI frame.
			string? value = JNIEnv.GetString (native_value, JniHandleOwnership.DoNotTransfer);
			__this.EncodeTaggedString (tag, value);
		}

		// Overridable writer for a tagged string. It needs two local references, one for the tag
		// and one for a Java copy of value.
		[global::Android.Runtime.Register ("encodeTaggedString", "(Ljava/lang/Object;Ljava/lang/String;)V", "GetEncodeTaggedString_Ljava_lang_Object_Ljava_lang_String_Handler")]
		protected virtual unsafe void EncodeTaggedString (global::Java.Lang.Object? tag, string? value)
		{
			const string __id = "encodeTaggedString.(Ljava/lang/Object;Ljava/lang/String;)V";
			IntPtr native_tag = JNIEnv.ToLocalJniHandle (tag);
			// Both references are created before the try, so the finally block can release both.
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_tag);
				__args [1] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_tag);
				// The Java string is freed here. The managed value needs no GC.KeepAlive because
				// Java only saw the copy.
				JNIEnv.DeleteLocalRef (native_value);
				GC.KeepAlive (tag);
			}
		}

		// Registration hook for EncodeTaggedValue, the general form that takes any object value.
		static Delegate GetEncodeTaggedValue_Ljava_lang_Object_Ljava_lang_Object_Handler ()
		{
			if (cb_encodeTaggedValue_Ljava_lang_Object_Ljava_lang_Object_ == null)
				cb_encodeTaggedValue_Ljava_lang_Object_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_EncodeTaggedValue_Ljava_lang_Object_Ljava_lang_Object_);
			return cb_encodeTaggedValue_Ljava_lang_Object_Ljava_lang_Object_;
		}

		// Wraps both tag and value without taking ownership and hands them to the managed
		// override.
		static void n_EncodeTaggedValue_Ljava_lang_Object_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_tag, IntPtr native_value)
		{
			TaggedEncoder __this = global::Java.Lang.Object.GetObject<TaggedEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Object? tag = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_tag, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object? value = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_value, JniHandleOwnership.DoNotTransfer);
			__this.EncodeTaggedValue (tag, value);
		}

		// Overridable writer for an arbitrary tagged value. Here the value goes as its own handle
		// while the tag gets a local reference, so only the tag is deleted afterwards.
		[global::Android.Runtime.Register ("encodeTaggedValue", "(Ljava/lang/Object;Ljava/lang/Object;)V", "GetEncodeTaggedValue_Ljava_lang_Object_Ljava_lang_Object_Handler")]
		protected virtual unsafe void EncodeTaggedValue (global::Java.Lang.Object? tag, global::Java.Lang.Object? value)
		{
			const string __id = "encodeTaggedValue.(Ljava/lang/Object;Ljava/lang/Object;)V";
			IntPtr native_tag = JNIEnv.ToLocalJniHandle (tag);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_tag);
				// Passing the wrapper's handle means value must be a live Java.Lang.Object for the
				// whole call. GC.KeepAlive in the finally block ensures that.
				__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_tag);
				GC.KeepAlive (tag);
				GC.KeepAlive (value);
			}
		}

		// Registration hook for EndEncode.
		static Delegate GetEndEncode_Lkotlinx_serialization_descriptors_SerialDescriptor_Handler ()
		{
			if (cb_endEncode_Lkotlinx_serialization_descriptors_SerialDescriptor_ == null)
				cb_endEncode_Lkotlinx_serialization_descriptors_SerialDescriptor_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_EndEncode_Lkotlinx_serialization_descriptors_SerialDescriptor_);
			return cb_endEncode_Lkotlinx_serialization_descriptors_SerialDescriptor_;
		}

		// Bridges Java endEncode to the managed override with the descriptor of the structure
		// being closed.
		static void n_EndEncode_Lkotlinx_serialization_descriptors_SerialDescriptor_ (IntPtr jnienv, IntPtr native__this, IntPtr native_descriptor)
		{
			TaggedEncoder __this = global::Java.Lang.Object.GetObject<TaggedEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (native_descriptor, JniHandleOwnership.DoNotTransfer);
			__this.EndEncode (descriptor);
		}

		// Protected virtual hook a subclass can override to finish writing a structure. The base
		// forwards to the Java endEncode.
		[global::Android.Runtime.Register ("endEncode", "(Lkotlinx/serialization/descriptors/SerialDescriptor;)V", "GetEndEncode_Lkotlinx_serialization_descriptors_SerialDescriptor_Handler")]
		protected virtual unsafe void EndEncode (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor)
		{
			const string __id = "endEncode.(Lkotlinx/serialization/descriptors/SerialDescriptor;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (descriptor);
			}
		}

		// Not overridable from managed code, since the Register attribute names no handler. The
		// nonvirtual call below always runs the TaggedEncoder Java endStructure.
		[global::Android.Runtime.Register ("endStructure", "(Lkotlinx/serialization/descriptors/SerialDescriptor;)V", "")]
		public unsafe void EndStructure (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor)
		{
			const string __id = "endStructure.(Lkotlinx/serialization/descriptors/SerialDescriptor;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				// A subclass that needs work when a structure ends overrides EndEncode instead,
				// because this method cannot be redirected.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (descriptor);
			}
		}

		// Registration hook for the abstract GetTag, which a concrete subclass must implement to
		// be usable from Java.
		static Delegate GetGetTag_Lkotlinx_serialization_descriptors_SerialDescriptor_IHandler ()
		{
			if (cb_getTag_Lkotlinx_serialization_descriptors_SerialDescriptor_I == null)
				cb_getTag_Lkotlinx_serialization_descriptors_SerialDescriptor_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int, IntPtr>) n_GetTag_Lkotlinx_serialization_descriptors_SerialDescriptor_I);
			return cb_getTag_Lkotlinx_serialization_descriptors_SerialDescriptor_I;
		}

		// Wraps p0 without taking ownership, calls the subclass's GetTag with the same index, and
		// returns the tag to Java as a new local reference.
		static IntPtr n_GetTag_Lkotlinx_serialization_descriptors_SerialDescriptor_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int index)
		{
			TaggedEncoder __this = global::Java.Lang.Object.GetObject<TaggedEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? p0 = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetTag (p0, index));
			return __ret;
		}

		// Forwards to Java popTag and wraps the returned tag. It is protected and nonvirtual, so
		// only code in subclasses can call it, and it cannot be redefined.
		[global::Android.Runtime.Register ("popTag", "()Ljava/lang/Object;", "")]
		protected unsafe global::Java.Lang.Object? PopTag ()
		{
			const string __id = "popTag.()Ljava/lang/Object;";
			try {
				// Uses the nonvirtual path, so the TaggedEncoder Java body of popTag runs even on
				// a Java subclass.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Passes name to Java pushTag as a new local reference. The parameter is called name but
		// accepts any Java.Lang.Object tag.
		[global::Android.Runtime.Register ("pushTag", "(Ljava/lang/Object;)V", "")]
		protected unsafe void PushTag (global::Java.Lang.Object? name)
		{
			const string __id = "pushTag.(Ljava/lang/Object;)V";
			// The local reference is created outside the try so DeleteLocalRef in the finally
			// block always has a value to release.
			IntPtr native_name = JNIEnv.ToLocalJniHandle (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
				GC.KeepAlive (name);
			}
		}

		// Registration hook for ShouldEncodeElementDefault. The bool return type matches the Z in
		// the Java signature.
		static Delegate GetShouldEncodeElementDefault_Lkotlinx_serialization_descriptors_SerialDescriptor_IHandler ()
		{
			if (cb_shouldEncodeElementDefault_Lkotlinx_serialization_descriptors_SerialDescriptor_I == null)
				cb_shouldEncodeElementDefault_Lkotlinx_serialization_descriptors_SerialDescriptor_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int, bool>) n_ShouldEncodeElementDefault_Lkotlinx_serialization_descriptors_SerialDescriptor_I);
			return cb_shouldEncodeElementDefault_Lkotlinx_serialization_descriptors_SerialDescriptor_I;
		}

		// Bridges Java shouldEncodeElementDefault to the managed override and returns its answer
		// as the JNI boolean.
		static bool n_ShouldEncodeElementDefault_Lkotlinx_serialization_descriptors_SerialDescriptor_I (IntPtr jnienv, IntPtr native__this, IntPtr native_descriptor, int index)
		{
			TaggedEncoder __this = global::Java.Lang.Object.GetObject<TaggedEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (native_descriptor, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.ShouldEncodeElementDefault (descriptor, index);
			return __ret;
		}

		// Lets a subclass decide whether an element at index should be written when it still holds
		// its default value. The base returns whatever the Java method returns.
		[global::Android.Runtime.Register ("shouldEncodeElementDefault", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)Z", "GetShouldEncodeElementDefault_Lkotlinx_serialization_descriptors_SerialDescriptor_IHandler")]
		public virtual unsafe bool ShouldEncodeElementDefault (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor, int index)
		{
			const string __id = "shouldEncodeElementDefault.(Lkotlinx/serialization/descriptors/SerialDescriptor;I)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				__args [1] = new JniArgumentValue (index);
				// InvokeVirtualBooleanMethod returns a plain bool, so no reference has to be
				// wrapped or released.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				GC.KeepAlive (descriptor);
			}
		}

		// The member table behind every JNI lookup in this class. The Java class name here must
		// match the Register attribute on the class, or method lookups would resolve against the
		// wrong class.
		static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/internal/TaggedEncoder", typeof (TaggedEncoder));
	}
}
