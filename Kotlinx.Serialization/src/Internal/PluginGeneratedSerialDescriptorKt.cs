/*
 * Wraps the Java class PluginGeneratedSerialDescriptorKt with only the peer plumbing and no bound
 * members, so managed code can hold a reference to that class or to an object of it, but cannot
 * call anything on it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Internal {
	[global::Android.Runtime.Register ("kotlinx/serialization/internal/PluginGeneratedSerialDescriptorKt", DoNotGenerateAcw=true)]
	public sealed class PluginGeneratedSerialDescriptorKt : global::Java.Lang.Object {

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
		/// Internal, so only the runtime and this assembly can wrap an existing Java reference;
		/// there is no public constructor.
		/// </summary>
		internal PluginGeneratedSerialDescriptorKt (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Pairs the Java class name with this managed type for all lookups above.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/internal/PluginGeneratedSerialDescriptorKt", typeof (PluginGeneratedSerialDescriptorKt));
	}
}
