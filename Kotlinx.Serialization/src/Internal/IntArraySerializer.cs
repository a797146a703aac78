/*
 * Gives .NET access to the Java singleton that serializes int arrays in kotlinx.serialization,
 * through a managed peer of kotlinx/serialization/internal/IntArraySerializer. Instance reads the
 * Java static INSTANCE field on each access and wraps it, and the internal constructor is the only
 * other way to get a wrapper. Each protected override marshals its arguments to JNI values, calls
 * the Java method of the same name through the shared _members table and wraps any returned
 * reference. No state is kept on the managed side; all of it lives in the Java object.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Internal {
	[global::Android.Runtime.Register ("kotlinx/serialization/internal/IntArraySerializer", DoNotGenerateAcw=true)]
	public sealed partial class IntArraySerializer : global::Kotlinx.Serialization.Internal.PrimitiveArraySerializer, global::Kotlinx.Serialization.IKSerializer, global::Kotlinx.Serialization.IDeserializationStrategy, global::Kotlinx.Serialization.ISerializationStrategy {
		// Metadata.xml XPath field reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='IntArraySerializer']/field[@name='INSTANCE']"
		[Register ("INSTANCE")]
		public static global::Kotlinx.Serialization.Internal.IntArraySerializer Instance {
			get {
				// The field is read anew on every access rather than cached; TransferLocalRef
				// gives the wrapper ownership of the local reference, and the ! only silences the
				// null check, so a null field would surface later as a NullReferenceException at
				// first use.
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.IntArraySerializer> (_members.StaticFields.GetObjectValue ("INSTANCE.Lkotlinx/serialization/internal/IntArraySerializer;").Handle, JniHandleOwnership.TransferLocalRef)!;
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
			// Inherited peer code looks up methods through this table, so it resolves against this
			// Java class rather than a parent's.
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
		/// Adopts an existing Java reference, with transfer deciding whether this wrapper owns the
		/// handle.
		/// </summary>
		internal IntArraySerializer (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='IntArraySerializer']/method[@name='collectionSize' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("collectionSize", "(Ljava/lang/Object;)I", "")]
		protected override unsafe int CollectionSize (global::Java.Lang.Object? _this_collectionSize)
		{
			const string __id = "collectionSize.(Ljava/lang/Object;)I";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null collection is sent as a null reference, and the returned count is
				// whatever the Java collectionSize computes for it.
				__args [0] = new global::Java.Interop.JniArgumentValue ((_this_collectionSize == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _this_collectionSize).Handle);
				// Dispatched virtually on the Java object, as are the other forwarding calls here
				// except CheckCapacity.
				int __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
				return __rm;
			} finally {
				GC.KeepAlive (_this_collectionSize);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='IntArraySerializer']/method[@name='readElement' and count(parameter)=4 and parameter[1][@type='kotlinx.serialization.encoding.CompositeDecoder'] and parameter[2][@type='int'] and parameter[3][@type='java.lang.Object'] and parameter[4][@type='boolean']]"
		[global::Android.Runtime.Register ("readElement", "(Lkotlinx/serialization/encoding/CompositeDecoder;ILjava/lang/Object;Z)V", "")]
		protected override unsafe void ReadElement (global::Kotlinx.Serialization.Encoding.ICompositeDecoder? decoder, int index, global::Java.Lang.Object? builder, bool checkIndex)
		{
			const string __id = "readElement.(Lkotlinx/serialization/encoding/CompositeDecoder;ILjava/lang/Object;Z)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [4];
				__args [0] = new global::Java.Interop.JniArgumentValue ((decoder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) decoder).Handle);
				// index and checkIndex go by value as a JNI int and boolean; only decoder and
				// builder need handles.
				__args [1] = new global::Java.Interop.JniArgumentValue (index);
				__args [2] = new global::Java.Interop.JniArgumentValue ((builder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) builder).Handle);
				__args [3] = new global::Java.Interop.JniArgumentValue (checkIndex);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Both reference arguments are kept alive because Java received only their raw
				// handles.
				GC.KeepAlive (decoder);
				GC.KeepAlive (builder);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='IntArraySerializer']/method[@name='toBuilder' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("toBuilder", "(Ljava/lang/Object;)Ljava/lang/Object;", "")]
		protected override unsafe global::Java.Lang.Object ToBuilder (global::Java.Lang.Object? _this_toBuilder)
		{
			const string __id = "toBuilder.(Ljava/lang/Object;)Ljava/lang/Object;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((_this_toBuilder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _this_toBuilder).Handle);
				global::Java.Interop.JniObjectReference __r = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// Unlike Builder, Empty and ToResult, this result is asserted non-null, so a null
				// from Java is not caught here; TransferLocalRef makes the wrapper own the
				// returned local reference, so no delete follows.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__r.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				GC.KeepAlive (_this_toBuilder);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='IntArraySerializer']/method[@name='writeContent' and count(parameter)=3 and parameter[1][@type='kotlinx.serialization.encoding.CompositeEncoder'] and parameter[2][@type='java.lang.Object'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register ("writeContent", "(Lkotlinx/serialization/encoding/CompositeEncoder;Ljava/lang/Object;I)V", "")]
		protected override unsafe void WriteContent (global::Kotlinx.Serialization.Encoding.ICompositeEncoder? encoder, global::Java.Lang.Object? content, int size)
		{
			// The JNI signature lists encoder, content and size in the same order as the argument
			// slots filled below.
			const string __id = "writeContent.(Lkotlinx/serialization/encoding/CompositeEncoder;Ljava/lang/Object;I)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue ((encoder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) encoder).Handle);
				// content is sent as an untyped Java object; whether it matches an int array is
				// left to the Java method.
				__args [1] = new global::Java.Interop.JniArgumentValue ((content == null) ? IntPtr.Zero : ((global::Java.Lang.Object) content).Handle);
				// size is passed unchecked, so any range check happens on the Java side.
				__args [2] = new global::Java.Interop.JniArgumentValue (size);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (encoder);
				GC.KeepAlive (content);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='IntArraySerializer']/method[@name='checkCapacity' and count(parameter)=2 and parameter[1][@type='java.lang.Object'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("checkCapacity", "(Ljava/lang/Object;I)V", "")]
		protected sealed override unsafe void CheckCapacity (global::Java.Lang.Object? checkingObject, int size)
		{
			const string __id = "checkCapacity.(Ljava/lang/Object;I)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue ((checkingObject == null) ? IntPtr.Zero : ((global::Java.Lang.Object) checkingObject).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (size);
				// Unlike the other calls, this one is non-virtual: it runs IntArraySerializer's
				// own Java checkCapacity even if the object's Java class overrides it.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (checkingObject);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='IntArraySerializer']/method[@name='builder' and count(parameter)=0]"
		[global::Android.Runtime.Register ("builder", "()Ljava/lang/Object;", "")]
		protected override unsafe global::Java.Lang.Object? Builder ()
		{
			const string __id = "builder.()Ljava/lang/Object;";
			try {
				// Takes no arguments, so null is passed in place of an argument buffer.
				global::Java.Interop.JniObjectReference __r = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// The result may be null, since GetObject returns null for a null reference, and
				// callers must handle that.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__r.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='IntArraySerializer']/method[@name='toResult' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("toResult", "(Ljava/lang/Object;)Ljava/lang/Object;", "")]
		protected override unsafe global::Java.Lang.Object? ToResult (global::Java.Lang.Object? p0)
		{
			const string __id = "toResult.(Ljava/lang/Object;)Ljava/lang/Object;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// p0 is forwarded as-is; any conversion into the final value happens in the Java
				// toResult.
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				global::Java.Interop.JniObjectReference __r = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__r.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='IntArraySerializer']/method[@name='builderSize' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("builderSize", "(Ljava/lang/Object;)I", "")]
		protected override unsafe int BuilderSize (global::Java.Lang.Object? p0)
		{
			const string __id = "builderSize.(Ljava/lang/Object;)I";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The count comes straight from the Java builderSize for the given object.
				int __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
				return __rm;
			} finally {
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='IntArraySerializer']/method[@name='insert' and count(parameter)=3 and parameter[1][@type='java.lang.Object'] and parameter[2][@type='int'] and parameter[3][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("insert", "(Ljava/lang/Object;ILjava/lang/Object;)V", "")]
		protected override unsafe void Insert (global::Java.Lang.Object? _this_insert, int index, global::Java.Lang.Object? element)
		{
			const string __id = "insert.(Ljava/lang/Object;ILjava/lang/Object;)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue ((_this_insert == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _this_insert).Handle);
				// No range check is made on index here, so bounds are left to the Java insert.
				__args [1] = new global::Java.Interop.JniArgumentValue (index);
				__args [2] = new global::Java.Interop.JniArgumentValue ((element == null) ? IntPtr.Zero : ((global::Java.Lang.Object) element).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Both the target and the element stay reachable until Java has used their
				// handles.
				GC.KeepAlive (_this_insert);
				GC.KeepAlive (element);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='IntArraySerializer']/method[@name='empty' and count(parameter)=0]"
		[global::Android.Runtime.Register ("empty", "()Ljava/lang/Object;", "")]
		protected override unsafe global::Java.Lang.Object? Empty ()
		{
			const string __id = "empty.()Ljava/lang/Object;";
			try {
				// A fresh Java call is made each time; nothing is cached on the managed side.
				global::Java.Interop.JniObjectReference __r = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__r.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Created once for the type; every member above resolves its Java field or method through
		/// this table, which caches the lookups.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("kotlinx/serialization/internal/IntArraySerializer", typeof (IntArraySerializer));
	}
}
