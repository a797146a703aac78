/*
 * Wraps a JVM class that has no bound members here, only the peer plumbing shared by every
 * binding; it lets the runtime map Java instances of that class to a managed type. The
 * JavaTypeParameters attribute records the Java type parameter names T, R1 and R2, while the C#
 * class itself is not generic, so none of them appears in its signature.
 */
using System;
using Android.Runtime;

namespace Kotlinx.Serialization.Json.Internal {
	// Metadata.xml XPath class reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='WriteModeKt']"
	[global::Android.Runtime.Register ("kotlinx/serialization/json/internal/WriteModeKt", DoNotGenerateAcw=true)]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T","R1","R2"})]
	public sealed class WriteModeKt : global::Java.Lang.Object {
		// Single lookup table for this class's JNI name, shared by every member below.
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/json/internal/WriteModeKt", typeof (WriteModeKt));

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

		// Internal constructor only, so code outside this assembly cannot create instances; the
		// runtime uses it to wrap existing Java references.
		internal WriteModeKt (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}
	}
}
