/*
 * Gives the runtime a concrete JsonPrimitive type it can create when a Java JsonPrimitive object
 * must be wrapped, since the base class is abstract. The Content and IsString overrides call the
 * Java getters virtually, so whichever Java subclass the object really is supplies the answer. The
 * results are converted to a .NET string and a bool.
 */
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
#pragma warning disable CS0618 // Member or type is obsolete
#pragma warning disable CA1416 // This call site is reachable on all platforms
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Json {
	// Metadata.xml XPath class reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonPrimitive']"
	[global::Android.Runtime.Register ("kotlinx/serialization/json/JsonPrimitive", DoNotGenerateAcw=true)]
	internal class JsonPrimitiveInvoker : JsonPrimitive {

		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessage ("Trimming", "IL2026", Justification = "It is expected the binding will match the version used.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Uses the invoker's own table, whose managed type is JsonPrimitiveInvoker rather than
			// the abstract base.
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessage ("Trimming", "IL2026", Justification = "It is expected the binding will match the version used.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonPrimitive']/method[@name='getContent' and count(parameter)=0]"
		public override unsafe string? Content {
			[global::Android.Runtime.Register ("getContent", "()Ljava/lang/String;", "GetGetContentHandler")]
			get  {
				const string __id = "getContent.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					// GetString copies the Java string into a .NET string; TransferLocalRef lets
					// it delete the call's local reference afterwards.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonPrimitive']/method[@name='isString' and count(parameter)=0]"
		public override unsafe bool IsString {
			[global::Android.Runtime.Register ("isString", "()Z", "GetIsStringHandler")]
			get  {
				const string __id = "isString.()Z";
				try {
					// Booleans come back by value, so there is no reference to release.
					bool __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}
		/// <summary>
		/// Names the same Java class as the base table but records the invoker as the managed type,
		/// which ThresholdType then reports.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("kotlinx/serialization/json/JsonPrimitive", typeof (JsonPrimitiveInvoker));

		/// <summary>
		/// Takes an existing handle; this wrapper never creates a Java object itself.
		/// </summary>
		public JsonPrimitiveInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}
	}
}
#pragma warning restore CA1416
#pragma warning restore CS0618
