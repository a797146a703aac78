/*
 * Lets .NET code use, and subclass, the Kotlin serialization library's abstract serializer for
 * map-like collections. Calls go both ways. Java calls insertKeyValuePair and serialize through
 * registered handlers; each handler wraps the raw JNI handles as managed objects and dispatches to
 * the managed method. Managed calls go out through the shared static _members table, which
 * resolves Java methods by their JNI signature strings. ReadAll, ReadElement and the two
 * serializer getters bind the Java class's own code without virtual dispatch, while Serialize
 * dispatches virtually.
 */
using System;
using Android.Runtime;
using Java.Interop;
namespace Kotlinx.Serialization.Internal {
	/// <summary>
	/// DoNotGenerateAcw tells the build not to emit a Java wrapper class for this type, because it
	/// binds a Java class that already exists.
	/// </summary>
	[global::Android.Runtime.Register ("kotlinx/serialization/internal/MapLikeSerializer", DoNotGenerateAcw=true)]
	[global::Java.Interop.JavaTypeParameters (new string [] {"Key", "Value", "Collection", "Builder extends java.util.Map<Key, Value>"})]
	public abstract class MapLikeSerializer : global::Kotlinx.Serialization.Internal.AbstractCollectionSerializer {
		// Caches the callback delegate for insertKeyValuePair; it stays null until the runtime
		// first asks for the handler.
		static Delegate? cb_insertKeyValuePair_Ljava_util_Map_ILjava_lang_Object_Ljava_lang_Object_;
#pragma warning disable 0169
		// The Register attribute on InsertKeyValuePair names this method. The runtime calls it
		// when binding a managed override to the Java method, so it must stay static and keep its
		// exact name.
		static Delegate GetInsertKeyValuePair_Ljava_util_Map_ILjava_lang_Object_Ljava_lang_Object_Handler ()
		{
			if (cb_insertKeyValuePair_Ljava_util_Map_ILjava_lang_Object_Ljava_lang_Object_ is null)
				cb_insertKeyValuePair_Ljava_util_Map_ILjava_lang_Object_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLILL_V) n_InsertKeyValuePair_Ljava_util_Map_ILjava_lang_Object_Ljava_lang_Object_);
			return cb_insertKeyValuePair_Ljava_util_Map_ILjava_lang_Object_Ljava_lang_Object_;
		}

		// Java enters managed code here with its JNI environment, the receiver and the raw
		// arguments. DoNotTransfer leaves every reference owned by the Java caller's frame, so
		// none of them is released here.
		static void n_InsertKeyValuePair_Ljava_util_Map_ILjava_lang_Object_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int index, IntPtr native_key, IntPtr native_value)
		{
			MapLikeSerializer __this = global::Java.Lang.Object.GetObject<MapLikeSerializer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Object? p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object? key = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_key, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object? value = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_value, JniHandleOwnership.DoNotTransfer);
			// Forwards to the subclass override, passing the index and the wrapped map, key and
			// value unchanged.
			__this.InsertKeyValuePair (p0, index, key, value);
		}
#pragma warning restore 0169

		// The JNI signature takes a Map, an int and two Objects and returns void. It must match
		// the Java method exactly, or the binding fails at registration.
		[global::Android.Runtime.Register ("insertKeyValuePair", "(Ljava/util/Map;ILjava/lang/Object;Ljava/lang/Object;)V", "GetInsertKeyValuePair_Ljava_util_Map_ILjava_lang_Object_Ljava_lang_Object_Handler")]
		protected abstract void InsertKeyValuePair (global::Java.Lang.Object? p0, int index, global::Java.Lang.Object? key, global::Java.Lang.Object? value);

		// Raw JNI class handle for this Java class, read from the shared member table; `new` hides
		// the base class's own class_ref.
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1508:Avoid dead conditional code", Justification = "Is non-null in constructor chain; removing check would break the constructor chain.")]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1508:Avoid dead conditional code", Justification = "Is non-null in constructor chain; removing check would break the constructor chain.")]
		protected override IntPtr ThresholdClass {
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1508:Avoid dead conditional code", Justification = "Is non-null in constructor chain; removing check would break the constructor chain.")]
		protected override global::System.Type ThresholdType {
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return _members.ManagedPeerType; }
		}

		// Wraps a Java instance that already exists; transfer says whether this wrapper takes
		// ownership of the given reference.
		protected MapLikeSerializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "(Lkotlinx/serialization/KSerializer;Lkotlinx/serialization/KSerializer;Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
		public unsafe MapLikeSerializer (global::Kotlinx.Serialization.IKSerializer? keySerializer, global::Kotlinx.Serialization.IKSerializer? valueSerializer, global::Kotlin.Jvm.Internal.DefaultConstructorMarker? _constructor_marker)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor receives IntPtr.Zero, so Handle is normally still zero here. A
			// non-zero value means a Java object is already attached, and creating another would
			// give one peer two Java instances.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Null serializers or marker become IntPtr.Zero, which Java receives as null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (keySerializer is null ? IntPtr.Zero : ((global::Java.Lang.Object) keySerializer).Handle);
				__args [1] = new JniArgumentValue (valueSerializer is null ? IntPtr.Zero : ((global::Java.Lang.Object) valueSerializer).Handle);
				__args [2] = new JniArgumentValue (_constructor_marker == null ? IntPtr.Zero : ((global::Java.Lang.Object) _constructor_marker).Handle);
				// GetType() makes the Java instance match the runtime subclass rather than this
				// abstract class. The handle is set before FinishCreateInstance runs the Java
				// constructor, so a callback made during construction finds this peer.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lkotlinx/serialization/KSerializer;Lkotlinx/serialization/KSerializer;Lkotlin/jvm/internal/DefaultConstructorMarker;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lkotlinx/serialization/KSerializer;Lkotlinx/serialization/KSerializer;Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this, __args);
			} finally {
				// Keeps the managed wrappers alive until Java has finished with their raw handles;
				// otherwise they could be collected mid-call.
				GC.KeepAlive (keySerializer);
				GC.KeepAlive (valueSerializer);
				GC.KeepAlive (_constructor_marker);
			}
		}

		// Shared by every outbound call in this class; it maps the Java class name to this managed
		// type and resolves method IDs from signature strings.
		static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/internal/MapLikeSerializer", typeof (MapLikeSerializer));

		// Metadata.xml XPath field reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='MapLikeSerializer']/field[@name='keySerializer']"
		public unsafe global::Kotlinx.Serialization.IKSerializer KeySerializer {
			[Register ("getKeySerializer", "()Lkotlinx/serialization/KSerializer;", "")]
			get {
				const string __id = "getKeySerializer.()Lkotlinx/serialization/KSerializer;";
				try {
					// The call is nonvirtual, so the Java class's own getter runs even if a
					// subclass overrides it. TransferLocalRef hands the returned local reference
					// to the wrapper.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.IKSerializer> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='MapLikeSerializer']/field[@name='valueSerializer']"
		public unsafe global::Kotlinx.Serialization.IKSerializer ValueSerializer {
			[Register ("getValueSerializer", "()Lkotlinx/serialization/KSerializer;", "")]
			get {
				const string __id = "getValueSerializer.()Lkotlinx/serialization/KSerializer;";
				try {
					// Same pattern as KeySerializer: a nonvirtual call to the Java getter, whose
					// returned local reference the wrapper owns.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.IKSerializer> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}

		// Forwards the decoder, builder map, startIndex and size to the Java readAll unchanged; no
		// range check happens on the managed side.
		[global::Android.Runtime.Register ("readAll", "(Lkotlinx/serialization/encoding/CompositeDecoder;Ljava/util/Map;II)V", "")]
		protected unsafe void ReadAll (global::Kotlinx.Serialization.Encoding.ICompositeDecoder decoder, global::Java.Lang.Object? builder, int startIndex, int size)
		{
			const string __id = "readAll.(Lkotlinx/serialization/encoding/CompositeDecoder;Ljava/util/Map;II)V";
			// The builder gets a fresh local reference that this method owns and deletes in the
			// finally block. The decoder's existing Handle is only borrowed.
			IntPtr native_builder = JNIEnv.ToLocalJniHandle (builder);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (decoder is null ? IntPtr.Zero : ((global::Java.Lang.Object) decoder).Handle);
				__args [1] = new JniArgumentValue (native_builder);
				__args [2] = new JniArgumentValue (startIndex);
				__args [3] = new JniArgumentValue (size);
				// The nonvirtual call always runs the Java class's readAll, never a subclass's
				// override.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_builder);
				GC.KeepAlive (decoder);
				GC.KeepAlive (builder);
			}
		}

		// Reads the element at index into the builder map. checkIndex travels to Java as a JNI
		// boolean.
		[global::Android.Runtime.Register ("readElement", "(Lkotlinx/serialization/encoding/CompositeDecoder;ILjava/util/Map;Z)V", "")]
		protected unsafe void ReadElement (global::Kotlinx.Serialization.Encoding.ICompositeDecoder decoder, int index, global::Java.Lang.Object? builder, bool checkIndex)
		{
			const string __id = "readElement.(Lkotlinx/serialization/encoding/CompositeDecoder;ILjava/util/Map;Z)V";
			// Same ownership as in ReadAll: the builder reference created here is deleted in
			// finally, whether or not the call throws.
			IntPtr native_builder = JNIEnv.ToLocalJniHandle (builder);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (decoder is null ? IntPtr.Zero : ((global::Java.Lang.Object) decoder).Handle);
				__args [1] = new JniArgumentValue (index);
				__args [2] = new JniArgumentValue (native_builder);
				__args [3] = new JniArgumentValue (checkIndex);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_builder);
				GC.KeepAlive (decoder);
				GC.KeepAlive (builder);
			}
		}

		// Caches the serialize callback delegate; it stays null until the handler is first
		// requested.
		static Delegate? cb_serialize_Lkotlinx_serialization_encoding_Encoder_Ljava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetSerialize_Lkotlinx_serialization_encoding_Encoder_Ljava_lang_Object_Handler ()
		{
			if (cb_serialize_Lkotlinx_serialization_encoding_Encoder_Ljava_lang_Object_ is null)
				cb_serialize_Lkotlinx_serialization_encoding_Encoder_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_Serialize_Lkotlinx_serialization_encoding_Encoder_Ljava_lang_Object_);
			return cb_serialize_Lkotlinx_serialization_encoding_Encoder_Ljava_lang_Object_;
		}

		// Java's serialize lands here, so a managed override of Serialize receives calls made from
		// Java code.
		static void n_Serialize_Lkotlinx_serialization_encoding_Encoder_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_encoder, IntPtr native_value)
		{
			MapLikeSerializer __this = global::Java.Lang.Object.GetObject<MapLikeSerializer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Kotlinx.Serialization.Encoding.IEncoder? encoder = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Encoding.IEncoder> (native_encoder, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object? value = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_value, JniHandleOwnership.DoNotTransfer);
			__this.Serialize (encoder, value);
		}
#pragma warning restore 0169

		// The registered handler name is what connects Java's serialize to n_Serialize above.
		[global::Android.Runtime.Register ("serialize", "(Lkotlinx/serialization/encoding/Encoder;Ljava/lang/Object;)V", "GetSerialize_Lkotlinx_serialization_encoding_Encoder_Ljava_lang_Object_Handler")]
		public override unsafe void Serialize (global::Kotlinx.Serialization.Encoding.IEncoder? encoder, global::Java.Lang.Object? value)
		{
			const string __id = "serialize.(Lkotlinx/serialization/encoding/Encoder;Ljava/lang/Object;)V";
			IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (encoder is null ? IntPtr.Zero : ((global::Java.Lang.Object) encoder).Handle);
				__args [1] = new JniArgumentValue (native_value);
				// This call dispatches virtually, unlike ReadAll and ReadElement, so the serialize
				// chosen by the object's Java class is the one that runs.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Frees the local reference made for value; encoder's handle was only borrowed, so
				// it is kept alive rather than deleted.
				JNIEnv.DeleteLocalRef (native_value);
				GC.KeepAlive (encoder);
				GC.KeepAlive (value);
			}
		}
	}
}
