/*
 * Exposes the static helper methods of the Java class
 * kotlinx/serialization/encoding/Encoder$DefaultImpls as static C# methods and calls them through
 * JNI. One cached JniPeerMembers instance resolves that Java class, and each method is looked up
 * by a string key made of its name and JNI signature. Every wrapper packs its arguments into a
 * stack-allocated JNI argument array, turning a null managed object into a zero handle. It then
 * invokes the static method and, in a finally block, keeps the managed arguments alive until the
 * call has returned.
 */
using System;

namespace Kotlinx.Serialization.Encoding
{
	// Metadata.xml XPath class reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='Encoder.DefaultImpls']"
	[global::Android.Runtime.Register("kotlinx/serialization/encoding/Encoder$DefaultImpls", DoNotGenerateAcw = true)]
	public sealed class EncoderDefaultImpls : global::Java.Lang.Object
	{
		/// <summary>
		/// Every member here reads this one field: class_ref, the threshold properties and the
		/// static invocations all resolve the Java class through it. The static readonly
		/// initialiser sets it before any of them can run.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("kotlinx/serialization/encoding/Encoder$DefaultImpls", typeof (EncoderDefaultImpls));

		/// <summary>
		/// Returns the handle of the Java class object resolved by _members. The new modifier hides
		/// an inherited class_ref.
		/// </summary>
		internal static new nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning the shared _members ties instance-level JNI lookups to the same Java class
		/// that the static wrappers call.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// Reports the bound Java class handle from _members, the same handle that class_ref
		/// returns.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override nint ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Reports the managed peer type recorded in _members for this Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// Wraps an existing Java reference. The transfer value says whether the handle is left
		/// with the caller or taken over by this wrapper.
		/// </summary>
		internal EncoderDefaultImpls (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='Encoder.DefaultImpls']/method[@name='beginCollection' and count(parameter)=3 and parameter[1][@type='kotlinx.serialization.encoding.Encoder'] and parameter[2][@type='kotlinx.serialization.descriptors.SerialDescriptor'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register ("beginCollection", "(Lkotlinx/serialization/encoding/Encoder;Lkotlinx/serialization/descriptors/SerialDescriptor;I)Lkotlinx/serialization/encoding/CompositeEncoder;", "")]
		public static unsafe global::Kotlinx.Serialization.Encoding.ICompositeEncoder BeginCollection (global::Kotlinx.Serialization.Encoding.IEncoder? this_, global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? descriptor, int collectionSize)
		{
			// The key is the method name plus its JNI signature: parameters Encoder,
			// SerialDescriptor and int, returning CompositeEncoder. It must match the Java method
			// exactly, or the lookup does not find it.
			const string __id = "beginCollection.(Lkotlinx/serialization/encoding/Encoder;Lkotlinx/serialization/descriptors/SerialDescriptor;I)Lkotlinx/serialization/encoding/CompositeEncoder;";
			try {
			
				// The slot order must follow the parameter order in the signature: encoder, then
				// descriptor, then the int size.
				var __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				// A null argument becomes a zero handle, which JNI receives as Java null. The cast
				// assumes every non-null argument is backed by a Java.Lang.Object.
				__args [0] = new global::Java.Interop.JniArgumentValue ((this_ == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) this_).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue ((descriptor == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) descriptor).Handle);
				__args [2] = new global::Java.Interop.JniArgumentValue (collectionSize);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// TransferLocalRef hands the returned local reference to the wrapper that
				// GetObject yields, so it is not deleted here.
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Encoding.ICompositeEncoder> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeping the arguments reachable until this point stops the collector from
				// finalizing a wrapper and releasing its handle while the Java call still uses it.
				global::System.GC.KeepAlive (this_);
				global::System.GC.KeepAlive (descriptor);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='Encoder.DefaultImpls']/method[@name='encodeNotNullMark' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.encoding.Encoder']]"
		[global::Android.Runtime.Register ("encodeNotNullMark", "(Lkotlinx/serialization/encoding/Encoder;)V", "")]
		public static unsafe void EncodeNotNullMark (global::Kotlinx.Serialization.Encoding.IEncoder? this_)
		{
			// The key names the one-parameter void method, so only the encoder handle is passed.
			const string __id = "encodeNotNullMark.(Lkotlinx/serialization/encoding/Encoder;)V";
			try {
			
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((this_ == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) this_).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (this_);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='Encoder.DefaultImpls']/method[@name='encodeNullableSerializableValue' and count(parameter)=3 and parameter[1][@type='kotlinx.serialization.encoding.Encoder'] and parameter[2][@type='kotlinx.serialization.SerializationStrategy&lt; ? super T&gt;'] and parameter[3][@type='T?']]"
		[global::Android.Runtime.Register ("encodeNullableSerializableValue", "(Lkotlinx/serialization/encoding/Encoder;Lkotlinx/serialization/SerializationStrategy;Ljava/lang/Object;)V", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public static unsafe void EncodeNullableSerializableValue (global::Kotlinx.Serialization.Encoding.IEncoder? this_, global::Kotlinx.Serialization.ISerializationStrategy? serializer, global::Java.Lang.Object? value)
		{
			const string __id = "encodeNullableSerializableValue.(Lkotlinx/serialization/encoding/Encoder;Lkotlinx/serialization/SerializationStrategy;Ljava/lang/Object;)V";
			// The value is turned into a new local JNI reference before the call. That reference
			// belongs to this method, and the finally block deletes it.
			IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
			try {
			
				var __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue ((this_ == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) this_).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue ((serializer == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) serializer).Handle);
				__args [2] = new global::Java.Interop.JniArgumentValue (native_value);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Deleting the local reference in finally releases the handle made above even when
				// the Java call throws. KeepAlive for value still protects the managed wrapper
				// itself.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				global::System.GC.KeepAlive (this_);
				global::System.GC.KeepAlive (serializer);
				global::System.GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/class[@name='Encoder.DefaultImpls']/method[@name='encodeSerializableValue' and count(parameter)=3 and parameter[1][@type='kotlinx.serialization.encoding.Encoder'] and parameter[2][@type='kotlinx.serialization.SerializationStrategy&lt; ? super T&gt;'] and parameter[3][@type='T']]"
		[global::Android.Runtime.Register ("encodeSerializableValue", "(Lkotlinx/serialization/encoding/Encoder;Lkotlinx/serialization/SerializationStrategy;Ljava/lang/Object;)V", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public static unsafe void EncodeSerializableValue (global::Kotlinx.Serialization.Encoding.IEncoder? this_, global::Kotlinx.Serialization.ISerializationStrategy? serializer, global::Java.Lang.Object? value)
		{
			// Has the same JNI signature as EncodeNullableSerializableValue and differs only in
			// the Java method name in the key, so any difference in handling null values lies in
			// the Java methods.
			const string __id = "encodeSerializableValue.(Lkotlinx/serialization/encoding/Encoder;Lkotlinx/serialization/SerializationStrategy;Ljava/lang/Object;)V";
			IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
			try {
			
				var __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue ((this_ == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) this_).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue ((serializer == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) serializer).Handle);
				__args [2] = new global::Java.Interop.JniArgumentValue (native_value);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Local references made with ToLocalJniHandle are not released automatically while
				// control stays in managed code, so this delete is what frees the handle after
				// each call.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				global::System.GC.KeepAlive (this_);
				global::System.GC.KeepAlive (serializer);
				global::System.GC.KeepAlive (value);
			}
		}
	}
}
