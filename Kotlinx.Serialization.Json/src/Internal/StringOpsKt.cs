/*
 * Binds a JVM class as a plain peer with no callable members, so from C# it offers only type
 * identity and handle plumbing through the shared JniPeerMembers table.
 */
using System;
using Android.Runtime;

namespace Kotlinx.Serialization.Json.Internal {
	// Metadata.xml XPath class reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='StringOpsKt']"
	[global::Android.Runtime.Register ("kotlinx/serialization/json/internal/StringOpsKt", DoNotGenerateAcw=true)]
	public sealed class StringOpsKt : global::Java.Lang.Object {
		/// <summary>
		/// Resolves the Java class by its JNI name the first time a member needs it and keeps the
		/// result for later calls.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/json/internal/StringOpsKt", typeof (StringOpsKt));

		/// <summary>
		/// Returns the raw JNI handle of the Java class, hiding the base class's member of the same
		/// name through new.
		/// </summary>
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

		/// <summary>
		/// The only constructor takes an existing reference, so the runtime can wrap Java instances
		/// but code outside this assembly cannot create new ones.
		/// </summary>
		internal StringOpsKt (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}
	}
}
