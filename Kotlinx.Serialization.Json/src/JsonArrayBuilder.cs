/*
 * Wraps the Java class kotlinx/serialization/json/JsonArrayBuilder so managed code can append
 * elements to a JSON array while it is being built. Every call goes through the static _members
 * table, which resolves the Java class and looks up methods by name and signature. The constructor
 * shown only wraps a Java reference that already exists.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Json {

	/// <summary>
	///     <para>Builder class for <c>JsonArray</c>.</para>
	/// </summary>
	/// <java-name>
	///     kotlinx/serialization/json/JsonArrayBuilder
	/// </java-name>
	[global::Android.Runtime.Register ("kotlinx/serialization/json/JsonArrayBuilder", DoNotGenerateAcw=true)]
	public sealed partial class JsonArrayBuilder : global::Java.Lang.Object {
		/// <summary>
		/// Raw JNI handle of the bound Java class, read from the shared peer-member table.
		/// </summary>
		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java reference obtained elsewhere; transfer decides whether this peer takes over
		/// that reference and later releases it.
		/// </summary>
		internal JsonArrayBuilder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// One table per type, keyed by the JNI class name; Add finds its Java method here by the
		/// "name.signature" string.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/json/JsonArrayBuilder", typeof (JsonArrayBuilder));

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonArrayBuilder']/method[@name='add' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.json.JsonElement']]"
		[Register ("add", "(Lkotlinx/serialization/json/JsonElement;)Z", "")]
		public unsafe bool Add (global::Kotlinx.Serialization.Json.JsonElement element)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null element is passed to Java as a null reference; otherwise the peer's
				// existing JNI handle is passed.
				__args [0] = new JniArgumentValue (element == null ? IntPtr.Zero : ((global::Java.Lang.Object) element).Handle);
				var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("add.(Lkotlinx/serialization/json/JsonElement;)Z", this, __args);
				return __rm;
			} finally {
				// Keeps the managed element reachable until the Java call returns, so its handle
				// stays valid for the whole call.
				global::System.GC.KeepAlive (element);
			}
		}
	}
}
