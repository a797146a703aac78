/*
 * Binds a Java class whose member declared here is the static getSchemaCache method.
 * GetSchemaCache passes a Json instance's handle to that method and wraps the untyped result. No
 * wrapper instance is needed, because the call goes through the static-method side of the shared
 * _members table.
 */
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
#pragma warning disable CS0618 // Member or type is obsolete
#pragma warning disable CA1416 // This call site is reachable on all platforms
using System;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Json {
	// Metadata.xml XPath class reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonSchemaCacheKt']"
	[global::Android.Runtime.Register ("kotlinx/serialization/json/JsonSchemaCacheKt", DoNotGenerateAcw=true)]
	public sealed partial class JsonSchemaCacheKt : global::Java.Lang.Object {
		/// <summary>
		/// Class handle taken from the shared table on each access.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessage ("Trimming", "IL2026", Justification = "It is expected the binding will match the version used.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessage ("Trimming", "IL2026", Justification = "It is expected the binding will match the version used.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessage ("Trimming", "IL2026", Justification = "It is expected the binding will match the version used.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; the static method below needs no instance.
		/// </summary>
		internal JsonSchemaCacheKt (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// The static-method lookups below resolve against this class name.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("kotlinx/serialization/json/JsonSchemaCacheKt", typeof (global::Kotlinx.Serialization.Json.JsonSchemaCacheKt));
		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonSchemaCacheKt']/method[@name='getSchemaCache' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.json.Json']]"
		[global::Android.Runtime.Register ("getSchemaCache", "(Lkotlinx/serialization/json/Json;)Ljava/lang/Object;", "")]
		public static unsafe global::Java.Lang.Object? GetSchemaCache (global::Kotlinx.Serialization.Json.Json? obj)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null Json becomes a zero handle, which reaches Java as null.
				__args [0] = new JniArgumentValue ((obj == null) ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
				// StaticMethods calls on the class rather than an object, so no receiver is
				// passed; the key is the method name followed by its JNI signature.
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getSchemaCache.(Lkotlinx/serialization/json/Json;)Ljava/lang/Object;", __args);
				// The Java signature returns Object, so the result is wrapped as Java.Lang.Object
				// and owns the call's local reference.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps obj alive until the static call has returned.
				global::System.GC.KeepAlive (obj);
			}
		}

	}
}
#pragma warning restore CA1416
#pragma warning restore CS0618
