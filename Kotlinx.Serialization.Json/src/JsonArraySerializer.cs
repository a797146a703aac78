/*
 * Exposes the Java serializer for JSON arrays as a managed IKSerializer. Instance reads the Java
 * object held in the static INSTANCE field, and Descriptor returns the serial descriptor from
 * Java. Serialize and Deserialize pass an encoder or decoder, plus a value, across to Java. Every
 * member forwards through the shared _members table and wraps Java results as managed peers; no
 * value is cached on the managed side.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Json {

	/// <java-name>
	///     kotlinx/serialization/json/JsonArraySerializer
	/// </java-name>
	[global::Android.Runtime.Register ("kotlinx/serialization/json/JsonArraySerializer", DoNotGenerateAcw=true)]
	public sealed partial class JsonArraySerializer : global::Java.Lang.Object, global::Kotlinx.Serialization.IKSerializer {
		// Metadata.xml XPath field reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonArraySerializer']/field[@name='INSTANCE']"
		[Register ("INSTANCE")]
		public static global::Kotlinx.Serialization.Json.JsonArraySerializer Instance {
			get {
				// Reads the static field on every access. GetObject with TransferLocalRef takes
				// over the returned local reference, releases it, and yields a managed peer for
				// the Java object.
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.JsonArraySerializer> (_members.StaticFields.GetObjectValue ("INSTANCE.Lkotlinx/serialization/json/JsonArraySerializer;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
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
		/// Used when a Java serializer reference is wrapped; transfer decides whether this peer
		/// releases that reference.
		/// </summary>
		internal JsonArraySerializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		
		/// <summary>
		/// Lookup table for the Java class; fields and methods are resolved by the "name.signature"
		/// strings used below.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/json/JsonArraySerializer", typeof (JsonArraySerializer));

		public unsafe global::Kotlinx.Serialization.Descriptors.ISerialDescriptor Descriptor {
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonArraySerializer']/method[@name='getDescriptor' and count(parameter)=0]"
			[Register ("getDescriptor", "()Lkotlinx/serialization/descriptors/SerialDescriptor;", "")]
			get {
				try {
					// The abstract invocation dispatches virtually on the Java object, unlike the
					// nonvirtual calls in the builder wrappers. No arguments are passed, hence
					// null.
					JniObjectReference __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getDescriptor.()Lkotlinx/serialization/descriptors/SerialDescriptor;", this, null);
					return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}
		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonArraySerializer']/method[@name='deserialize' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.encoding.Decoder']]"
		[Register ("deserialize", "(Lkotlinx/serialization/encoding/Decoder;)Ljava/lang/Object;", "")]
		public unsafe global::Java.Lang.Object Deserialize (global::Kotlinx.Serialization.Encoding.IDecoder decoder)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The cast to Java.Lang.Object requires a Java-backed decoder; any other IDecoder
				// implementation makes the cast throw InvalidCastException. A null decoder is
				// passed as a Java null.
				__args [0] = new JniArgumentValue (decoder == null ? IntPtr.Zero : ((global::Java.Lang.Object) decoder).Handle);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("deserialize.(Lkotlinx/serialization/encoding/Decoder;)Ljava/lang/Object;", this, __args);
				// The result is untyped; callers must cast the returned Java object to the array
				// type they expect.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (decoder);
			}
		}
		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonArraySerializer']/method[@name='serialize' and count(parameter)=2 and parameter[1][@type='kotlinx.serialization.encoding.Encoder'] and parameter[2][@type='java.lang.Object']]"
		[Register ("serialize", "(Lkotlinx/serialization/encoding/Encoder;Ljava/lang/Object;)V", "")]
		public unsafe void Serialize (global::Kotlinx.Serialization.Encoding.IEncoder encoder, global::Java.Lang.Object value)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (encoder == null ? IntPtr.Zero : ((global::Java.Lang.Object) encoder).Handle);
				// Each argument is converted on its own, so either may be null and is then passed
				// as a Java null.
				__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("serialize.(Lkotlinx/serialization/encoding/Encoder;Ljava/lang/Object;)V", this, __args);
			} finally {
				// Both managed objects stay reachable until Java has finished with their handles.
				global::System.GC.KeepAlive (encoder);
				global::System.GC.KeepAlive (value);
			}
		}
	}
}
