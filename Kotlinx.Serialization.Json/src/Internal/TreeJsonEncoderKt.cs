/*
 * Wraps a JVM class whose only bound member is a string constant; the rest is the peer plumbing
 * every binding carries, sharing one JniPeerMembers table. The constant is compiled into this
 * assembly as a literal, so reading it never touches the JVM, and code that uses it gets the value
 * fixed at its own build time.
 */
using System;
using Android.Runtime;

namespace Kotlinx.Serialization.Json.Internal {
	// Metadata.xml XPath class reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='TreeJsonEncoderKt']"
	[global::Android.Runtime.Register ("kotlinx/serialization/json/internal/TreeJsonEncoderKt", DoNotGenerateAcw=true)]
	public sealed class TreeJsonEncoderKt : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='TreeJsonEncoderKt']/field[@name='PRIMITIVE_TAG']"
		[global::Android.Runtime.Register ("PRIMITIVE_TAG")]
		public const string PrimitiveTag = (string) @"primitive";

		/// <summary>
		/// Resolves the Java class only when a member first needs it; the constant above needs no
		/// lookup at all.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/json/internal/TreeJsonEncoderKt", typeof (TreeJsonEncoderKt));

		internal static new IntPtr class_ref {
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1806:Do not ignore method results", Justification = "Removing that line would break builds. "), global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1807:Avoid unused local variables", Justification = "Removing that line would break builds. ")]
			get {
				// Returns the raw JNI class handle, which stays owned by the peer members table
				// and must not be deleted by callers.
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
		/// Wraps an existing Java reference; with no public constructor, C# code outside this
		/// assembly cannot create instances.
		/// </summary>
		internal TreeJsonEncoderKt (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}
	}
}
