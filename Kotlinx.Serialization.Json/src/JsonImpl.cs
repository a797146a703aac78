/*
 * Binds a concrete subclass of Json so C# can create it from a JsonConfiguration and an optional
 * SerializersModule. The public constructor builds the Java object in two JNI steps: first the
 * object is allocated for the managed type, then the Java constructor runs. The handle is attached
 * to this wrapper between the two steps.
 */
namespace Kotlinx.Serialization.Json {
	/// <java-name>
	/// kotlinx/serialization/json/JsonImpl
	/// </java-name>
	[global::Android.Runtime.Register ("kotlinx/serialization/json/JsonImpl", DoNotGenerateAcw=true)]
	public sealed partial class JsonImpl : global::Kotlinx.Serialization.Json.Json {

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

		/// <summary>
		/// Wraps an existing Java reference; transfer decides ownership.
		/// </summary>
		internal JsonImpl (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Member table used to find the Java constructor by its descriptor.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members =		new global::Android.Runtime.XAPeerMembers ("kotlinx/serialization/json/JsonImpl", typeof (JsonImpl));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonImpl']/constructor[@name='JsonImpl' and count(parameter)=2 and parameter[1][@type='kotlinx.serialization.json.JsonConfiguration'] and parameter[2][@type='kotlinx.serialization.modules.SerializersModule']]"
		[global::Android.Runtime.Register (".ctor", "(Lkotlinx/serialization/json/JsonConfiguration;Lkotlinx/serialization/modules/SerializersModule;)V", "")]
		public unsafe JsonImpl (global::Kotlinx.Serialization.Json.JsonConfiguration configuration, global::Kotlinx.Serialization.Modules.SerializersModule? module) : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor starts with a zero handle. A non-zero handle here means a Java
			// peer is already attached to this wrapper, so no second Java object is created.
			if (Handle != global::System.IntPtr.Zero)
				return;

			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				// The configuration is sent as a zero handle when null.
				__args [0] = new global::Java.Interop.JniArgumentValue ((configuration == null) ? global::System.IntPtr.Zero : configuration.Handle);
				// The module is cast to Java.Lang.Object to read its handle. A null module is sent
				// as a zero handle, which the nullable parameter allows.
				__args [1] = new global::Java.Interop.JniArgumentValue ((module == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) module).Handle);
				// The runtime type is passed so the allocated Java object matches the managed
				// type. The descriptor names both constructor parameters.
				global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.StartCreateInstance ("(Lkotlinx/serialization/json/JsonConfiguration;Lkotlinx/serialization/modules/SerializersModule;)V", ((global::System.Object) this).GetType (), __args);
				// The handle must be set before FinishCreateInstance, which runs the Java
				// constructor on this object's handle.
				SetHandle (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lkotlinx/serialization/json/JsonConfiguration;Lkotlinx/serialization/modules/SerializersModule;)V", this, __args);
			} finally {
				// Both arguments stay reachable until construction has finished or failed.
				global::System.GC.KeepAlive (configuration);
				global::System.GC.KeepAlive (module);
			}
		}
	}
}
