/*
 * Wraps the Java exception SerializerAlreadyRegisteredException, a subclass of
 * IllegalArgumentException, so it can be created from managed code or surfaced from an existing
 * handle. Each public constructor first hands a zero handle to the base. Then, unless a handle is
 * already bound, it creates the Java instance with StartCreateInstance, takes ownership of the
 * returned local reference with SetHandle and completes construction with FinishCreateInstance.
 */
using System;
using Android.Runtime;

namespace Kotlinx.Serialization.Modules {
	[Register ("kotlinx/serialization/modules/SerializerAlreadyRegisteredException", DoNotGenerateAcw=true)]
	public sealed class SerializerAlreadyRegisteredException : global::Java.Lang.IllegalArgumentException {

		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/modules/SerializerAlreadyRegisteredException", typeof (SerializerAlreadyRegisteredException));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal SerializerAlreadyRegisteredException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='kotlinx.serialization.modules']/class[@name='SerializerAlreadyRegisteredException']/constructor[@name='SerializerAlreadyRegisteredException' and count(parameter)=1]"
		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe SerializerAlreadyRegisteredException (string msg) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the base has already bound this peer to a Java object, so a
			// second object is not created.
			if (Handle != IntPtr.Zero)
				return;

			// The message is converted into a Java string local reference, which the finally block
			// frees whether construction succeeds or throws.
			IntPtr native_msg = JNIEnv.NewString (msg);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_msg);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", GetType (), __args);
				// TransferLocalRef makes the peer take over the local reference returned by
				// StartCreateInstance.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_msg);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='kotlinx.serialization.modules']/class[@name='SerializerAlreadyRegisteredException']/constructor[@name='SerializerAlreadyRegisteredException' and count(parameter)=2]"
		[Register (".ctor", "(Lkotlin/reflect/KClass;Lkotlin/reflect/KClass;)V", "")]
		public unsafe SerializerAlreadyRegisteredException (global::Kotlin.Reflect.IKClass? baseClass, global::Kotlin.Reflect.IKClass? concreteClass) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue ((baseClass == null) ? IntPtr.Zero : ((global::Java.Lang.Object) baseClass).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue ((concreteClass == null) ? IntPtr.Zero : ((global::Java.Lang.Object) concreteClass).Handle);
				// The descriptor selects the Java constructor taking a base class and a concrete
				// class, with the arguments in that order.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lkotlin/reflect/KClass;Lkotlin/reflect/KClass;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lkotlin/reflect/KClass;Lkotlin/reflect/KClass;)V", this, __args);
			} finally {
				// KeepAlive keeps both managed wrappers reachable until the Java constructor has
				// returned, so the handles copied into the arguments stay valid throughout the
				// call.
				GC.KeepAlive (baseClass);
				GC.KeepAlive (concreteClass);
			}
		}
	}
}
