/*
 * Exposes the Java JsonPrimitiveSerializer singleton as a .NET IKSerializer. Instance reads the
 * Java INSTANCE field and wraps it. Descriptor, Deserialize and Serialize each pack their
 * arguments into a stack buffer and make a virtual JNI call on that object, then wrap any result.
 * A single static _members table, bound to the Java class name, resolves the field and all three
 * methods. Results are typed as general Java objects, so the caller must cast them to a JSON
 * primitive type.
 */
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
#pragma warning disable CS0618 // Member or type is obsolete
#pragma warning disable CA1416 // This call site is reachable on all platforms
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Json {
	// Metadata.xml XPath class reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonPrimitiveSerializer']"
	[global::Android.Runtime.Register ("kotlinx/serialization/json/JsonPrimitiveSerializer", DoNotGenerateAcw=true)]
	public sealed partial class JsonPrimitiveSerializer : global::Java.Lang.Object, global::Kotlinx.Serialization.IKSerializer {
		// Metadata.xml XPath field reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonPrimitiveSerializer']/field[@name='INSTANCE']"
		[Register ("INSTANCE")]
		public static global::Kotlinx.Serialization.Json.JsonPrimitiveSerializer Instance {
			get {
				// The key combines the field name and its JNI type; each read fetches the Java
				// field again and wraps the new local reference.
				const string __id = "INSTANCE.Lkotlinx/serialization/json/JsonPrimitiveSerializer;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.JsonPrimitiveSerializer> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessage ("Trimming", "IL2026", Justification = "It is expected the binding will match the version used.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Lets the base Java.Lang.Object resolve members against this exact Java class.
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessage ("Trimming", "IL2026", Justification = "It is expected the binding will match the version used.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Java.Lang.Object compares the runtime type against this class and ThresholdType when
			// deciding how calls on the object are dispatched.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessage ("Trimming", "IL2026", Justification = "It is expected the binding will match the version used.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; no public constructor is declared, so instances come from
		/// Instance or other JNI results.
		/// </summary>
		internal JsonPrimitiveSerializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// One table per type, shared by every instance and by the static Instance getter.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("kotlinx/serialization/json/JsonPrimitiveSerializer", typeof (global::Kotlinx.Serialization.Json.JsonPrimitiveSerializer));
		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonPrimitiveSerializer']/method[@name='getDescriptor' and count(parameter)=0]"
		public unsafe global::Kotlinx.Serialization.Descriptors.ISerialDescriptor Descriptor {
			[global::Android.Runtime.Register ("getDescriptor", "()Lkotlinx/serialization/descriptors/SerialDescriptor;", "")]
			get {
				try {
					// Virtual call with no arguments, so null stands in for the argument buffer;
					// the returned descriptor is wrapped as ISerialDescriptor.
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("getDescriptor.()Lkotlinx/serialization/descriptors/SerialDescriptor;", this, null);
					return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonPrimitiveSerializer']/method[@name='deserialize' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.encoding.Decoder']]"
		[global::Android.Runtime.Register ("deserialize", "(Lkotlinx/serialization/encoding/Decoder;)Ljava/lang/Object;", "")]
		public unsafe global::Java.Lang.Object? Deserialize (global::Kotlinx.Serialization.Encoding.IDecoder decoder)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null decoder is sent as a zero handle, which Java sees as null.
				__args [0] = new JniArgumentValue ((decoder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) decoder).Handle);
				global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("deserialize.(Lkotlinx/serialization/encoding/Decoder;)Ljava/lang/Object;", this, __args);
				// Typed as Java.Lang.Object because the Java method returns Object; the wrapper
				// takes ownership of the local reference.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the decoder wrapper reachable until Java has finished with its handle.
				global::System.GC.KeepAlive (decoder);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonPrimitiveSerializer']/method[@name='serialize' and count(parameter)=2 and parameter[1][@type='kotlinx.serialization.encoding.Encoder'] and parameter[2][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("serialize", "(Lkotlinx/serialization/encoding/Encoder;Ljava/lang/Object;)V", "")]
		public unsafe void Serialize (global::Kotlinx.Serialization.Encoding.IEncoder encoder, global::Java.Lang.Object? value)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((encoder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) encoder).Handle);
				// A null value is passed as a zero handle; the encoder handle comes first,
				// matching the JNI signature order.
				__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				// No result is returned, so nothing needs wrapping or releasing after the call.
				_members.InstanceMethods.InvokeAbstractVoidMethod ("serialize.(Lkotlinx/serialization/encoding/Encoder;Ljava/lang/Object;)V", this, __args);
			} finally {
				// Both wrappers stay alive past the call because the buffer holds only their raw
				// handles.
				global::System.GC.KeepAlive (encoder);
				global::System.GC.KeepAlive (value);
			}
		}

	}
}
#pragma warning restore CA1416
#pragma warning restore CS0618
