/*
 * Exposes the Java singleton kotlinx/serialization/internal/BooleanArraySerializer as a sealed
 * PrimitiveArraySerializer that also implements IKSerializer and the strategy interfaces. There is
 * no public constructor. Managed code gets the shared Java object through Instance, or receives
 * one from Java through the internal wrapping constructor. The sizing, reading, writing and
 * building hooks each forward to the Java method of the same name through the static _members
 * table, with builders and arrays crossing as untyped Java.Lang.Object. CheckCapacity alone is
 * sealed and uses a nonvirtual call; the other hooks dispatch on the Java object's runtime class.
 */
using System;
using Android.Runtime;

namespace Kotlinx.Serialization.Internal {

	// Metadata.xml XPath class reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='BooleanArraySerializer']"
	[global::Android.Runtime.Register ("kotlinx/serialization/internal/BooleanArraySerializer", DoNotGenerateAcw=true)]
	public sealed class BooleanArraySerializer : global::Kotlinx.Serialization.Internal.PrimitiveArraySerializer, global::Kotlinx.Serialization.IKSerializer, global::Kotlinx.Serialization.IDeserializationStrategy, global::Kotlinx.Serialization.IBaseStrategy, global::Kotlinx.Serialization.ISerializationStrategy {

		// Metadata.xml XPath field reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='BooleanArraySerializer']/field[@name='INSTANCE']"
		[global::Android.Runtime.Register ("INSTANCE")]
		public static global::Kotlinx.Serialization.Internal.BooleanArraySerializer Instance {
			get {
				// Reads the Java static field INSTANCE on every get, using the field name plus its
				// JNI type as the lookup key, and wraps the result. Repeated gets repeat that JNI
				// field read.
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.BooleanArraySerializer> (_members.StaticFields.GetObjectValue ("INSTANCE.Lkotlinx/serialization/internal/BooleanArraySerializer;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// JNI handle of the Java class, for use by other bindings in this assembly.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The member table and threshold values all come from the one static _members, so they
		/// always name the same Java class.
		/// </summary>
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
		/// Wraps a Java reference that already exists. This is the only way a managed peer of this
		/// class is created besides the Instance getter.
		/// </summary>
		internal BooleanArraySerializer (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Static member table keyed by this class's JNI name. Every __id string below is looked up
		/// and cached through it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members =  new global::Android.Runtime.XAPeerMembers ("kotlinx/serialization/internal/BooleanArraySerializer", typeof (BooleanArraySerializer));

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='BooleanArraySerializer']/method[@name='collectionSize' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("collectionSize", "(Ljava/lang/Object;)I", "")]
		unsafe protected override int CollectionSize (global::Java.Lang.Object _this_collectionSize)
		{
			const string __id = "collectionSize.(Ljava/lang/Object;)I";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((_this_collectionSize == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _this_collectionSize).Handle);
				// The int from Java's collectionSize is returned unchanged.
				int __rm  = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (_this_collectionSize);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='BooleanArraySerializer']/method[@name='readElement' and count(parameter)=4 and parameter[1][@type='kotlinx.serialization.encoding.CompositeDecoder'] and parameter[2][@type='int'] and parameter[3][@type='java.lang.Object'] and parameter[4][@type='boolean']]"
		[global::Android.Runtime.Register ("readElement", "(Lkotlinx/serialization/encoding/CompositeDecoder;ILjava/lang/Object;Z)V", "")]
		unsafe protected override void ReadElement (global::Kotlinx.Serialization.Encoding.ICompositeDecoder decoder, int index, global::Java.Lang.Object builder, bool checkIndex)
		{
			// readElement takes four values, and __args is filled in the order of its JNI
			// signature: decoder, index, builder, then the checkIndex flag. The slots must follow
			// that signature exactly.
			const string __id = "readElement.(Lkotlinx/serialization/encoding/CompositeDecoder;ILjava/lang/Object;Z)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [4];
				// decoder is an interface, so it is cast to Java.Lang.Object to reach its handle.
				// A null decoder is sent as Java null.
				__args [0] = new global::Java.Interop.JniArgumentValue (((global::Java.Lang.Object) decoder) == null ? IntPtr.Zero : ((global::Java.Lang.Object) decoder).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (index);
				__args [2] = new global::Java.Interop.JniArgumentValue ((builder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) builder).Handle);
				// The matching JniArgumentValue constructors marshal index as a JNI int (I) and
				// checkIndex as a JNI boolean (Z).
				__args [3] = new global::Java.Interop.JniArgumentValue (checkIndex);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Only the two object arguments need keeping alive. index and checkIndex are
				// values that were copied into __args.
				global::System.GC.KeepAlive (decoder);
				global::System.GC.KeepAlive (builder);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='BooleanArraySerializer']/method[@name='toBuilder' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("toBuilder", "(Ljava/lang/Object;)Ljava/lang/Object;", "")]
		unsafe protected override global::Java.Lang.Object ToBuilder (global::Java.Lang.Object _this_toBuilder)
		{
			const string __id = "toBuilder.(Ljava/lang/Object;)Ljava/lang/Object;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((_this_toBuilder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _this_toBuilder).Handle);
				// The returned local reference is wrapped as a new untyped Java.Lang.Object peer
				// that takes ownership of it.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (_this_toBuilder);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='BooleanArraySerializer']/method[@name='writeContent' and count(parameter)=3 and parameter[1][@type='kotlinx.serialization.encoding.CompositeEncoder'] and parameter[2][@type='java.lang.Object'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register ("writeContent", "(Lkotlinx/serialization/encoding/CompositeEncoder;Ljava/lang/Object;I)V", "")]
		unsafe protected override void WriteContent (global::Kotlinx.Serialization.Encoding.ICompositeEncoder encoder, global::Java.Lang.Object content, int size)
		{
			// writeContent receives encoder, content and size in the order of its signature.
			// content is the array object passed as an untyped Java.Lang.Object.
			const string __id = "writeContent.(Lkotlinx/serialization/encoding/CompositeEncoder;Ljava/lang/Object;I)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue (((global::Java.Lang.Object) encoder) == null ? IntPtr.Zero : ((global::Java.Lang.Object) encoder).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue ((content == null) ? IntPtr.Zero : ((global::Java.Lang.Object) content).Handle);
				// size is passed as given; this wrapper does not compare it with the length of
				// content.
				__args [2] = new global::Java.Interop.JniArgumentValue (size);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (encoder);
				global::System.GC.KeepAlive (content);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='BooleanArraySerializer']/method[@name='checkCapacity' and count(parameter)=2 and parameter[1][@type='java.lang.Object'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("checkCapacity", "(Ljava/lang/Object;I)V", "")]
		unsafe protected sealed override void CheckCapacity (global::Java.Lang.Object checkingObject, int size)
		{
			// This override is sealed, and it calls InvokeNonvirtualVoidMethod instead of the
			// abstract invoke used by every other hook here. The call therefore targets this
			// class's own Java checkCapacity rather than dispatching on the runtime class.
			const string __id = "checkCapacity.(Ljava/lang/Object;I)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue ((checkingObject == null) ? IntPtr.Zero : ((global::Java.Lang.Object) checkingObject).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (size);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (checkingObject);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='BooleanArraySerializer']/method[@name='builder' and count(parameter)=0]"
		[global::Android.Runtime.Register ("builder", "()Ljava/lang/Object;", "")]
		unsafe protected override global::Java.Lang.Object Builder ()
		{
			const string __id = "builder.()Ljava/lang/Object;";
			try {
				// builder() takes no arguments, so null stands in for the argument array.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='BooleanArraySerializer']/method[@name='toResult' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("toResult", "(Ljava/lang/Object;)Ljava/lang/Object;", "")]
		unsafe protected override global::Java.Lang.Object ToResult (global::Java.Lang.Object p0)
		{
			const string __id = "toResult.(Ljava/lang/Object;)Ljava/lang/Object;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// The parameter is named p0, and it is passed by handle like the other builder
				// arguments; null becomes Java null.
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='BooleanArraySerializer']/method[@name='builderSize' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("builderSize", "(Ljava/lang/Object;)I", "")]
		unsafe protected override int BuilderSize (global::Java.Lang.Object p0)
		{
			const string __id = "builderSize.(Ljava/lang/Object;)I";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Returns Java's builderSize result unchanged.
				int __rm  = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='BooleanArraySerializer']/method[@name='insert' and count(parameter)=3 and parameter[1][@type='java.lang.Object'] and parameter[2][@type='int'] and parameter[3][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("insert", "(Ljava/lang/Object;ILjava/lang/Object;)V", "")]
		unsafe protected override void Insert (global::Java.Lang.Object _this_insert, int index, global::Java.Lang.Object element)
		{
			const string __id = "insert.(Ljava/lang/Object;ILjava/lang/Object;)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue ((_this_insert == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _this_insert).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (index);
				// Here element is passed by its existing handle, with no new local reference. That
				// is why the finally block deletes nothing, unlike the ArrayListSerializer Insert.
				__args [2] = new global::Java.Interop.JniArgumentValue ((element == null) ? IntPtr.Zero : ((global::Java.Lang.Object) element).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (_this_insert);
				global::System.GC.KeepAlive (element);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='BooleanArraySerializer']/method[@name='empty' and count(parameter)=0]"
		[global::Android.Runtime.Register ("empty", "()Ljava/lang/Object;", "")]
		unsafe protected override global::Java.Lang.Object Empty ()
		{
			const string __id = "empty.()Ljava/lang/Object;";
			try {
				// empty() takes no arguments. The Java object it yields is wrapped as an untyped
				// Java.Lang.Object peer.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

	}
}
