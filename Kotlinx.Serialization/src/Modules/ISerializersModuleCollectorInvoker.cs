/*
 * Wraps a Java object that implements the SerializersModuleCollector interface so managed code can
 * call its four registration methods, and also routes calls made from Java back into a managed
 * implementation. Outbound, each public method looks up its JNI method ID once against this
 * instance's class reference, packs the argument handles into a stack array and calls the Java
 * method as void. Inbound, the static Get…Handler methods lazily build delegates around the n_
 * methods. Those n_ methods turn raw JNI handles into managed peers without taking ownership and
 * forward the call to the interface. A wrapper exists only after Validate accepts the handle, and
 * Dispose releases the class reference that the method lookups depend on.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Modules {
	[global::Android.Runtime.Register ("kotlinx/serialization/modules/SerializersModuleCollector", DoNotGenerateAcw=true)]
	internal class ISerializersModuleCollectorInvoker : global::Java.Lang.Object, global::Kotlinx.Serialization.Modules.ISerializersModuleCollector {

		/// <summary>
		/// Resolves the class handle of the SerializersModuleCollector interface itself from
		/// _members. Validate uses it for the instance check, unlike class_ref, which holds the
		/// concrete class of the wrapped object.
		/// </summary>
		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the wrapped object's runtime class rather than the interface class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the wrapped object's actual Java class, set by the constructor and
		/// used by every GetMethodID lookup below. It is zero before construction completes and
		/// again after Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Hides the base GetObject so callers receive the interface type. The transfer value
		/// decides whether the returned peer takes ownership of the handle.
		/// </summary>
		public static new global::Kotlinx.Serialization.Modules.ISerializersModuleCollector GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Modules.ISerializersModuleCollector> (handle, transfer);
		}

		/// <summary>
		/// Validate is evaluated as an argument to the base constructor, so a handle of the wrong
		/// type throws before any managed peer is bound to it.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			// The exception message names the object's real Java class next to the interface name
			// to show what failed to convert.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "kotlinx.serialization.modules.SerializersModuleCollector"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The zero check and the reset that follows make a second Dispose skip DeleteGlobalRef
			// instead of freeing the same reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ISerializersModuleCollectorInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference, which is only valid in the current JNI
			// frame. It is promoted to a global reference so later calls can use it, and the local
			// copy is freed at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Static cache shared by every instance, so each Java-to-managed bridge delegate is built
		/// at most once per assignment and then reused.
		/// </summary>
		static Delegate cb_contextual_Lkotlin_reflect_KClass_Lkotlin_jvm_functions_Function1_;
		static Delegate GetContextual_Lkotlin_reflect_KClass_Lkotlin_jvm_functions_Function1_Handler ()
		{
			if (cb_contextual_Lkotlin_reflect_KClass_Lkotlin_jvm_functions_Function1_ == null)
				cb_contextual_Lkotlin_reflect_KClass_Lkotlin_jvm_functions_Function1_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_Contextual_Lkotlin_reflect_KClass_Lkotlin_jvm_functions_Function1_);
			return cb_contextual_Lkotlin_reflect_KClass_Lkotlin_jvm_functions_Function1_;
		}

		/// <summary>
		/// Entry point that Java calls. DoNotTransfer leaves the incoming local references owned by
		/// the JNI caller. kClass is passed on with a null-forgiving operator, while provider may
		/// reach the managed implementation as null.
		/// </summary>
		static void n_Contextual_Lkotlin_reflect_KClass_Lkotlin_jvm_functions_Function1_ (IntPtr jnienv, IntPtr native__this, IntPtr native_kClass, IntPtr native_provider)
		{
			global::Kotlinx.Serialization.Modules.ISerializersModuleCollector __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Modules.ISerializersModuleCollector> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Kotlin.Reflect.IKClass? kClass = global::Java.Lang.Object.GetObject<global::Kotlin.Reflect.IKClass> (native_kClass, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Kotlin.Jvm.Functions.IFunction1? provider = global::Java.Lang.Object.GetObject<global::Kotlin.Jvm.Functions.IFunction1> (native_provider, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.Contextual (kClass!, provider);
		}

		/// <summary>
		/// Per-instance cache of the JNI method ID. It stays zero until the first call to
		/// Contextual with a provider.
		/// </summary>
		IntPtr id_contextual_Lkotlin_reflect_KClass_Lkotlin_jvm_functions_Function1_;
		public unsafe void Contextual (global::Kotlin.Reflect.IKClass? kClass, global::Kotlin.Jvm.Functions.IFunction1? provider)
		{
			// The lookup runs against class_ref, so it needs a constructed, undisposed instance.
			// The descriptor string must match the Java signature exactly, or no method is found.
			if (id_contextual_Lkotlin_reflect_KClass_Lkotlin_jvm_functions_Function1_ == IntPtr.Zero)
				id_contextual_Lkotlin_reflect_KClass_Lkotlin_jvm_functions_Function1_ = JNIEnv.GetMethodID (class_ref, "contextual", "(Lkotlin/reflect/KClass;Lkotlin/jvm/functions/Function1;)V");
			// Two slots hold the arguments in descriptor order. A null managed argument becomes
			// IntPtr.Zero, which Java receives as null.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (kClass == null ? IntPtr.Zero : ((global::Java.Lang.Object) kClass).Handle);
			__args [1] = new JValue (provider == null ? IntPtr.Zero : ((global::Java.Lang.Object) provider).Handle);
			// CallVoidMethod dispatches virtually, so the wrapped object's own override of
			// contextual runs.
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_contextual_Lkotlin_reflect_KClass_Lkotlin_jvm_functions_Function1_, __args);
		}

		static Delegate cb_contextual_Lkotlin_reflect_KClass_Lkotlinx_serialization_KSerializer_;
		static Delegate GetContextual_Lkotlin_reflect_KClass_Lkotlinx_serialization_KSerializer_Handler ()
		{
			if (cb_contextual_Lkotlin_reflect_KClass_Lkotlinx_serialization_KSerializer_ == null)
				cb_contextual_Lkotlin_reflect_KClass_Lkotlinx_serialization_KSerializer_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_Contextual_Lkotlin_reflect_KClass_Lkotlinx_serialization_KSerializer_);
			return cb_contextual_Lkotlin_reflect_KClass_Lkotlinx_serialization_KSerializer_;
		}

		/// <summary>
		/// Same bridging as the provider overload, but both kClass and serializer are forwarded
		/// with null-forgiving operators.
		/// </summary>
		static void n_Contextual_Lkotlin_reflect_KClass_Lkotlinx_serialization_KSerializer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_kClass, IntPtr native_serializer)
		{
			global::Kotlinx.Serialization.Modules.ISerializersModuleCollector __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Modules.ISerializersModuleCollector> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Kotlin.Reflect.IKClass? kClass = global::Java.Lang.Object.GetObject<global::Kotlin.Reflect.IKClass> (native_kClass, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Kotlinx.Serialization.IKSerializer? serializer = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.IKSerializer> (native_serializer, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.Contextual (kClass!, serializer!);
		}

		/// <summary>
		/// Separate ID cache, because this overload has a different descriptor from the Function1
		/// variant even though the Java name is the same.
		/// </summary>
		IntPtr id_contextual_Lkotlin_reflect_KClass_Lkotlinx_serialization_KSerializer_;
		public unsafe void Contextual (global::Kotlin.Reflect.IKClass? kClass, global::Kotlinx.Serialization.IKSerializer? serializer)
		{
			if (id_contextual_Lkotlin_reflect_KClass_Lkotlinx_serialization_KSerializer_ == IntPtr.Zero)
				id_contextual_Lkotlin_reflect_KClass_Lkotlinx_serialization_KSerializer_ = JNIEnv.GetMethodID (class_ref, "contextual", "(Lkotlin/reflect/KClass;Lkotlinx/serialization/KSerializer;)V");
			// Slot 0 holds the class and slot 1 holds the serializer, matching the descriptor on
			// the lookup above.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (kClass == null ? IntPtr.Zero : ((global::Java.Lang.Object) kClass).Handle);
			__args [1] = new JValue (serializer == null ? IntPtr.Zero : ((global::Java.Lang.Object) serializer).Handle);
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_contextual_Lkotlin_reflect_KClass_Lkotlinx_serialization_KSerializer_, __args);
		}

		static Delegate cb_polymorphic_Lkotlin_reflect_KClass_Lkotlin_reflect_KClass_Lkotlinx_serialization_KSerializer_;
		static Delegate GetPolymorphic_Lkotlin_reflect_KClass_Lkotlin_reflect_KClass_Lkotlinx_serialization_KSerializer_Handler ()
		{
			if (cb_polymorphic_Lkotlin_reflect_KClass_Lkotlin_reflect_KClass_Lkotlinx_serialization_KSerializer_ == null)
				cb_polymorphic_Lkotlin_reflect_KClass_Lkotlin_reflect_KClass_Lkotlinx_serialization_KSerializer_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_Polymorphic_Lkotlin_reflect_KClass_Lkotlin_reflect_KClass_Lkotlinx_serialization_KSerializer_);
			return cb_polymorphic_Lkotlin_reflect_KClass_Lkotlin_reflect_KClass_Lkotlinx_serialization_KSerializer_;
		}

		/// <summary>
		/// Three handle parameters follow the JNI environment and the receiver, which is why this
		/// handler is wrapped with the PPLLL marshal type instead of PPLL.
		/// </summary>
		static void n_Polymorphic_Lkotlin_reflect_KClass_Lkotlin_reflect_KClass_Lkotlinx_serialization_KSerializer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_baseClass, IntPtr native_actualClass, IntPtr native_actualSerializer)
		{
			global::Kotlinx.Serialization.Modules.ISerializersModuleCollector __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Modules.ISerializersModuleCollector> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Kotlin.Reflect.IKClass? baseClass = global::Java.Lang.Object.GetObject<global::Kotlin.Reflect.IKClass> (native_baseClass, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Kotlin.Reflect.IKClass? actualClass = global::Java.Lang.Object.GetObject<global::Kotlin.Reflect.IKClass> (native_actualClass, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Kotlinx.Serialization.IKSerializer? actualSerializer = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.IKSerializer> (native_actualSerializer, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.Polymorphic (baseClass!, actualClass!, actualSerializer!);
		}

		IntPtr id_polymorphic_Lkotlin_reflect_KClass_Lkotlin_reflect_KClass_Lkotlinx_serialization_KSerializer_;
		public unsafe void Polymorphic (global::Kotlin.Reflect.IKClass? baseClass, global::Kotlin.Reflect.IKClass? actualClass, global::Kotlinx.Serialization.IKSerializer? actualSerializer)
		{
			if (id_polymorphic_Lkotlin_reflect_KClass_Lkotlin_reflect_KClass_Lkotlinx_serialization_KSerializer_ == IntPtr.Zero)
				id_polymorphic_Lkotlin_reflect_KClass_Lkotlin_reflect_KClass_Lkotlinx_serialization_KSerializer_ = JNIEnv.GetMethodID (class_ref, "polymorphic", "(Lkotlin/reflect/KClass;Lkotlin/reflect/KClass;Lkotlinx/serialization/KSerializer;)V");
			// Three slots in the order base class, actual class, actual serializer. Swapping them
			// would pass values to the wrong Java parameters.
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (baseClass == null ? IntPtr.Zero : ((global::Java.Lang.Object) baseClass).Handle);
			__args [1] = new JValue (actualClass == null ? IntPtr.Zero : ((global::Java.Lang.Object) actualClass).Handle);
			__args [2] = new JValue (actualSerializer == null ? IntPtr.Zero : ((global::Java.Lang.Object) actualSerializer).Handle);
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_polymorphic_Lkotlin_reflect_KClass_Lkotlin_reflect_KClass_Lkotlinx_serialization_KSerializer_, __args);
		}

		static Delegate cb_polymorphicDefault_Lkotlin_reflect_KClass_Lkotlin_jvm_functions_Function1_;
		static Delegate GetPolymorphicDefault_Lkotlin_reflect_KClass_Lkotlin_jvm_functions_Function1_Handler ()
		{
			if (cb_polymorphicDefault_Lkotlin_reflect_KClass_Lkotlin_jvm_functions_Function1_ == null)
				cb_polymorphicDefault_Lkotlin_reflect_KClass_Lkotlin_jvm_functions_Function1_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_PolymorphicDefault_Lkotlin_reflect_KClass_Lkotlin_jvm_functions_Function1_);
			return cb_polymorphicDefault_Lkotlin_reflect_KClass_Lkotlin_jvm_functions_Function1_;
		}

		/// <summary>
		/// The default provider is forwarded as-is and may be null, while baseClass is forwarded
		/// with a null-forgiving operator.
		/// </summary>
		static void n_PolymorphicDefault_Lkotlin_reflect_KClass_Lkotlin_jvm_functions_Function1_ (IntPtr jnienv, IntPtr native__this, IntPtr native_baseClass, IntPtr native_defaultSerializerProvider)
		{
			global::Kotlinx.Serialization.Modules.ISerializersModuleCollector __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Modules.ISerializersModuleCollector> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Kotlin.Reflect.IKClass? baseClass = global::Java.Lang.Object.GetObject<global::Kotlin.Reflect.IKClass> (native_baseClass, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Kotlin.Jvm.Functions.IFunction1? defaultSerializerProvider = global::Java.Lang.Object.GetObject<global::Kotlin.Jvm.Functions.IFunction1> (native_defaultSerializerProvider, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.PolymorphicDefault (baseClass!, defaultSerializerProvider);
		}

		IntPtr id_polymorphicDefault_Lkotlin_reflect_KClass_Lkotlin_jvm_functions_Function1_;
		public unsafe void PolymorphicDefault (global::Kotlin.Reflect.IKClass? baseClass, global::Kotlin.Jvm.Functions.IFunction1? defaultSerializerProvider)
		{
			// Looks up polymorphicDefault, which takes a class and a Function1 and is separate
			// from the two contextual overloads.
			if (id_polymorphicDefault_Lkotlin_reflect_KClass_Lkotlin_jvm_functions_Function1_ == IntPtr.Zero)
				id_polymorphicDefault_Lkotlin_reflect_KClass_Lkotlin_jvm_functions_Function1_ = JNIEnv.GetMethodID (class_ref, "polymorphicDefault", "(Lkotlin/reflect/KClass;Lkotlin/jvm/functions/Function1;)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (baseClass == null ? IntPtr.Zero : ((global::Java.Lang.Object) baseClass).Handle);
			__args [1] = new JValue (defaultSerializerProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) defaultSerializerProvider).Handle);
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_polymorphicDefault_Lkotlin_reflect_KClass_Lkotlin_jvm_functions_Function1_, __args);
		}

		/// <summary>
		/// Binds this type to the JNI name of the interface. java_class_ref, JniPeerMembers and
		/// ThresholdType all read from it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/modules/SerializersModuleCollector", typeof (ISerializersModuleCollectorInvoker));
	}
}
