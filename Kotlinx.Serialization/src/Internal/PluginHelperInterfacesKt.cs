/*
 * Exposes the Java static field EMPTY_SERIALIZER_ARRAY of PluginHelperInterfacesKt to managed code
 * as a list of IKSerializer. The only instance constructor is internal, so the field is reached
 * through the static property, and reading it needs no instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Internal {

	[global::Android.Runtime.Register ("kotlinx/serialization/internal/PluginHelperInterfacesKt", DoNotGenerateAcw=true)]
	public sealed class PluginHelperInterfacesKt : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='PluginHelperInterfacesKt']/field[@name='EMPTY_SERIALIZER_ARRAY']"
		[Register ("EMPTY_SERIALIZER_ARRAY")]
		public static global::System.Collections.Generic.IList<global::Kotlinx.Serialization.IKSerializer> EmptySerializerArray {
			get {
				// Each read fetches the static field through JNI with the key "name.signature" and
				// wraps the Java array, taking ownership of the local reference. The value is not
				// cached, so every read makes a JNI call.
				return JavaArray<global::Kotlinx.Serialization.IKSerializer>.FromJniHandle (_members.StaticFields.GetObjectValue ("EMPTY_SERIALIZER_ARRAY.[Lkotlinx/serialization/KSerializer;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// JNI handle of the Java class, taken from _members.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal wrapping constructor; managed code outside this assembly cannot create an
		/// instance.
		/// </summary>
		internal PluginHelperInterfacesKt (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Member table used for the static field lookup and for the class handle.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/internal/PluginHelperInterfacesKt", typeof (PluginHelperInterfacesKt));
	}
}
