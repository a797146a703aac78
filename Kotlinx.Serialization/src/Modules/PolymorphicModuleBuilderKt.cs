/*
 * Exposes the Java class PolymorphicModuleBuilderKt as a managed peer type with no callable
 * members of its own. _members binds it to that JNI class name, the Threshold properties report
 * that class and this managed type, and instances are only made from an existing handle.
 */
using System;
using Android.Runtime;

namespace Kotlinx.Serialization.Modules {
	[Register ("kotlinx/serialization/modules/PolymorphicModuleBuilderKt", DoNotGenerateAcw=true)]
	public sealed class PolymorphicModuleBuilderKt : global::Java.Lang.Object {

		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/modules/PolymorphicModuleBuilderKt", typeof (PolymorphicModuleBuilderKt));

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

		internal PolymorphicModuleBuilderKt (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
