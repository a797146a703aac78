/*
 * Exposes static Kotlin functions from the kotlinx.serialization builtins as C# static methods,
 * each returning an IKSerializer. Every method takes the same path: it forms a constant key from
 * the Java method name and its JNI signature, packs any serializer arguments into a
 * stack-allocated JNI argument array as raw handles, calls the static Java method through the
 * shared _members table, and wraps the returned local reference. Arguments are kept reachable
 * until the Java call returns. Serializers for compound types are built from serializers for their
 * parts, so calls can nest, for example MapSerializer(ListSerializer(x), y).
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Kotlinx.Serialization.Builtins;

[global::Android.Runtime.Register ("kotlinx/serialization/builtins/BuiltinSerializersKt", DoNotGenerateAcw=true)]
[global::Java.Interop.JavaTypeParameters (new string [] {"A", "B", "C", "E", "K", "T", "V"})]
public sealed partial class BuiltinSerializersKt : global::Java.Lang.Object
{
    // Shared lookup table for the Java class, keyed by its JNI name and tied to this managed type.
    // Every static call below and every threshold member reads from this one instance, so a wrong
    // class name here would break all of them.
    static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/builtins/BuiltinSerializersKt", typeof (BuiltinSerializersKt));

    // Raw JNI handle of the Java class, read through the peer type held in _members.
    internal static IntPtr class_ref {
        get { return _members.JniPeerType.PeerReference.Handle; }
    }

    // Hands the base Java.Lang.Object the same member table, so base-class peer handling resolves
    // against this Java class rather than java/lang/Object.
    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    public override global::Java.Interop.JniPeerMembers JniPeerMembers {
        get { return _members; }
    }

    // Java-class half of the threshold pair. It is read from _members like ThresholdType below, so
    // the two always describe the same Java and managed class.
    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    protected override IntPtr ThresholdClass {
        get { return _members.JniPeerType.PeerReference.Handle; }
    }

    // ManagedPeerType is the typeof(BuiltinSerializersKt) passed when _members was built.
    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    protected override global::System.Type ThresholdType {
        get { return _members.ManagedPeerType; }
    }

    // Wraps an existing Java reference, with transfer telling the wrapper how to treat ownership
    // of that handle. It is internal and every public member is static, so outside code never
    // constructs one directly.
    internal BuiltinSerializersKt (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
    {
    }

    // The JNI signature takes a KClass and then an element KSerializer, in that order. The type
    // parameters record that the element type E must extend T, but the managed signature keeps
    // neither, so the caller must match kClass and elementSerializer themselves.
    [Register ("ArraySerializer", "(Lkotlin/reflect/KClass;Lkotlinx/serialization/KSerializer;)Lkotlinx/serialization/KSerializer;", "")]
    [global::Java.Interop.JavaTypeParameters (new string [] {"T", "E extends T"})]
    public static unsafe IKSerializer ArraySerializer (global::Kotlin.Reflect.IKClass kClass, IKSerializer elementSerializer)
    {
        // The key is the method name, a dot, then the same JNI signature as in the Register
        // attribute. If the two disagree, the static method lookup fails when the call is made,
        // not at build time.
        const string __id = "ArraySerializer.(Lkotlin/reflect/KClass;Lkotlinx/serialization/KSerializer;)Lkotlinx/serialization/KSerializer;";
        try {
            // One stack slot per parameter in signature order. Stack memory is released on return
            // and needs no pinning or freeing.
            JniArgumentValue* __args = stackalloc JniArgumentValue [2];
            // A null argument becomes IntPtr.Zero, which is a Java null. A non-null argument is
            // cast to Java.Lang.Object to read its handle, so an IKClass implemented by a type
            // outside Java.Lang.Object throws InvalidCastException here, before any Java call.
            __args [0] = new JniArgumentValue ((kClass == null) ? IntPtr.Zero : ((global::Java.Lang.Object) kClass).Handle);
            __args [1] = new JniArgumentValue ((elementSerializer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) elementSerializer).Handle);
            // The call returns a JniObjectReference that holds a local reference to the serializer
            // Java produced.
            var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
            // TransferLocalRef gives the local reference to the wrapper being returned. The
            // wrapper takes ownership, so the reference is neither leaked nor released twice.
            return global::Java.Lang.Object.GetObject<IKSerializer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        } finally {
            // Only raw handles were copied into __args, so nothing else keeps the managed wrappers
            // reachable during the call. Keeping them alive until after the call prevents a
            // finalizer from releasing Java references the call still uses, and the finally block
            // keeps this true when the Java method throws.
            global::System.GC.KeepAlive (kClass);
            global::System.GC.KeepAlive (elementSerializer);
        }
    }

    [Register ("BooleanArraySerializer", "()Lkotlinx/serialization/KSerializer;", "")]
    public static unsafe IKSerializer BooleanArraySerializer ()
    {
        const string __id = "BooleanArraySerializer.()Lkotlinx/serialization/KSerializer;";
        // A null argument pointer matches the empty parameter list "()". With no arguments to keep
        // alive, no try/finally is needed.
        var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
        return global::Java.Lang.Object.GetObject<IKSerializer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
    }

    /// <summary>
    /// Returns a serializer for byte array values.
    /// </summary>
    [Register ("ByteArraySerializer", "()Lkotlinx/serialization/KSerializer;", "")]
    public static unsafe IKSerializer ByteArraySerializer ()
    {
        const string __id = "ByteArraySerializer.()Lkotlinx/serialization/KSerializer;";
        var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
        return global::Java.Lang.Object.GetObject<IKSerializer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
    }

    // Same shape as BooleanArraySerializer: a fixed key, no arguments, and the result wrapped with
    // ownership of its local reference.
    [Register ("CharArraySerializer", "()Lkotlinx/serialization/KSerializer;", "")]
    public static unsafe IKSerializer CharArraySerializer ()
    {
        const string __id = "CharArraySerializer.()Lkotlinx/serialization/KSerializer;";
        var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
        return global::Java.Lang.Object.GetObject<IKSerializer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
    }

    [Register ("DoubleArraySerializer", "()Lkotlinx/serialization/KSerializer;", "")]
    public static unsafe IKSerializer DoubleArraySerializer ()
    {
        const string __id = "DoubleArraySerializer.()Lkotlinx/serialization/KSerializer;";
        var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
        return global::Java.Lang.Object.GetObject<IKSerializer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
    }

    [Register ("FloatArraySerializer", "()Lkotlinx/serialization/KSerializer;", "")]
    public static unsafe IKSerializer FloatArraySerializer ()
    {
        const string __id = "FloatArraySerializer.()Lkotlinx/serialization/KSerializer;";
        var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
        return global::Java.Lang.Object.GetObject<IKSerializer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
    }

    [Register ("IntArraySerializer", "()Lkotlinx/serialization/KSerializer;", "")]
    public static unsafe IKSerializer IntArraySerializer ()
    {
        const string __id = "IntArraySerializer.()Lkotlinx/serialization/KSerializer;";
        var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
        return global::Java.Lang.Object.GetObject<IKSerializer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
    }

    // The Java side knows T, but the managed return type is the non-generic IKSerializer. The
    // element type is therefore lost here, and callers must track which element type the list
    // serializer handles.
    [Register ("ListSerializer", "(Lkotlinx/serialization/KSerializer;)Lkotlinx/serialization/KSerializer;", "")]
    [global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
    public static unsafe IKSerializer ListSerializer (IKSerializer elementSerializer)
    {
        const string __id = "ListSerializer.(Lkotlinx/serialization/KSerializer;)Lkotlinx/serialization/KSerializer;";
        try {
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            // A single slot. Null again maps to IntPtr.Zero, and the cast fails for an
            // IKSerializer not backed by Java.Lang.Object.
            __args [0] = new JniArgumentValue ((elementSerializer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) elementSerializer).Handle);
            var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
            return global::Java.Lang.Object.GetObject<IKSerializer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        } finally {
            global::System.GC.KeepAlive (elementSerializer);
        }
    }

    [Register ("LongArraySerializer", "()Lkotlinx/serialization/KSerializer;", "")]
    public static unsafe IKSerializer LongArraySerializer ()
    {
        const string __id = "LongArraySerializer.()Lkotlinx/serialization/KSerializer;";
        var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
        return global::Java.Lang.Object.GetObject<IKSerializer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
    }

    // Key then value is the only order the signature accepts. Both parameters have the same
    // managed type, so swapping them still compiles but gives the Java method the serializers in
    // the wrong roles.
    [Register ("MapEntrySerializer", "(Lkotlinx/serialization/KSerializer;Lkotlinx/serialization/KSerializer;)Lkotlinx/serialization/KSerializer;", "")]
    [global::Java.Interop.JavaTypeParameters (new string [] {"K", "V"})]
    public static unsafe IKSerializer MapEntrySerializer (IKSerializer keySerializer, IKSerializer valueSerializer)
    {
        const string __id = "MapEntrySerializer.(Lkotlinx/serialization/KSerializer;Lkotlinx/serialization/KSerializer;)Lkotlinx/serialization/KSerializer;";
        try {
            JniArgumentValue* __args = stackalloc JniArgumentValue [2];
            __args [0] = new JniArgumentValue ((keySerializer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) keySerializer).Handle);
            __args [1] = new JniArgumentValue ((valueSerializer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) valueSerializer).Handle);
            var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
            return global::Java.Lang.Object.GetObject<IKSerializer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        } finally {
            global::System.GC.KeepAlive (keySerializer);
            global::System.GC.KeepAlive (valueSerializer);
        }
    }

    // Identical argument handling to MapEntrySerializer; only the Java method name in the key
    // differs.
    [Register ("MapSerializer", "(Lkotlinx/serialization/KSerializer;Lkotlinx/serialization/KSerializer;)Lkotlinx/serialization/KSerializer;", "")]
    [global::Java.Interop.JavaTypeParameters (new string [] {"K", "V"})]
    public static unsafe IKSerializer MapSerializer (IKSerializer keySerializer, IKSerializer valueSerializer)
    {
        const string __id = "MapSerializer.(Lkotlinx/serialization/KSerializer;Lkotlinx/serialization/KSerializer;)Lkotlinx/serialization/KSerializer;";
        try {
            JniArgumentValue* __args = stackalloc JniArgumentValue [2];
            __args [0] = new JniArgumentValue ((keySerializer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) keySerializer).Handle);
            __args [1] = new JniArgumentValue ((valueSerializer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) valueSerializer).Handle);
            var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
            return global::Java.Lang.Object.GetObject<IKSerializer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        } finally {
            global::System.GC.KeepAlive (keySerializer);
            global::System.GC.KeepAlive (valueSerializer);
        }
    }

    // keySerializer fills slot 0 and valueSerializer slot 1, matching the two KSerializer
    // parameters of the signature in order.
    [Register ("PairSerializer", "(Lkotlinx/serialization/KSerializer;Lkotlinx/serialization/KSerializer;)Lkotlinx/serialization/KSerializer;", "")]
    [global::Java.Interop.JavaTypeParameters (new string [] {"K", "V"})]
    public static unsafe IKSerializer PairSerializer (IKSerializer keySerializer, IKSerializer valueSerializer)
    {
        const string __id = "PairSerializer.(Lkotlinx/serialization/KSerializer;Lkotlinx/serialization/KSerializer;)Lkotlinx/serialization/KSerializer;";
        try {
            JniArgumentValue* __args = stackalloc JniArgumentValue [2];
            __args [0] = new JniArgumentValue ((keySerializer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) keySerializer).Handle);
            __args [1] = new JniArgumentValue ((valueSerializer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) valueSerializer).Handle);
            var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
            return global::Java.Lang.Object.GetObject<IKSerializer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        } finally {
            global::System.GC.KeepAlive (keySerializer);
            global::System.GC.KeepAlive (valueSerializer);
        }
    }

    // Same single-argument pattern as ListSerializer; only the Java method name differs.
    [Register ("SetSerializer", "(Lkotlinx/serialization/KSerializer;)Lkotlinx/serialization/KSerializer;", "")]
    [global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
    public static unsafe IKSerializer SetSerializer (IKSerializer elementSerializer)
    {
        const string __id = "SetSerializer.(Lkotlinx/serialization/KSerializer;)Lkotlinx/serialization/KSerializer;";
        try {
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue ((elementSerializer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) elementSerializer).Handle);
            var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
            return global::Java.Lang.Object.GetObject<IKSerializer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        } finally {
            global::System.GC.KeepAlive (elementSerializer);
        }
    }

    // No-argument form like the other primitive-array methods, resolved by its own key.
    [Register ("ShortArraySerializer", "()Lkotlinx/serialization/KSerializer;", "")]
    public static unsafe IKSerializer ShortArraySerializer ()
    {
        const string __id = "ShortArraySerializer.()Lkotlinx/serialization/KSerializer;";
        var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
        return global::Java.Lang.Object.GetObject<IKSerializer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
    }

    // Three slots filled in a, b, c order to match the three KSerializer parameters. Each argument
    // gets its own KeepAlive in the finally block.
    [Register ("TripleSerializer", "(Lkotlinx/serialization/KSerializer;Lkotlinx/serialization/KSerializer;Lkotlinx/serialization/KSerializer;)Lkotlinx/serialization/KSerializer;", "")]
    [global::Java.Interop.JavaTypeParameters (new string [] {"A", "B", "C"})]
    public static unsafe IKSerializer TripleSerializer (IKSerializer aSerializer, IKSerializer bSerializer, IKSerializer cSerializer)
    {
        const string __id = "TripleSerializer.(Lkotlinx/serialization/KSerializer;Lkotlinx/serialization/KSerializer;Lkotlinx/serialization/KSerializer;)Lkotlinx/serialization/KSerializer;";
        try {
            JniArgumentValue* __args = stackalloc JniArgumentValue [3];
            __args [0] = new JniArgumentValue ((aSerializer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) aSerializer).Handle);
            __args [1] = new JniArgumentValue ((bSerializer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bSerializer).Handle);
            __args [2] = new JniArgumentValue ((cSerializer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cSerializer).Handle);
            var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
            return global::Java.Lang.Object.GetObject<IKSerializer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        } finally {
            global::System.GC.KeepAlive (aSerializer);
            global::System.GC.KeepAlive (bSerializer);
            global::System.GC.KeepAlive (cSerializer);
        }
    }

    // The Java method getNullable takes the serializer to adapt as its only argument. The source
    // serializer is therefore passed in explicitly and is not the object the call is made on.
    [Register ("getNullable", "(Lkotlinx/serialization/KSerializer;)Lkotlinx/serialization/KSerializer;", "")]
    [global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
    public static unsafe IKSerializer GetNullable (IKSerializer obj)
    {
        const string __id = "getNullable.(Lkotlinx/serialization/KSerializer;)Lkotlinx/serialization/KSerializer;";
        try {
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue ((obj == null) ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
            var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
            return global::Java.Lang.Object.GetObject<IKSerializer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        } finally {
            global::System.GC.KeepAlive (obj);
        }
    }

    // The Kotlin Unit instance is the sole argument, and the (Lkotlin/Unit;) signature is what
    // separates this serializer overload in the key and in the Register attribute.
    [Register ("serializer", "(Lkotlin/Unit;)Lkotlinx/serialization/KSerializer;", "")]
    public static unsafe IKSerializer Serializer (global::Kotlin.Unit obj)
    {
        const string __id = "serializer.(Lkotlin/Unit;)Lkotlinx/serialization/KSerializer;";
        try {
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue ((obj == null) ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
            var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
            return global::Java.Lang.Object.GetObject<IKSerializer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        } finally {
            global::System.GC.KeepAlive (obj);
        }
    }
}
