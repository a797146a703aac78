/*
 * Exposes the Java JsonObjectSerializer singleton as a .NET IKSerializer. Instance reads the Java
 * INSTANCE field. Descriptor, Deserialize and Serialize each put their arguments into a stack
 * buffer, make a virtual JNI call on that object and wrap any result. The static _members table
 * names the Java class and resolves every field and method used here. Values cross the boundary as
 * untyped Java objects, so a deserialized result is typed only as Java.Lang.Object.
 */
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
#pragma warning disable CS0618 // Member or type is obsolete
#pragma warning disable CA1416 // This call site is reachable on all platforms
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Json {
	// Metadata.xml XPath class reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonObjectSerializer']"
	[global::Android.Runtime.Register ("kotlinx/serialization/json/JsonObjectSerializer", DoNotGenerateAcw=true)]
	public sealed partial class JsonObjectSerializer : global::Java.Lang.Object, global::Kotlinx.Serialization.IKSerializer {
		// Metadata.xml XPath field reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonObjectSerializer']/field[@name='INSTANCE']"
		[Register ("INSTANCE")]
		public static global::Kotlinx.Serialization.Json.JsonObjectSerializer Instance {
			get {
				// The field key is the name followed by the JNI type signature. The getter reads
				// the static field on each access and wraps the local reference it gets back.
				const string __id = "INSTANCE.Lkotlinx/serialization/json/JsonObjectSerializer;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.JsonObjectSerializer> (__v.Handle, JniHandleOwnership.TransferLocalRef);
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
			// Gives the base Java.Lang.Object the member table for this exact Java class.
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
		internal JsonObjectSerializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Shared by every instance and by the static Instance getter.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("kotlinx/serialization/json/JsonObjectSerializer", typeof (global::Kotlinx.Serialization.Json.JsonObjectSerializer));
		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonObjectSerializer']/method[@name='getDescriptor' and count(parameter)=0]"
		public unsafe global::Kotlinx.Serialization.Descriptors.ISerialDescriptor Descriptor {
			[global::Android.Runtime.Register ("getDescriptor", "()Lkotlinx/serialization/descriptors/SerialDescriptor;", "")]
			get {
				try {
					// Virtual JNI call, so whichever Java implementation of getDescriptor the
					// object has is reached; there are no arguments, hence null for the buffer.
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("getDescriptor.()Lkotlinx/serialization/descriptors/SerialDescriptor;", this, null);
					return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonObjectSerializer']/method[@name='deserialize' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.encoding.Decoder']]"
		[global::Android.Runtime.Register ("deserialize", "(Lkotlinx/serialization/encoding/Decoder;)Ljava/lang/Object;", "")]
		public unsafe global::Java.Lang.Object? Deserialize (global::Kotlinx.Serialization.Encoding.IDecoder decoder)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null decoder becomes a zero handle, which Java receives as null.
				__args [0] = new JniArgumentValue ((decoder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) decoder).Handle);
				global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("deserialize.(Lkotlinx/serialization/encoding/Decoder;)Ljava/lang/Object;", this, __args);
				// The Java signature returns Object, so the result is wrapped as a plain
				// Java.Lang.Object that owns the call's local reference.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the decoder's wrapper reachable through the call so its Java handle stays
				// valid.
				global::System.GC.KeepAlive (decoder);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonObjectSerializer']/method[@name='serialize' and count(parameter)=2 and parameter[1][@type='kotlinx.serialization.encoding.Encoder'] and parameter[2][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("serialize", "(Lkotlinx/serialization/encoding/Encoder;Ljava/lang/Object;)V", "")]
		public unsafe void Serialize (global::Kotlinx.Serialization.Encoding.IEncoder encoder, global::Java.Lang.Object? value)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((encoder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) encoder).Handle);
				// The value may be null and is then passed as a zero handle; the encoder is passed
				// the same way.
				__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				// Void variant of the virtual call, so there is no result to wrap.
				_members.InstanceMethods.InvokeAbstractVoidMethod ("serialize.(Lkotlinx/serialization/encoding/Encoder;Ljava/lang/Object;)V", this, __args);
			} finally {
				// Both wrappers are kept alive until after the call, since only their raw handles
				// went into the argument buffer.
				global::System.GC.KeepAlive (encoder);
				global::System.GC.KeepAlive (value);
			}
		}

	}
}
#pragma warning restore CA1416
#pragma warning restore CS0618
