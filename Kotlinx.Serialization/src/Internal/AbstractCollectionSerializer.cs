/*
 * Exposes the Java class kotlinx/serialization/internal/AbstractCollectionSerializer to .NET and
 * lets managed subclasses implement its abstract collection hooks. Calls travel in two directions.
 * When Java calls builder, builderSize, checkCapacity, collectionIterator, collectionSize,
 * deserialize, serialize, toBuilder, toResult or getDescriptor on an object backed by a managed
 * subclass, the matching static n_ callback rebuilds managed wrappers from the raw JNI handles and
 * runs the managed override. When managed code holds a Java instance with no managed subclass,
 * AbstractCollectionSerializerInvoker forwards each abstract member back into Java through its
 * JniPeerMembers table. Along the way, arguments become JNI handles, the managed wrappers are kept
 * alive until the call returns, and returned references are handed to new wrappers that own them.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using Kotlin.Jvm.Functions;

namespace Kotlinx.Serialization.Internal
{
    /// <summary>
    /// The Register name binds this type to the existing Java class. DoNotGenerateAcw means no Java
    /// callable wrapper class is produced for this type, because the Java class already exists.
    /// </summary>
    [global::Android.Runtime.Register("kotlinx/serialization/internal/AbstractCollectionSerializer", DoNotGenerateAcw=true)]
    [global::Java.Interop.JavaTypeParameters (new string [] {"Element","Collection","Builder"})]
    public abstract class AbstractCollectionSerializer : global::Java.Lang.Object, IKSerializer, IDeserializationStrategy, IBaseStrategy, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable, ISerializationStrategy {
    
        // Caches the JNI class and method lookups for the Java class. Every JNI call made by this
        // type goes through this table, and the peer-type properties below read from it, so the
        // class handle is resolved once and then reused.
        static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/internal/AbstractCollectionSerializer", typeof (AbstractCollectionSerializer));
        // The raw jclass handle of the Java class, read from the cached peer type, for code in
        // this assembly that needs the class object directly.
        internal static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        // Returning this type's table makes InstanceMethods resolve method names against
        // AbstractCollectionSerializer rather than against a base class.
        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get {
                return _members;
            }
        }

        // Reports the Java class handle this wrapper level is bound to, taken from the same cached
        // peer type as class_ref.
        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        // Reports the managed type registered with _members. The invoker overrides it with its own
        // table, so the two levels report different types.
        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        // Attaches this wrapper to a Java object that already exists. transfer says whether the
        // wrapper takes over javaReference or must not release it.
        protected AbstractCollectionSerializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        // Creates a new Java instance through the Java constructor that takes a
        // DefaultConstructorMarker. The base call starts with no handle, and the body then creates
        // and binds the Java side.
        [global::Android.Runtime.RegisterAttribute (".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
        public unsafe AbstractCollectionSerializer (global::Kotlin.Jvm.Internal.DefaultConstructorMarker _constructor_marker)
            : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero Handle here means a Java object was already bound to this wrapper before
            // the body ran, so a second Java instance must not be created.
            if (Handle != IntPtr.Zero)
                return;
            try {
                 // One JNI argument slot on the stack, matching the single parameter in the
                 // constructor signature.
                 JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null marker is passed to Java as a null reference (IntPtr.Zero) instead of
                // dereferencing the wrapper.
                __args [0] = new JniArgumentValue ((_constructor_marker == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _constructor_marker).Handle);
                // Starts creating the Java object for the runtime type GetType() so that managed
                // subclasses are covered, and returns a local reference to it.
                var __r = _members.InstanceMethods.StartCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", GetType (), __args);
                // SetHandle with TransferLocalRef makes this wrapper own the new object. It must
                // run before FinishCreateInstance so that the constructor call targets this
                // wrapper's handle.
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this, __args);
            } finally {
                // Keeps the marker's managed wrapper reachable until the JNI call has finished, so
                // its handle cannot be released while Java still uses it.
                global::System.GC.KeepAlive (_constructor_marker);
            }
        }

        // Cached delegate for the builder callback, created on first request and then reused for
        // later registrations.
        static Delegate? cb_builder;
        // Named as the connector in Builder's Register attribute. The runtime calls it to get the
        // native entry point it binds to the Java builder method.
        static Delegate GetBuilderHandler ()
        {
            if (cb_builder == null)
                cb_builder = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Builder);
            return cb_builder;
        }

        // Entry point for Java calling builder() on an object backed by a managed subclass. It
        // finds the managed wrapper for native__this and runs the managed override.
        static nint n_Builder (nint jnienv, nint native__this)
        {
            // DoNotTransfer is used because the this reference belongs to the calling JNI frame,
            // and the wrapper must not delete it.
            global::Kotlinx.Serialization.Internal.AbstractCollectionSerializer __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.AbstractCollectionSerializer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Converts the managed result into a fresh local JNI reference, which Java receives as
            // the return value.
            return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Builder ());
        }

        // Subclasses supply the empty intermediate object that elements are collected into. This
        // slot is reached from Java through n_Builder.
        [global::Android.Runtime.Register ("builder", "()Ljava/lang/Object;", "GetBuilderHandler")]
        protected abstract global::Java.Lang.Object Builder ();

        static Delegate? cb_builderSize_Ljava_lang_Object_;
        static Delegate GetBuilderSize_Ljava_lang_Object_Handler ()
        {
            if (cb_builderSize_Ljava_lang_Object_ == null)
                cb_builderSize_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_BuilderSize_Ljava_lang_Object_);
            return cb_builderSize_Ljava_lang_Object_;
        }

        // Java-to-managed bridge for builderSize. It returns the int from the managed override
        // unchanged, with no marshaling.
        static int n_BuilderSize_Ljava_lang_Object_ (nint jnienv, nint native__this, nint native_p0)
        {
            global::Kotlinx.Serialization.Internal.AbstractCollectionSerializer __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.AbstractCollectionSerializer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The ! only silences the nullable warning. A null Java argument arrives as a null p0,
            // which is why the parameter of BuilderSize is declared nullable.
            global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer)!;
            int __ret = __this.BuilderSize (p0);
            return __ret;
        }

        // Subclasses report how many elements the builder object p0 currently holds.
        [global::Android.Runtime.Register ("builderSize", "(Ljava/lang/Object;)I", "GetBuilderSize_Ljava_lang_Object_Handler")]
        protected abstract int BuilderSize (global::Java.Lang.Object? p0);

        static Delegate? cb_checkCapacity_Ljava_lang_Object_I;
        static Delegate GetCheckCapacity_Ljava_lang_Object_IHandler ()
        {
            if (cb_checkCapacity_Ljava_lang_Object_I == null)
                cb_checkCapacity_Ljava_lang_Object_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_CheckCapacity_Ljava_lang_Object_I);
            return cb_checkCapacity_Ljava_lang_Object_I;
        }

        // Bridge for checkCapacity. The int size crosses JNI as a plain value, and only the
        // builder reference needs wrapping.
        static void n_CheckCapacity_Ljava_lang_Object_I (nint jnienv, nint native__this, nint native_p0, int size)
        {
            global::Kotlinx.Serialization.Internal.AbstractCollectionSerializer __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.AbstractCollectionSerializer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer)!;
            __this.CheckCapacity (p0, size);
        }

        // Subclasses receive the builder p0 and an element count size. The method returns nothing,
        // so all its effects happen on p0 or through exceptions.
        [global::Android.Runtime.Register ("checkCapacity", "(Ljava/lang/Object;I)V", "GetCheckCapacity_Ljava_lang_Object_IHandler")]
        protected abstract void CheckCapacity (global::Java.Lang.Object? p0, int size);

        static Delegate? cb_collectionIterator_Ljava_lang_Object_;
        static Delegate GetCollectionIterator_Ljava_lang_Object_Handler ()
        {
            if (cb_collectionIterator_Ljava_lang_Object_ == null)
                cb_collectionIterator_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CollectionIterator_Ljava_lang_Object_);
            return cb_collectionIterator_Ljava_lang_Object_;
        }

        // Bridge for collectionIterator. The managed IIterator is turned back into a local JNI
        // reference for the Java caller.
        static nint n_CollectionIterator_Ljava_lang_Object_ (nint jnienv, nint native__this, nint native_p0)
        {
            global::Kotlinx.Serialization.Internal.AbstractCollectionSerializer __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.AbstractCollectionSerializer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer)!;
            nint __ret = global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.CollectionIterator (p0));
            return __ret;
        }

        // Subclasses return a java.util.Iterator over the elements of the finished collection p0.
        [global::Android.Runtime.Register ("collectionIterator", "(Ljava/lang/Object;)Ljava/util/Iterator;", "GetCollectionIterator_Ljava_lang_Object_Handler")]
        protected abstract global::Java.Util.IIterator CollectionIterator (global::Java.Lang.Object? p0);

        static Delegate? cb_collectionSize_Ljava_lang_Object_;
        static Delegate GetCollectionSize_Ljava_lang_Object_Handler ()
        {
            if (cb_collectionSize_Ljava_lang_Object_ == null)
                cb_collectionSize_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_CollectionSize_Ljava_lang_Object_);
            return cb_collectionSize_Ljava_lang_Object_;
        }

        // Bridge for collectionSize, which returns the managed override's count directly.
        static int n_CollectionSize_Ljava_lang_Object_ (nint jnienv, nint native__this, nint native_p0)
        {
            global::Kotlinx.Serialization.Internal.AbstractCollectionSerializer __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.AbstractCollectionSerializer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer)!;
            int __ret = __this.CollectionSize (p0);
            return __ret;
        }

        // Subclasses report the element count of the finished collection p0, not of a builder.
        [global::Android.Runtime.Register ("collectionSize", "(Ljava/lang/Object;)I", "GetCollectionSize_Ljava_lang_Object_Handler")]
        protected abstract int CollectionSize (global::Java.Lang.Object? p0);

        static Delegate? cb_deserialize_Lkotlinx_serialization_encoding_Decoder_;
        static Delegate GetDeserialize_Lkotlinx_serialization_encoding_Decoder_Handler ()
        {
            if (cb_deserialize_Lkotlinx_serialization_encoding_Decoder_ == null)
                cb_deserialize_Lkotlinx_serialization_encoding_Decoder_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Deserialize_Lkotlinx_serialization_encoding_Decoder_);
            return cb_deserialize_Lkotlinx_serialization_encoding_Decoder_;
        }

        // Bridge that lets Java reach a managed override of Deserialize. Without an override, the
        // base method sends the call back into Java.
        static nint n_Deserialize_Lkotlinx_serialization_encoding_Decoder_ (nint jnienv, nint native__this, nint native_decoder)
        {
            global::Kotlinx.Serialization.Internal.AbstractCollectionSerializer __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.AbstractCollectionSerializer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The decoder handle is wrapped through the IDecoder interface, so any Java Decoder
            // implementation can be passed to the managed method.
            global::Kotlinx.Serialization.Encoding.IDecoder p0 = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Encoding.IDecoder> (native_decoder, JniHandleOwnership.DoNotTransfer)!;
            nint __ret = global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Deserialize (p0));
            return __ret;
        }

        // Asks the Java object to read a collection from decoder. A managed subclass can override
        // this, and the n_ bridge above routes Java callers to that override.
        [global::Android.Runtime.Register ("deserialize", "(Lkotlinx/serialization/encoding/Decoder;)Ljava/lang/Object;", "GetDeserialize_Lkotlinx_serialization_encoding_Decoder_Handler")]
        public virtual unsafe global::Java.Lang.Object? Deserialize (global::Kotlinx.Serialization.Encoding.IDecoder? decoder)
        {
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null decoder becomes a Java null. Otherwise the wrapper's existing handle is
                // passed without creating a new local reference.
                __args [0] = new JniArgumentValue ((decoder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) decoder).Handle);
                // The virtual JNI call dispatches to the most-derived Java implementation of
                // deserialize on this object.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("deserialize.(Lkotlinx/serialization/encoding/Decoder;)Ljava/lang/Object;", this, __args);
                // TransferLocalRef gives the returned local reference to the new wrapper, so no
                // separate delete is needed.
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                global::System.GC.KeepAlive (decoder);
            }
        }

        // Merge has no connector, so it cannot be overridden. It calls Java's merge with decoder
        // and an existing collection previous and returns the object Java produces.
        [global::Android.Runtime.Register ("merge", "(Lkotlinx/serialization/encoding/Decoder;Ljava/lang/Object;)Ljava/lang/Object;", "")]
        public unsafe global::Java.Lang.Object Merge (global::Kotlinx.Serialization.Encoding.IDecoder? decoder, global::Java.Lang.Object? previous)
        {
            // A fresh local reference is made for previous. It is deleted in the finally block,
            // whether or not the call throws.
            IntPtr native_previous = global::Android.Runtime.JNIEnv.ToLocalJniHandle (previous);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue ((decoder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) decoder).Handle);
                __args [1] = new JniArgumentValue (native_previous);
                // The nonvirtual call runs AbstractCollectionSerializer's own merge, skipping any
                // Java subclass override.
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("merge.(Lkotlinx/serialization/encoding/Decoder;Ljava/lang/Object;)Ljava/lang/Object;", this, __args);
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Frees the extra reference from ToLocalJniHandle. decoder needs no delete because
                // its existing handle was passed directly.
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_previous);
                global::System.GC.KeepAlive (decoder);
                global::System.GC.KeepAlive (previous);
            }
        }

        static Delegate? cb_serialize_Lkotlinx_serialization_encoding_Encoder_Ljava_lang_Object_;
        static Delegate GetSerialize_Lkotlinx_serialization_encoding_Encoder_Ljava_lang_Object_Handler ()
        {
            if (cb_serialize_Lkotlinx_serialization_encoding_Encoder_Ljava_lang_Object_ == null)
                cb_serialize_Lkotlinx_serialization_encoding_Encoder_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_Serialize_Lkotlinx_serialization_encoding_Encoder_Ljava_lang_Object_);
            return cb_serialize_Lkotlinx_serialization_encoding_Encoder_Ljava_lang_Object_;
        }

        // Bridge for serialize. It wraps both the encoder and the value, then runs the managed
        // override, which subclasses must provide.
        static void n_Serialize_Lkotlinx_serialization_encoding_Encoder_Ljava_lang_Object_ (nint jnienv, nint native__this, nint native_encoder, nint native_value)
        {
            global::Kotlinx.Serialization.Internal.AbstractCollectionSerializer __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.AbstractCollectionSerializer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Kotlinx.Serialization.Encoding.IEncoder encoder = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Encoding.IEncoder> (native_encoder, JniHandleOwnership.DoNotTransfer)!;
            global::Java.Lang.Object value = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_value, JniHandleOwnership.DoNotTransfer)!;
            __this.Serialize (encoder, value);
        }

        // Subclasses write value, the whole collection, to encoder.
        [global::Android.Runtime.Register ("serialize", "(Lkotlinx/serialization/encoding/Encoder;Ljava/lang/Object;)V", "GetSerialize_Lkotlinx_serialization_encoding_Encoder_Ljava_lang_Object_Handler")]
        public abstract void Serialize (global::Kotlinx.Serialization.Encoding.IEncoder? encoder, global::Java.Lang.Object? value);

        static Delegate? cb_toBuilder_Ljava_lang_Object_;
        static Delegate GetToBuilder_Ljava_lang_Object_Handler ()
        {
            if (cb_toBuilder_Ljava_lang_Object_ == null)
                cb_toBuilder_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_ToBuilder_Ljava_lang_Object_);
            return cb_toBuilder_Ljava_lang_Object_;
        }

        // Bridge for toBuilder. It returns the managed result as a new local reference.
        static nint n_ToBuilder_Ljava_lang_Object_ (nint jnienv, nint native__this, nint native_p0)
        {
            global::Kotlinx.Serialization.Internal.AbstractCollectionSerializer __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.AbstractCollectionSerializer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer)!;
            nint __ret = global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.ToBuilder (p0));
            return __ret;
        }

        // Subclasses turn a finished collection p0 into a builder object.
        [global::Android.Runtime.Register ("toBuilder", "(Ljava/lang/Object;)Ljava/lang/Object;", "GetToBuilder_Ljava_lang_Object_Handler")]
        protected abstract global::Java.Lang.Object ToBuilder (global::Java.Lang.Object? p0);

        static Delegate? cb_toResult_Ljava_lang_Object_;
        static Delegate GetToResult_Ljava_lang_Object_Handler ()
        {
            if (cb_toResult_Ljava_lang_Object_ == null)
                cb_toResult_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_ToResult_Ljava_lang_Object_);
            return cb_toResult_Ljava_lang_Object_;
        }

        // Bridge for toResult. It returns the managed result as a new local reference.
        static nint n_ToResult_Ljava_lang_Object_ (nint jnienv, nint native__this, nint native_p0)
        {
            global::Kotlinx.Serialization.Internal.AbstractCollectionSerializer __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.AbstractCollectionSerializer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer)!;
            nint __ret = global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.ToResult (p0));
            return __ret;
        }

        // Subclasses turn builder p0 into the finished collection.
        [global::Android.Runtime.Register ("toResult", "(Ljava/lang/Object;)Ljava/lang/Object;", "GetToResult_Ljava_lang_Object_Handler")]
        protected abstract global::Java.Lang.Object ToResult (global::Java.Lang.Object? p0);

        static Delegate? cb_getDescriptor;
        static Delegate GetGetDescriptorHandler ()
        {
            if (cb_getDescriptor == null)
                cb_getDescriptor = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDescriptor);
            return cb_getDescriptor;
        }

        // Bridge for the descriptor getter. It reads the managed property and hands Java a local
        // reference to the descriptor.
        static nint n_GetDescriptor (nint jnienv, nint native__this)
        {
            global::Kotlinx.Serialization.Internal.AbstractCollectionSerializer __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.AbstractCollectionSerializer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Descriptor);
        }

        // Subclasses supply the serial descriptor. The getter, not the property, carries the
        // Register attribute because that is the member Java calls.
        public abstract global::Kotlinx.Serialization.Descriptors.ISerialDescriptor Descriptor {
            [global::Android.Runtime.Register ("getDescriptor", "()Lkotlinx/serialization/descriptors/SerialDescriptor;", "GetGetDescriptorHandler")]
            get;
        }
    }

    [global::Android.Runtime.Register ("kotlinx/serialization/internal/AbstractCollectionSerializer", DoNotGenerateAcw=true)]
    internal class AbstractCollectionSerializerInvoker : global::Kotlinx.Serialization.Internal.AbstractCollectionSerializer, IKSerializer, IDeserializationStrategy, IBaseStrategy, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable, ISerializationStrategy {
    
        /// <summary>
        /// The only constructor. It adopts an existing Java reference, so this type never creates
        /// Java objects itself.
        /// </summary>
        public AbstractCollectionSerializerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
        {
        }
        /// <summary>
        /// A separate table keyed to the invoker type, so ThresholdType and method lookups made
        /// here report the invoker rather than the abstract base.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/internal/AbstractCollectionSerializer", typeof (AbstractCollectionSerializerInvoker));

        /// <summary>
        /// Hides the base table so that the InstanceMethods calls below go through the invoker's
        /// _members.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Reports the invoker's managed type. ThresholdClass is not overridden, so it still comes
        /// from the base class table.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Forwards to Java's builder(). It passes null for the argument array because the
        /// signature takes no parameters.
        /// </summary>
        [global::Android.Runtime.Register ("builder", "()Ljava/lang/Object;", "GetBuilderHandler")]
        protected override unsafe global::Java.Lang.Object Builder ()
        {
            try {
                // The abstract invoke form calls the method on the Java object as its own class
                // implements it.
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("builder.()Ljava/lang/Object;", this, null);
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
            }
        }

        /// <summary>
        /// Forwards builderSize to Java and returns the int it produces.
        /// </summary>
        [global::Android.Runtime.Register ("builderSize", "(Ljava/lang/Object;)I", "GetBuilderSize_Ljava_lang_Object_Handler")]
        protected override unsafe int BuilderSize (global::Java.Lang.Object? p0)
        {
            // Makes a local reference for p0, which is valid for this call only. It is released in
            // the finally block below.
            IntPtr native_p0 = global::Android.Runtime.JNIEnv.ToLocalJniHandle (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                // The Int32 variant returns the primitive result directly, with no handle to wrap
                // or release.
                var __rm = _members.InstanceMethods.InvokeAbstractInt32Method ("builderSize.(Ljava/lang/Object;)I", this, __args);
                return __rm;
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
                global::System.GC.KeepAlive (p0);
            }
        }

        /// <summary>
        /// Forwards checkCapacity to Java. Any exception Java throws surfaces from this call.
        /// </summary>
        [global::Android.Runtime.Register ("checkCapacity", "(Ljava/lang/Object;I)V", "GetCheckCapacity_Ljava_lang_Object_IHandler")]
        protected override unsafe void CheckCapacity (global::Java.Lang.Object? p0, int size)
        {
            IntPtr native_p0 = global::Android.Runtime.JNIEnv.ToLocalJniHandle (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (native_p0);
                // size is passed by value, so only the reference argument needs cleanup.
                __args [1] = new JniArgumentValue (size);
                _members.InstanceMethods.InvokeAbstractVoidMethod ("checkCapacity.(Ljava/lang/Object;I)V", this, __args);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
                global::System.GC.KeepAlive (p0);
            }
        }

        /// <summary>
        /// Forwards collectionIterator and wraps the returned Java iterator as IIterator.
        /// </summary>
        [global::Android.Runtime.Register ("collectionIterator", "(Ljava/lang/Object;)Ljava/util/Iterator;", "GetCollectionIterator_Ljava_lang_Object_Handler")]
        protected override unsafe global::Java.Util.IIterator CollectionIterator (global::Java.Lang.Object? p0)
        {
            IntPtr native_p0 = global::Android.Runtime.JNIEnv.ToLocalJniHandle (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("collectionIterator.(Ljava/lang/Object;)Ljava/util/Iterator;", this, __args);
                // The new wrapper takes ownership of the returned local reference.
                return global::Java.Lang.Object.GetObject<global::Java.Util.IIterator> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
                global::System.GC.KeepAlive (p0);
            }
        }

        /// <summary>
        /// Forwards collectionSize to Java and returns its count.
        /// </summary>
        [global::Android.Runtime.Register ("collectionSize", "(Ljava/lang/Object;)I", "GetCollectionSize_Ljava_lang_Object_Handler")]
        protected override unsafe int CollectionSize (global::Java.Lang.Object? p0)
        {
            IntPtr native_p0 = global::Android.Runtime.JNIEnv.ToLocalJniHandle (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                var __rm = _members.InstanceMethods.InvokeAbstractInt32Method ("collectionSize.(Ljava/lang/Object;)I", this, __args);
                return __rm;
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
                global::System.GC.KeepAlive (p0);
            }
        }

        /// <summary>
        /// Forwards serialize to Java, passing the existing handles of encoder and value, or Java
        /// nulls.
        /// </summary>
        [global::Android.Runtime.Register ("serialize", "(Lkotlinx/serialization/encoding/Encoder;Ljava/lang/Object;)V", "GetSerialize_Lkotlinx_serialization_encoding_Encoder_Ljava_lang_Object_Handler")]
        public override unsafe void Serialize (global::Kotlinx.Serialization.Encoding.IEncoder? encoder, global::Java.Lang.Object? value)
        {
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                // Casting the interface to Java.Lang.Object reads its JNI handle. No extra local
                // reference is made, so none is deleted in finally.
                __args [0] = new JniArgumentValue ((encoder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) encoder).Handle);
                __args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
                _members.InstanceMethods.InvokeAbstractVoidMethod ("serialize.(Lkotlinx/serialization/encoding/Encoder;Ljava/lang/Object;)V", this, __args);
            } finally {
                global::System.GC.KeepAlive (encoder);
                global::System.GC.KeepAlive (value);
            }
        }

        /// <summary>
        /// Forwards toBuilder and wraps the builder object Java returns.
        /// </summary>
        [global::Android.Runtime.Register ("toBuilder", "(Ljava/lang/Object;)Ljava/lang/Object;", "GetToBuilder_Ljava_lang_Object_Handler")]
        protected override unsafe global::Java.Lang.Object ToBuilder (global::Java.Lang.Object? p0)
        {
            IntPtr native_p0 = global::Android.Runtime.JNIEnv.ToLocalJniHandle (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("toBuilder.(Ljava/lang/Object;)Ljava/lang/Object;", this, __args);
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
                global::System.GC.KeepAlive (p0);
            }
        }

        /// <summary>
        /// Forwards toResult and wraps the finished collection Java returns.
        /// </summary>
        [global::Android.Runtime.Register ("toResult", "(Ljava/lang/Object;)Ljava/lang/Object;", "GetToResult_Ljava_lang_Object_Handler")]
        protected override unsafe global::Java.Lang.Object ToResult (global::Java.Lang.Object? p0)
        {
            IntPtr native_p0 = global::Android.Runtime.JNIEnv.ToLocalJniHandle (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("toResult.(Ljava/lang/Object;)Ljava/lang/Object;", this, __args);
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
                global::System.GC.KeepAlive (p0);
            }
        }

        /// <summary>
        /// Reads the descriptor from Java on every access. Nothing is cached here, so each read
        /// makes a new JNI call.
        /// </summary>
        public override unsafe global::Kotlinx.Serialization.Descriptors.ISerialDescriptor Descriptor {
            [global::Android.Runtime.Register ("getDescriptor", "()Lkotlinx/serialization/descriptors/SerialDescriptor;", "GetGetDescriptorHandler")]
            get {
                try {
                    // Calls getDescriptor with no arguments and wraps the returned
                    // SerialDescriptor through the ISerialDescriptor interface.
                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getDescriptor.()Lkotlinx/serialization/descriptors/SerialDescriptor;", this, null);
                    return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }
        }

    }
}
