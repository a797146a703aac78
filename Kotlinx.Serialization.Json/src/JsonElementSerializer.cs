/*
 * Binds a Java singleton that implements the kotlinx KSerializer interface, so C# can pass it
 * wherever an IKSerializer is expected. The shared instance is read from the Java INSTANCE field.
 * The descriptor, Deserialize and Serialize each forward to that Java object through virtual JNI
 * dispatch. Values cross the boundary as plain Java.Lang.Object, so callers cast the result of
 * Deserialize themselves.
 */
namespace Kotlinx.Serialization.Json {
	/// <java-name>
	/// kotlinx/serialization/json/JsonElementSerializer
	/// </java-name>
	[global::Android.Runtime.Register ("kotlinx/serialization/json/JsonElementSerializer", DoNotGenerateAcw=true)]
	public sealed partial class JsonElementSerializer : global::Java.Lang.Object, global::Kotlinx.Serialization.IKSerializer {


		// Metadata.xml XPath field reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonElementSerializer']/field[@name='INSTANCE']"
		[global::Android.Runtime.Register ("INSTANCE")]
		public static global::Kotlinx.Serialization.Json.JsonElementSerializer Instance {
			// Each get reads the static INSTANCE field again through JNI and wraps the returned
			// local reference, handing ownership of it to the wrapper.
			get {
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.JsonElementSerializer> (_members.StaticFields.GetObjectValue ("INSTANCE.Lkotlinx/serialization/json/JsonElementSerializer;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}
		/// <summary>
		/// JNI class handle taken from the member table.
		/// </summary>
		internal static new nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Member table for the binding runtime, hidden from editors and debugger views.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}


		/// <summary>
		/// Class handle used by the base type as this binding's reference point.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type paired with ThresholdClass.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer decides who owns it.
		/// </summary>
		internal JsonElementSerializer (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}


		/// <summary>
		/// Per-type lookup table for the instance methods and the INSTANCE field, keyed by
		/// "name.descriptor" strings.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members =		new global::Android.Runtime.XAPeerMembers ("kotlinx/serialization/json/JsonElementSerializer", typeof (JsonElementSerializer));
		public unsafe global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? Descriptor {
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonElementSerializer']/method[@name='getDescriptor' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getDescriptor", "()Lkotlinx/serialization/descriptors/SerialDescriptor;", "")]
			get {
				// Lookup key for a method with no parameters that returns a SerialDescriptor.
				const string __id = "getDescriptor.()Lkotlinx/serialization/descriptors/SerialDescriptor;";
				try {
					// InvokeAbstractObjectMethod dispatches on the Java object's actual class. The
					// null argument pointer stands for an empty argument list.
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					// Wrapped as the ISerialDescriptor interface, taking the returned local
					// reference.
					return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonElementSerializer']/method[@name='deserialize' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.encoding.Decoder']]"
		[global::Android.Runtime.Register ("deserialize", "(Lkotlinx/serialization/encoding/Decoder;)Ljava/lang/Object;", "")]
		public unsafe global::Java.Lang.Object? Deserialize (global::Kotlinx.Serialization.Encoding.IDecoder decoder)
		{
			const string __id = "deserialize.(Lkotlinx/serialization/encoding/Decoder;)Ljava/lang/Object;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// The decoder is cast to Java.Lang.Object to reach its handle. An IDecoder
				// implementation that does not derive from Java.Lang.Object therefore makes this
				// cast throw InvalidCastException. A null decoder is sent as a zero handle.
				__args [0] = new global::Java.Interop.JniArgumentValue ((decoder == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) decoder).Handle);
				global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// The Java method returns Object, so the result comes back as a plain
				// Java.Lang.Object.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (decoder);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonElementSerializer']/method[@name='serialize' and count(parameter)=2 and parameter[1][@type='kotlinx.serialization.encoding.Encoder'] and parameter[2][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("serialize", "(Lkotlinx/serialization/encoding/Encoder;Ljava/lang/Object;)V", "")]
		public unsafe void Serialize (global::Kotlinx.Serialization.Encoding.IEncoder encoder, global::Java.Lang.Object? value)
		{
			const string __id = "serialize.(Lkotlinx/serialization/encoding/Encoder;Ljava/lang/Object;)V";
			try {
				// Two slots, encoder then value, in the order of the descriptor.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue ((encoder == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) encoder).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue ((value == null) ? global::System.IntPtr.Zero : value.Handle);
				// No result is read, matching V (void) in the descriptor.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Both arguments stay reachable until the call returns, even if it throws.
				global::System.GC.KeepAlive (encoder);
				global::System.GC.KeepAlive (value);
			}
		}

	}
}
