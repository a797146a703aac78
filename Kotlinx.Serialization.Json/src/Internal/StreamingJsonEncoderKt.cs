/*
 * Wraps a JVM class holding a static helper that tests whether a serial descriptor describes an
 * unsigned number. All calls go through one shared JniPeerMembers table that resolves the Java
 * class and its method IDs, and the single static method passes the descriptor's JNI handle and
 * returns the JVM's boolean.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Json.Internal {
	// Metadata.xml XPath class reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='StreamingJsonEncoderKt']"
	[global::Android.Runtime.Register ("kotlinx/serialization/json/internal/StreamingJsonEncoderKt", DoNotGenerateAcw=true)]
	public sealed class StreamingJsonEncoderKt : global::Java.Lang.Object {
		/// <summary>
		/// Keyed by the JNI class name, so a mismatch with the JVM class breaks every lookup at run
		/// time rather than at build time.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/json/internal/StreamingJsonEncoderKt", typeof (StreamingJsonEncoderKt));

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
		/// Used by the runtime to wrap an existing Java object; transfer decides whether this
		/// wrapper takes over the given reference.
		/// </summary>
		internal StreamingJsonEncoderKt (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='StreamingJsonEncoderKt']/method[@name='isUnsignedNumber' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor']]"
		[global::Android.Runtime.Register ("isUnsignedNumber", "(Lkotlinx/serialization/descriptors/SerialDescriptor;)Z", "")]
		public static unsafe bool IsUnsignedNumber (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? obj)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null descriptor becomes IntPtr.Zero, a Java null; a non-null one must derive
				// from Java.Lang.Object or the cast throws InvalidCastException.
				__args [0] = new JniArgumentValue ((obj == null) ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
				// The member key is the method name, a dot, then the JNI signature; the trailing Z
				// marks a boolean return.
				var __rm = _members.StaticMethods.InvokeBooleanMethod ("isUnsignedNumber.(Lkotlinx/serialization/descriptors/SerialDescriptor;)Z", __args);
				return __rm;
			} finally {
				// Keeps obj reachable until the JVM call has returned, so its peer cannot be
				// collected and its handle freed while still in use.
				global::System.GC.KeepAlive (obj);
			}
		}
	}
}
