/*
 * Binds the Java class kotlinx/serialization/internal/InlineClassDescriptorKt as a managed peer
 * that exposes no callable Java members, only the lookup plumbing every peer needs. Instances
 * arise only through the internal constructor, which wraps a Java reference that already exists.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Internal {
	/// <java-name>
	/// kotlinx/serialization/internal/InlineClassDescriptorKt
	/// </java-name>
	[global::Android.Runtime.Register ("kotlinx/serialization/internal/InlineClassDescriptorKt", DoNotGenerateAcw=true)]
	public sealed partial class InlineClassDescriptorKt : global::Java.Lang.Object {
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Supplies this class's own member table so inherited peer code resolves against this
			// Java class, not java.lang.Object.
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
		/// Wraps an existing reference; transfer decides whether this wrapper takes ownership of
		/// the handle.
		/// </summary>
		internal InlineClassDescriptorKt (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		/// <summary>
		/// Names the Java class once and pairs it with this managed type for runtime lookups.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("kotlinx/serialization/internal/InlineClassDescriptorKt", typeof (InlineClassDescriptorKt));
	}
}
