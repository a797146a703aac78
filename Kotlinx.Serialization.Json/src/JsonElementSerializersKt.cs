/*
 * Supplies only the JNI plumbing for a Java class: a class handle, the member table and the
 * wrapping constructor. No methods or fields of that class are exposed to C#.
 */
namespace Kotlinx.Serialization.Json {
	/// <java-name>
	/// kotlinx/serialization/json/JsonElementSerializersKt
	/// </java-name>
	[global::Android.Runtime.Register ("kotlinx/serialization/json/JsonElementSerializersKt", DoNotGenerateAcw=true)]
	public sealed partial class JsonElementSerializersKt : global::Java.Lang.Object {

		/// <summary>
		/// Class handle resolved through _members.
		/// </summary>
		internal static new nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Member table for the runtime.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}


		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer says whether the wrapper owns it.
		/// </summary>
		internal JsonElementSerializersKt (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Keyed by the JNI class name and this managed type.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members =		new global::Android.Runtime.XAPeerMembers ("kotlinx/serialization/json/JsonElementSerializersKt", typeof (JsonElementSerializersKt));
	}
}
