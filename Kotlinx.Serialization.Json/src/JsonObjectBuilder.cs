/*
 * Wraps the Java JsonObjectBuilder so .NET code can call its put method. Put turns the key into a
 * Java string, passes it and the element's handle through JNI, and wraps whatever element Java
 * hands back. All members share the static _members table, which names the Java class and resolves
 * its methods. Instances here are made from existing Java references.
 */
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
#pragma warning disable CS0618 // Member or type is obsolete
#pragma warning disable CA1416 // This call site is reachable on all platforms
using System;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Json {
	// Metadata.xml XPath class reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonObjectBuilder']"
	[global::Android.Runtime.Register ("kotlinx/serialization/json/JsonObjectBuilder", DoNotGenerateAcw=true)]
	public sealed partial class JsonObjectBuilder : global::Java.Lang.Object {
		/// <summary>
		/// Class handle taken from the shared table; it is read on each access, not stored in the
		/// wrapper.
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
		/// Wraps an existing Java object; transfer says whether the wrapper takes over, copies or
		/// leaves the given reference.
		/// </summary>
		internal JsonObjectBuilder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Created once per type and shared by every instance; the JNI class name must match the
		/// Java class exactly for any lookup through it to resolve.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("kotlinx/serialization/json/JsonObjectBuilder", typeof (global::Kotlinx.Serialization.Json.JsonObjectBuilder));
		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonObjectBuilder']/method[@name='put' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='kotlinx.serialization.json.JsonElement']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Lkotlinx/serialization/json/JsonElement;)Lkotlinx/serialization/json/JsonElement;", "")]
		public unsafe global::Kotlinx.Serialization.Json.JsonElement? Put (string? key, global::Kotlinx.Serialization.Json.JsonElement? element)
		{
			// Creates a Java string local reference for the key; the finally block deletes it even
			// if put throws.
			IntPtr native_key = JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((element == null) ? IntPtr.Zero : ((global::Java.Lang.Object) element).Handle);
				// Non-virtual call to Java put; the member string, the name followed by the JNI
				// signature, is the key used to find the method ID.
				global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("put.(Ljava/lang/String;Lkotlinx/serialization/json/JsonElement;)Lkotlinx/serialization/json/JsonElement;", this, __args);
				// TransferLocalRef hands the result's local reference to the wrapper, so it needs
				// no separate delete here.
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.JsonElement> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the element wrapper reachable until the call returns, so collection cannot
				// release its Java handle while Java is using it.
				global::System.GC.KeepAlive (element);
				JNIEnv.DeleteLocalRef (native_key);
			}
		}

	}
}
#pragma warning restore CA1416
#pragma warning restore CS0618
