// Binding of kotlinx.serialization's ListLikeSerializer and PrimitiveArraySerializer (calls into Java go through stubs/Android).
using System;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Internal {
	[global::Android.Runtime.Register ("kotlinx/serialization/internal/ListLikeSerializer", DoNotGenerateAcw=true)]
	public abstract class ListLikeSerializer : global::Kotlinx.Serialization.Internal.AbstractCollectionSerializer {
		/// <summary>
		/// ListLikeSerializer has its own member table, so the calls in this class resolve against
		/// the Java ListLikeSerializer class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/internal/ListLikeSerializer", typeof (ListLikeSerializer));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected ListLikeSerializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Abstract: places element at index into the collection passed as _this_insert; a managed
		/// subclass must override it, and Java reaches that override through the named connector.
		/// </summary>
		[Register ("insert", "(Ljava/lang/Object;ILjava/lang/Object;)V", "GetInsert_Ljava_lang_Object_ILjava_lang_Object_Handler")]
		protected abstract void Insert (global::Java.Lang.Object _this_insert, int index, global::Java.Lang.Object element);

		[Register ("serialize", "(Lkotlinx/serialization/encoding/Encoder;Ljava/lang/Object;)V", "GetSerialize_Lkotlinx_serialization_encoding_Encoder_Ljava_lang_Object_Handler")]
		public override unsafe void Serialize (global::Kotlinx.Serialization.Encoding.IEncoder encoder, global::Java.Lang.Object value)
		{
			const string __id = "serialize.(Lkotlinx/serialization/encoding/Encoder;Ljava/lang/Object;)V";
			// ToLocalJniHandle turns value into a new local JNI reference; this method owns that
			// reference and must delete it.
			IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// encoder is cast to Java.Lang.Object to get its Handle, so an IEncoder that does
				// not derive from Java.Lang.Object throws InvalidCastException here.
				__args [0] = new JniArgumentValue ((encoder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) encoder).Handle);
				__args [1] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Runs in finally, so the local reference is deleted even when the Java call
				// throws; repeated calls then do not fill the thread's table of local references.
				JNIEnv.DeleteLocalRef (native_value);
				// KeepAlive keeps encoder and value reachable until the Java call has returned, so
				// their managed peers cannot be collected while Java still uses the handles.
				global::System.GC.KeepAlive (encoder);
				global::System.GC.KeepAlive (value);
			}
		}
	}

	[global::Android.Runtime.Register ("kotlinx/serialization/internal/PrimitiveArraySerializer", DoNotGenerateAcw=true)]
	public abstract class PrimitiveArraySerializer : global::Kotlinx.Serialization.Internal.ListLikeSerializer {
		/// <summary>
		/// This class keeps its own member table, so its nonvirtual calls bind to
		/// PrimitiveArraySerializer's Java methods and not to ListLikeSerializer's.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/internal/PrimitiveArraySerializer", typeof (PrimitiveArraySerializer));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected PrimitiveArraySerializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Empty, ReadElement and WriteContent have no managed body here; a concrete subclass must
		/// supply all three.
		/// </summary>
		[Register ("empty", "()Ljava/lang/Object;", "GetEmptyHandler")]
		protected abstract global::Java.Lang.Object Empty ();

		/// <summary>
		/// The element index, the builder object and the checkIndex flag are passed to the Java
		/// method unchanged, with checkIndex as a Java boolean.
		/// </summary>
		[Register ("readElement", "(Lkotlinx/serialization/encoding/CompositeDecoder;ILjava/lang/Object;Z)V", "GetReadElement_Lkotlinx_serialization_encoding_CompositeDecoder_ILjava_lang_Object_ZHandler")]
		protected abstract void ReadElement (global::Kotlinx.Serialization.Encoding.ICompositeDecoder decoder, int index, global::Java.Lang.Object builder, bool checkIndex);

		[Register ("writeContent", "(Lkotlinx/serialization/encoding/CompositeEncoder;Ljava/lang/Object;I)V", "GetWriteContent_Lkotlinx_serialization_encoding_CompositeEncoder_Ljava_lang_Object_IHandler")]
		protected abstract void WriteContent (global::Kotlinx.Serialization.Encoding.ICompositeEncoder encoder, global::Java.Lang.Object content, int size);

		/// <summary>
		/// A sealed override, so subclasses cannot replace it; a nonvirtual call always runs
		/// PrimitiveArraySerializer's own Java collectionIterator.
		/// </summary>
		[Register ("collectionIterator", "(Ljava/lang/Object;)Ljava/util/Iterator;", "")]
		protected sealed override unsafe global::Java.Util.IIterator CollectionIterator (global::Java.Lang.Object p0)
		{
			const string __id = "collectionIterator.(Ljava/lang/Object;)Ljava/util/Iterator;";
			// p0 becomes a local reference owned by this method and is released in finally,
			// whether or not the call succeeds.
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				// The returned iterator's local reference is handed to GetObject and wrapped as
				// IIterator.
				return global::Java.Lang.Object.GetObject<global::Java.Util.IIterator> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// A sealed getter with a nonvirtual call: it always returns the result of this class's
		/// Java getDescriptor, whatever subclass the object belongs to.
		/// </summary>
		public sealed override unsafe global::Kotlinx.Serialization.Descriptors.ISerialDescriptor Descriptor {
			[Register ("getDescriptor", "()Lkotlinx/serialization/descriptors/SerialDescriptor;", "")]
			get {
				const string __id = "getDescriptor.()Lkotlinx/serialization/descriptors/SerialDescriptor;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
