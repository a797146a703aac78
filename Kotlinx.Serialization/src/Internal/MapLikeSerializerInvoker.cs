/*
 * Wraps a Java object whose class extends MapLikeSerializer but has no managed binding, and passes
 * each abstract member on to that object's own Java implementation. Every forwarding member works
 * the same way. It turns object arguments into fresh local references and packs them, with any int
 * arguments, into a stack array in signature order. It then calls an InvokeAbstract method on the
 * static _members table, which finds the Java method by its name-and-signature key. Returned
 * object references are wrapped with TransferLocalRef, and each argument's local reference is
 * deleted in a finally block, so it is freed even when Java throws.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Internal {
	/// <summary>
	/// Lets the runtime wrap a Java instance whose concrete class has no managed binding.
	/// MapLikeSerializer is abstract and cannot be instantiated itself.
	/// </summary>
	[global::Android.Runtime.Register ("kotlinx/serialization/internal/MapLikeSerializer", DoNotGenerateAcw=true)]
	internal class MapLikeSerializerInvoker : global::Kotlinx.Serialization.Internal.MapLikeSerializer {
		/// <summary>
		/// Only wraps an existing handle. This type never creates a Java object.
		/// </summary>
		public MapLikeSerializerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// Returning the invoker's own table means that code asking this instance for its peer
		/// members gets the table keyed to MapLikeSerializerInvoker, not the base class's table.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1508:Avoid dead conditional code", Justification = "Is non-null in constructor chain; removing check would break the constructor chain.")]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass is not overridden here. The inherited value refers to the same Java
		/// class, because both member tables are built from the same class name.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1508:Avoid dead conditional code", Justification = "Is non-null in constructor chain; removing check would break the constructor chain.")]
		protected override global::System.Type ThresholdType {
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// These members are keyed to this type so that ThresholdType reports the invoker, while
		/// lookups still target the same Java class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/internal/MapLikeSerializer", typeof (MapLikeSerializerInvoker));

		/// <summary>
		/// Descriptor is abstract in Java, so the invoker forwards it to the wrapped object's
		/// implementation.
		/// </summary>
		public override unsafe global::Kotlinx.Serialization.Descriptors.ISerialDescriptor Descriptor {
			[Register ("getDescriptor", "()Lkotlinx/serialization/descriptors/SerialDescriptor;", "GetGetDescriptorHandler")]
			get {
				// The key joins the Java method name and its JNI signature with a dot. The lookup
				// only succeeds when both parts match the Java class exactly.
				const string __id = "getDescriptor.()Lkotlinx/serialization/descriptors/SerialDescriptor;";
				try {
					// An abstract invocation dispatches to the implementation of whatever Java
					// subclass the wrapped object really is.
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}

		/// <summary>
		/// The attribute repeats the base declaration's Java name, signature and handler name, so
		/// this override and the abstract member map to the same Java method.
		/// </summary>
		[global::Android.Runtime.Register ("insertKeyValuePair", "(Ljava/util/Map;ILjava/lang/Object;Ljava/lang/Object;)V", "GetInsertKeyValuePair_Ljava_util_Map_ILjava_lang_Object_Ljava_lang_Object_Handler")]
		protected override unsafe void InsertKeyValuePair (global::Java.Lang.Object? p0, int index, global::Java.Lang.Object? key, global::Java.Lang.Object? value)
		{
			const string __id = "insertKeyValuePair.(Ljava/util/Map;ILjava/lang/Object;Ljava/lang/Object;)V";
			// Each object argument gets its own local reference here, and the finally block below
			// releases each of them.
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			IntPtr native_key = JNIEnv.ToLocalJniHandle (key);
			IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
			try {
				// The four slots must follow the Java signature order: map, int index, key, value.
				// Any other order would pass values to the wrong Java parameters.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (index);
				__args [2] = new JniArgumentValue (native_key);
				__args [3] = new JniArgumentValue (native_value);
				// Dispatches to insertKeyValuePair as the wrapped object's real Java class
				// implements it.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// These run after the call whether it returns or throws, so all three references
				// are released either way.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_key);
				JNIEnv.DeleteLocalRef (native_value);
				GC.KeepAlive (p0);
				GC.KeepAlive (key);
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Builder and the hooks after it forward the abstract collection-serializer callbacks to
		/// the Java object in the same way.
		/// </summary>
		[global::Android.Runtime.Register ("builder", "()Ljava/lang/Object;", "GetBuilderHandler")]
		protected override unsafe global::Java.Lang.Object Builder ()
		{
			// builder takes no arguments, so there is no local reference to release and the
			// finally block stays empty.
			const string __id = "builder.()Ljava/lang/Object;";
			try {
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// The wrapper owns the returned local reference. The ! asserts a non-null result
				// without checking it.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
			}
		}

		[global::Android.Runtime.Register ("builderSize", "(Ljava/lang/Object;)I", "GetBuilderSize_Ljava_lang_Object_Handler")]
		protected override unsafe int BuilderSize (global::Java.Lang.Object? p0)
		{
			const string __id = "builderSize.(Ljava/lang/Object;)I";
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The builder object is the only argument, passed as its local reference.
				__args [0] = new JniArgumentValue (native_p0);
				// An int result needs no reference handling, so only the argument's local
				// reference is released.
				int __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// KeepAlive runs after DeleteLocalRef, so the wrapper for p0 stays reachable until
				// the Java call has returned.
				GC.KeepAlive (p0);
			}
		}

		[global::Android.Runtime.Register ("checkCapacity", "(Ljava/lang/Object;I)V", "GetCheckCapacity_Ljava_lang_Object_IHandler")]
		protected override unsafe void CheckCapacity (global::Java.Lang.Object? p0, int size)
		{
			const string __id = "checkCapacity.(Ljava/lang/Object;I)V";
			// Each call creates a new local reference for p0 and frees it in the finally block, so
			// calls made in a loop do not accumulate references.
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				// size is passed by value as a JNI int and needs no cleanup.
				__args [1] = new JniArgumentValue (size);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				GC.KeepAlive (p0);
			}
		}

		[global::Android.Runtime.Register ("collectionIterator", "(Ljava/lang/Object;)Ljava/util/Iterator;", "GetCollectionIterator_Ljava_lang_Object_Handler")]
		protected override unsafe global::Java.Util.IIterator CollectionIterator (global::Java.Lang.Object? p0)
		{
			const string __id = "collectionIterator.(Ljava/lang/Object;)Ljava/util/Iterator;";
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// The returned reference is wrapped as an IIterator, so managed callers walk the
				// Java iterator through that interface.
				return global::Java.Lang.Object.GetObject<global::Java.Util.IIterator> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				GC.KeepAlive (p0);
			}
		}

		[global::Android.Runtime.Register ("collectionSize", "(Ljava/lang/Object;)I", "GetCollectionSize_Ljava_lang_Object_Handler")]
		protected override unsafe int CollectionSize (global::Java.Lang.Object? p0)
		{
			const string __id = "collectionSize.(Ljava/lang/Object;)I";
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// The value from Java is returned unchanged, with no range check on the managed
				// side.
				int __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				GC.KeepAlive (p0);
			}
		}

		[global::Android.Runtime.Register ("toBuilder", "(Ljava/lang/Object;)Ljava/lang/Object;", "GetToBuilder_Ljava_lang_Object_Handler")]
		protected override unsafe global::Java.Lang.Object ToBuilder (global::Java.Lang.Object? p0)
		{
			const string __id = "toBuilder.(Ljava/lang/Object;)Ljava/lang/Object;";
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// The Java implementation decides which builder object comes back. The managed
				// side only wraps the reference it returns.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				GC.KeepAlive (p0);
			}
		}

		[global::Android.Runtime.Register ("toResult", "(Ljava/lang/Object;)Ljava/lang/Object;", "GetToResult_Ljava_lang_Object_Handler")]
		protected override unsafe global::Java.Lang.Object ToResult (global::Java.Lang.Object? p0)
		{
			const string __id = "toResult.(Ljava/lang/Object;)Ljava/lang/Object;";
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// Same pattern as toBuilder: one argument goes in, one wrapped object reference
				// comes out, and the argument's reference is deleted afterward.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				GC.KeepAlive (p0);
			}
		}

	}
}
