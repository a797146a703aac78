/*
 * Exposes the Java singleton kotlinx/serialization/internal/BooleanSerializer as a
 * Java.Lang.Object that implements IKSerializer and the strategy interfaces directly. Managed code
 * obtains it through Instance and then calls Descriptor, Deserialize and Serialize. Each of these
 * forwards through the static _members table to the Java method with the registered signature.
 * Values cross the boundary typed as Java.Lang.Object, so inputs and results are Java objects
 * rather than managed bool values.
 */
using System;
using Android.Runtime;

namespace Kotlinx.Serialization.Internal {

	// Metadata.xml XPath class reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='BooleanSerializer']"
	[global::Android.Runtime.Register ("kotlinx/serialization/internal/BooleanSerializer", DoNotGenerateAcw=true)]
	public sealed class BooleanSerializer : global::Java.Lang.Object, global::Kotlinx.Serialization.IKSerializer, global::Kotlinx.Serialization.IDeserializationStrategy, global::Kotlinx.Serialization.IBaseStrategy, global::Kotlinx.Serialization.ISerializationStrategy {

		// Metadata.xml XPath field reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='BooleanSerializer']/field[@name='INSTANCE']"
		[global::Android.Runtime.Register ("INSTANCE")]
		public static global::Kotlinx.Serialization.Internal.BooleanSerializer Instance {
			get {
				// Each get reads the Java static field INSTANCE again and wraps the returned
				// reference.
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.BooleanSerializer> (_members.StaticFields.GetObjectValue ("INSTANCE.Lkotlinx/serialization/internal/BooleanSerializer;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; the class has no constructor that creates a new Java
		/// object.
		/// </summary>
		internal BooleanSerializer (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='BooleanSerializer']/method[@name='getDescriptor' and count(parameter)=0]"
		public unsafe global::Kotlinx.Serialization.Descriptors.ISerialDescriptor Descriptor {
			[global::Android.Runtime.Register ("getDescriptor", "()Lkotlinx/serialization/descriptors/SerialDescriptor;", "")]
			get  {
				const string __id = "getDescriptor.()Lkotlinx/serialization/descriptors/SerialDescriptor;";
				try {
					// No arguments are passed. The call dispatches on the Java object's class, and
					// the descriptor comes back wrapped as an ISerialDescriptor peer.
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='BooleanSerializer']/method[@name='deserialize' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.encoding.Decoder']]"
		[global::Android.Runtime.Register ("deserialize", "(Lkotlinx/serialization/encoding/Decoder;)Ljava/lang/Object;", "")]
		public unsafe global::Java.Lang.Object Deserialize (global::Kotlinx.Serialization.Encoding.IDecoder decoder)
		{
			const string __id = "deserialize.(Lkotlinx/serialization/encoding/Decoder;)Ljava/lang/Object;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// The decoder interface is cast to Java.Lang.Object to reach its handle. A null
				// decoder is sent as Java null.
				__args [0] = new global::Java.Interop.JniArgumentValue (((global::Java.Lang.Object) decoder) == null ? IntPtr.Zero : ((global::Java.Lang.Object) decoder).Handle);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// The result is wrapped only as a generic Java.Lang.Object, so any conversion to a
				// managed value is left to the caller.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (decoder);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='BooleanSerializer']/method[@name='serialize' and count(parameter)=2 and parameter[1][@type='kotlinx.serialization.encoding.Encoder'] and parameter[2][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("serialize", "(Lkotlinx/serialization/encoding/Encoder;Ljava/lang/Object;)V", "")]
		public unsafe void Serialize (global::Kotlinx.Serialization.Encoding.IEncoder encoder, global::Java.Lang.Object value)
		{
			const string __id = "serialize.(Lkotlinx/serialization/encoding/Encoder;Ljava/lang/Object;)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (((global::Java.Lang.Object) encoder) == null ? IntPtr.Zero : ((global::Java.Lang.Object) encoder).Handle);
				// encoder and value go in signature order. A null value becomes a zero handle,
				// which Java receives as null.
				__args [1] = new global::Java.Interop.JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Both wrappers stay reachable until serialize has returned, so their handles stay
				// valid for the whole call.
				global::System.GC.KeepAlive (encoder);
				global::System.GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Declared after the members that use it. As the only static field, its initializer still
		/// runs before anything reads it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members =  new global::Android.Runtime.XAPeerMembers ("kotlinx/serialization/internal/BooleanSerializer", typeof (BooleanSerializer));

	}
}
