/*
 * Wraps the Kotlin singleton LongAsStringSerializer so C# code can obtain it and call its
 * descriptor, serialize and deserialize operations. The singleton is read from the Java static
 * field INSTANCE. Each operation then calls the matching Java instance method on that object
 * through the shared _members table, passing encoder, decoder and value as raw JNI handles that
 * stay reachable until the call returns.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.Text;

namespace Kotlinx.Serialization.Builtins
{
	// Metadata.xml XPath class reference: path="/api/package[@name='kotlinx.serialization.builtins']/class[@name='LongAsStringSerializer']"
	[Register ("kotlinx/serialization/builtins/LongAsStringSerializer", DoNotGenerateAcw = true)]
	public sealed partial class LongAsStringSerializer : Java.Lang.Object, IKSerializer, IDeserializationStrategy, IBaseStrategy, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable, ISerializationStrategy
	{
		/// <summary>
		/// One table serves both the static field read in Instance and the instance-method calls
		/// below, keyed by the JNI class name.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/builtins/LongAsStringSerializer", typeof (LongAsStringSerializer));

		/// <summary>
		/// Every get performs a fresh JNI static-field read and wraps the local reference it
		/// returns. Callers that use the singleton repeatedly can hold the result in a local to
		/// avoid repeated crossings.
		/// </summary>
		[Register ("INSTANCE")]
		public static LongAsStringSerializer Instance {
			get {
				const string __id = "INSTANCE.Lkotlinx/serialization/builtins/LongAsStringSerializer;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<LongAsStringSerializer> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static IntPtr class_ref {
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
		/// There is no public constructor, so instances come from Instance or from the runtime
		/// wrapping a Java reference.
		/// </summary>
		internal LongAsStringSerializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// InvokeAbstractObjectMethod calls getDescriptor on this peer's Java object. Each read is
		/// a new Java call that returns a newly wrapped descriptor reference.
		/// </summary>
		public unsafe global::Kotlinx.Serialization.Descriptors.ISerialDescriptor Descriptor {
			[Register ("getDescriptor", "()Lkotlinx/serialization/descriptors/SerialDescriptor;", "")]
			get {
				const string __id = "getDescriptor.()Lkotlinx/serialization/descriptors/SerialDescriptor;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The result comes back as a Java.Lang.Object wrapping whatever the Java method returned.
		/// No conversion to a managed numeric type happens here.
		/// </summary>
		[Register ("deserialize", "(Lkotlinx/serialization/encoding/Decoder;)Ljava/lang/Object;", "")]
		public unsafe Java.Lang.Object Deserialize (global::Kotlinx.Serialization.Encoding.IDecoder decoder)
		{
			const string __id = "deserialize.(Lkotlinx/serialization/encoding/Decoder;)Ljava/lang/Object;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((decoder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) decoder).Handle);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (decoder);
			}
		}

		[Register ("serialize", "(Lkotlinx/serialization/encoding/Encoder;Ljava/lang/Object;)V", "")]
		public unsafe void Serialize (global::Kotlinx.Serialization.Encoding.IEncoder encoder, Java.Lang.Object value)
		{
			const string __id = "serialize.(Lkotlinx/serialization/encoding/Encoder;Ljava/lang/Object;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((encoder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) encoder).Handle);
				// value is already a Java.Lang.Object, so its handle is read without a cast. Only
				// encoder needs the cast to reach its handle.
				__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : value.Handle);
				// The method returns void, so there is no result reference to wrap or take
				// ownership of.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps both wrappers reachable until the Java call has finished with their
				// handles, including when it throws.
				global::System.GC.KeepAlive (encoder);
				global::System.GC.KeepAlive (value);
			}
		}
	}
}
