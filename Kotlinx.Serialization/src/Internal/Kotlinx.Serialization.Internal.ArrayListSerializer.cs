/*
 * Exposes the Java class kotlinx/serialization/internal/ArrayListSerializer to managed code as a
 * sealed ListLikeSerializer whose members all forward through JNI. The public constructor creates
 * a new Java instance around an element serializer. The internal constructor instead wraps a Java
 * reference that already exists. Every other member packs its managed arguments into a
 * stack-allocated JniArgumentValue array, calls the registered Java method through the single
 * static _members table, and wraps any returned Java reference as a managed peer. Because the Java
 * type parameter E is erased, builders, collections and elements all cross the boundary as plain
 * Java.Lang.Object.
 */
using System;
using Android.Runtime;

namespace Kotlinx.Serialization.Internal {

	// Metadata.xml XPath class reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='ArrayListSerializer']"
	[global::Android.Runtime.Register ("kotlinx/serialization/internal/ArrayListSerializer", DoNotGenerateAcw=true)]
	[global::Java.Interop.JavaTypeParameters (new string [] {"E"})]
	public sealed class ArrayListSerializer : global::Kotlinx.Serialization.Internal.ListLikeSerializer {

		// JNI handle of the Java class itself, resolved through _members. It is internal so that
		// other bindings in this assembly can use it.
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		// Returns the shared member table, so runtime code that works on any peer can reach this
		// class's Java methods and fields for this instance.
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		// ThresholdClass and ThresholdType report this class's Java class handle and managed type
		// to the base peer machinery. Both come from _members, so they always agree with the
		// registered JNI name.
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

		// Wrapping constructor for a Java object that already exists. The transfer value decides
		// whether this peer takes ownership of javaReference or leaves it with the caller.
		internal ArrayListSerializer (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// One static member table for the class, keyed by its JNI name and managed type. It caches
		// the method and field IDs that every member below looks up by string, so the JNI name
		// here must match the Register attribute on the class.
		static readonly global::Java.Interop.JniPeerMembers _members =  new global::Android.Runtime.XAPeerMembers ("kotlinx/serialization/internal/ArrayListSerializer", typeof (ArrayListSerializer));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='ArrayListSerializer']/constructor[@name='ArrayListSerializer' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.KSerializer']]"
		[global::Android.Runtime.Register (".ctor", "(Lkotlinx/serialization/KSerializer;)V", "")]
		public unsafe ArrayListSerializer (global::Kotlinx.Serialization.IKSerializer element) : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor was given IntPtr.Zero, so a non-zero handle here means a Java
			// object is already bound to this peer. Construction stops rather than creating a
			// second Java object.
			if (((global::Java.Lang.Object) this).Handle != global::System.IntPtr.Zero)
				return;

			try {
				// A stack array of one JniArgumentValue matches the single parameter in the
				// signature (Lkotlinx/serialization/KSerializer;)V, and it needs no freeing.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// The element serializer is passed by its existing handle. It is cast through
				// Java.Lang.Object because IKSerializer is an interface. A null element becomes a
				// zero handle, which Java receives as null.
				__args [0] = new global::Java.Interop.JniArgumentValue (((global::Java.Lang.Object) element) == null ? IntPtr.Zero : ((global::Java.Lang.Object) element).Handle);
				// The runtime type of this is passed along, and it decides how the Java side of
				// the object gets created.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lkotlinx/serialization/KSerializer;)V", ((object) this).GetType (), __args);
				// The new local reference must be bound to this peer before FinishCreateInstance
				// runs, because that step works on this. TransferLocalRef lets the peer take over
				// the local reference.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Finishes construction with the same signature string and arguments as the start
				// call. A different string in either call would resolve a different Java
				// constructor, or none at all.
				_members.InstanceMethods.FinishCreateInstance ("(Lkotlinx/serialization/KSerializer;)V", this, __args);
			} finally {
				// Keeps element reachable until the JNI calls have returned. Otherwise its wrapper
				// could be collected and its handle released while __args still carries it.
				global::System.GC.KeepAlive (element);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='ArrayListSerializer']/method[@name='getDescriptor' and count(parameter)=0]"
		public override unsafe global::Kotlinx.Serialization.Descriptors.ISerialDescriptor Descriptor {
			[global::Android.Runtime.Register ("getDescriptor", "()Lkotlinx/serialization/descriptors/SerialDescriptor;", "")]
			get  {
				// The __id string is the method name followed by its JNI signature. _members uses
				// it as the key to find and cache the Java method, so it must equal the registered
				// name and signature.
				const string __id = "getDescriptor.()Lkotlinx/serialization/descriptors/SerialDescriptor;";
				try {
					// getDescriptor takes no arguments, so null is passed in place of an argument
					// array. The call dispatches on the Java object's own class.
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					// The returned local reference is wrapped as an ISerialDescriptor peer. With
					// TransferLocalRef, that peer takes ownership of the reference.
					return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='ArrayListSerializer']/method[@name='builder' and count(parameter)=0]"
		[global::Android.Runtime.Register ("builder", "()Ljava/lang/Object;", "")]
		unsafe protected override global::Java.Lang.Object Builder ()
		{
			const string __id = "builder.()Ljava/lang/Object;";
			try {
				// Whatever object Java's builder() returns is wrapped as a plain Java.Lang.Object.
				// Nothing here narrows its type, which is why every method that takes a builder
				// accepts Java.Lang.Object.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='ArrayListSerializer']/method[@name='builderSize' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("builderSize", "(Ljava/lang/Object;)I", "")]
		unsafe protected override int BuilderSize (global::Java.Lang.Object _this_builderSize)
		{
			const string __id = "builderSize.(Ljava/lang/Object;)I";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// The builder is passed by its current handle, and no new reference is created. A
				// null builder is sent as Java null.
				__args [0] = new global::Java.Interop.JniArgumentValue ((_this_builderSize == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _this_builderSize).Handle);
				// The int from Java is returned as is, with no conversion or range check in this
				// wrapper.
				int __rm  = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (_this_builderSize);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='ArrayListSerializer']/method[@name='checkCapacity' and count(parameter)=2 and parameter[1][@type='java.lang.Object'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("checkCapacity", "(Ljava/lang/Object;I)V", "")]
		unsafe protected override void CheckCapacity (global::Java.Lang.Object _this_checkCapacity, int size)
		{
			const string __id = "checkCapacity.(Ljava/lang/Object;I)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue ((_this_checkCapacity == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _this_checkCapacity).Handle);
				// size is copied by value into the second slot as a JNI int. This method adds no
				// bounds check of its own.
				__args [1] = new global::Java.Interop.JniArgumentValue (size);
				// Nothing comes back from this void call. Any exception still passes through the
				// finally block, so KeepAlive runs on every path.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (_this_checkCapacity);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='ArrayListSerializer']/method[@name='collectionIterator' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("collectionIterator", "(Ljava/lang/Object;)Ljava/util/Iterator;", "")]
		unsafe protected override global::Java.Util.IIterator CollectionIterator (global::Java.Lang.Object _this_collectionIterator)
		{
			const string __id = "collectionIterator.(Ljava/lang/Object;)Ljava/util/Iterator;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((_this_collectionIterator == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _this_collectionIterator).Handle);
				// The Java iterator comes back as a local reference and is wrapped as an IIterator
				// peer that takes ownership of it. Stepping through it then makes that peer's own
				// JNI calls.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Util.IIterator> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (_this_collectionIterator);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='ArrayListSerializer']/method[@name='collectionSize' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("collectionSize", "(Ljava/lang/Object;)I", "")]
		unsafe protected override int CollectionSize (global::Java.Lang.Object _this_collectionSize)
		{
			const string __id = "collectionSize.(Ljava/lang/Object;)I";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((_this_collectionSize == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _this_collectionSize).Handle);
				// Same shape as BuilderSize: a one-argument Java call whose int result is returned
				// unchanged, here routed to collectionSize.
				int __rm  = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (_this_collectionSize);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='ArrayListSerializer']/method[@name='insert' and count(parameter)=3 and parameter[1][@type='java.lang.Object'] and parameter[2][@type='int'] and parameter[3][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("insert", "(Ljava/lang/Object;ILjava/lang/Object;)V", "")]
		unsafe protected override void Insert (global::Java.Lang.Object _this_insert, int index, global::Java.Lang.Object element)
		{
			const string __id = "insert.(Ljava/lang/Object;ILjava/lang/Object;)V";
			// Unlike every other object argument in this class, element gets its own new local
			// reference. That reference must be deleted in finally, or each call would leave one
			// behind in the current JNI frame.
			IntPtr native_element = global::Android.Runtime.JNIEnv.ToLocalJniHandle (element);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue ((_this_insert == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _this_insert).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (index);
				// The third slot carries that new local reference, not element.Handle.
				__args [2] = new global::Java.Interop.JniArgumentValue (native_element);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Deletes the local reference made for element. The KeepAlive calls that follow
				// keep both wrappers reachable until the Java call has finished.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_element);
				global::System.GC.KeepAlive (_this_insert);
				global::System.GC.KeepAlive (element);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='ArrayListSerializer']/method[@name='toBuilder' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("toBuilder", "(Ljava/lang/Object;)Ljava/lang/Object;", "")]
		unsafe protected override global::Java.Lang.Object ToBuilder (global::Java.Lang.Object _this_toBuilder)
		{
			const string __id = "toBuilder.(Ljava/lang/Object;)Ljava/lang/Object;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((_this_toBuilder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _this_toBuilder).Handle);
				// One Java.Lang.Object goes in by handle, and the returned local reference comes
				// out wrapped as a new Java.Lang.Object peer that owns it.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (_this_toBuilder);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='ArrayListSerializer']/method[@name='toResult' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("toResult", "(Ljava/lang/Object;)Ljava/lang/Object;", "")]
		unsafe protected override global::Java.Lang.Object ToResult (global::Java.Lang.Object _this_toResult)
		{
			const string __id = "toResult.(Ljava/lang/Object;)Ljava/lang/Object;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((_this_toResult == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _this_toResult).Handle);
				// Same shape as ToBuilder, routed to toResult: an untyped Java object in, an
				// untyped Java object out.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (_this_toResult);
			}
		}

	}
}
