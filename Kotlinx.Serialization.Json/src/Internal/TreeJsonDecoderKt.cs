/*
 * Wraps a JVM class that has no bound methods, fields or public constructors here; it exists so
 * the runtime can map the Java type to a managed one and hold references to its instances.
 */
using System;
using Android.Runtime;

namespace Kotlinx.Serialization.Json.Internal {
	// Metadata.xml XPath class reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='TreeJsonDecoderKt']"
	[global::Android.Runtime.Register ("kotlinx/serialization/json/internal/TreeJsonDecoderKt", DoNotGenerateAcw=true)]
	public sealed class TreeJsonDecoderKt : global::Java.Lang.Object {
		/// <summary>
		/// Keyed by the JNI class name; a mismatch with the JVM class only surfaces at run time,
		/// when a member first resolves the class.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/json/internal/TreeJsonDecoderKt", typeof (TreeJsonDecoderKt));

		internal static new IntPtr class_ref {
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1806:Do not ignore method results", Justification = "Removing that line would break builds. "), global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1807:Avoid unused local variables", Justification = "Removing that line would break builds. ")]
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report to the Java.Lang.Object base which Java class
		/// and managed type this binding represents.
		/// </summary>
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
		/// Internal, so only the runtime and this assembly can wrap an existing reference; transfer
		/// states whether the wrapper takes ownership of it.
		/// </summary>
		internal TreeJsonDecoderKt (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}
	}
}
