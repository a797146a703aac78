/*
 * Binds a static Java function that returns a Json instance built from an existing Json and a
 * builder callback. The C# Json method turns both arguments into JNI handles, calls the static
 * method by its name and descriptor, and wraps the returned object as Json.
 */
namespace Kotlinx.Serialization.Json {
	/// <java-name>
	/// kotlinx/serialization/json/JsonKt
	/// </java-name>
	[global::Android.Runtime.Register ("kotlinx/serialization/json/JsonKt", DoNotGenerateAcw=true)]
	public sealed partial class JsonKt : global::Java.Lang.Object {

		/// <summary>
		/// Class handle from the member table.
		/// </summary>
		internal static new nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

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

		internal JsonKt (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Member table keyed by the JNI class name; the static call below is found through it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members =		new global::Android.Runtime.XAPeerMembers ("kotlinx/serialization/json/JsonKt", typeof (JsonKt));

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonKt']/method[@name='Json' and count(parameter)=2 and parameter[1][@type='kotlinx.serialization.json.Json'] and parameter[2][@type='kotlin.jvm.functions.Function1']]"
		[global::Android.Runtime.Register ("Json", "(Lkotlinx/serialization/json/Json;Lkotlin/jvm/functions/Function1;)Lkotlinx/serialization/json/Json;", "")]
		public static unsafe global::Kotlinx.Serialization.Json.Json Json (global::Kotlinx.Serialization.Json.Json from, global::Kotlin.Jvm.Functions.IFunction1 builderAction)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				// The base Json is sent as a zero handle when null.
				__args [0] = new global::Java.Interop.JniArgumentValue ((from == null) ? global::System.IntPtr.Zero : from.Handle);
				// builderAction is cast to Java.Lang.Object to read its handle. An IFunction1
				// implementation that does not derive from Java.Lang.Object makes this cast throw
				// InvalidCastException.
				__args [1] = new global::Java.Interop.JniArgumentValue ((builderAction == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) builderAction).Handle);
				// The descriptor takes a Json and a kotlin Function1 and returns a Json.
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("Json.(Lkotlinx/serialization/json/Json;Lkotlin/jvm/functions/Function1;)Lkotlinx/serialization/json/Json;", __args);
				// Wraps the returned Json, taking ownership of its local reference.
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.Json> (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps both arguments alive until the Java call has returned.
				global::System.GC.KeepAlive (from);
				global::System.GC.KeepAlive (builderAction);
			}
		}
	}
}
