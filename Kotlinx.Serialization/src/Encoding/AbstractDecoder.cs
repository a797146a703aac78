// Binding of kotlinx.serialization's AbstractDecoder (calls into Java go through stubs/Android).
using System;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Encoding {
	/// <summary>
	/// Base for decoders that read one value after another. Each member calls the Java method of the
	/// same name.
	/// </summary>
	[global::Android.Runtime.Register ("kotlinx/serialization/encoding/AbstractDecoder", DoNotGenerateAcw=true)]
	public abstract class AbstractDecoder : global::Java.Lang.Object, global::Kotlinx.Serialization.Encoding.IDecoder, global::Kotlinx.Serialization.Encoding.ICompositeDecoder {
		/// <summary>
		/// Member table for the Java AbstractDecoder class; every Invoke call below looks up its
		/// method by a name.signature string against this class, so each string must match the Java
		/// declaration exactly.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/encoding/AbstractDecoder", typeof (AbstractDecoder));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports AbstractDecoder as the managed peer type, so the runtime can tell this class
		/// apart from managed subclasses.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Only wraps an existing Java object; no constructor here creates a new Java instance.
		/// </summary>
		protected AbstractDecoder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Opens a nested structure described by descriptor and returns the composite decoder for
		/// its elements; EndStructure with the same descriptor is the matching call that closes it.
		/// </summary>
		[Register ("beginStructure", "(Lkotlinx/serialization/descriptors/SerialDescriptor;)Lkotlinx/serialization/encoding/CompositeDecoder;", "")]
		public virtual unsafe global::Kotlinx.Serialization.Encoding.ICompositeDecoder BeginStructure (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor)
		{
			// One JNI argument slot allocated on the stack; it lives only for this call, so
			// nothing needs freeing.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null descriptor is passed as a zero handle, which Java receives as null.
			__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : descriptor.Handle);
			// A virtual JNI call, so if the wrapped Java object belongs to a subclass that
			// overrides beginStructure, that override runs.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("beginStructure.(Lkotlinx/serialization/descriptors/SerialDescriptor;)Lkotlinx/serialization/encoding/CompositeDecoder;", this, __args);
			// TransferLocalRef gives the returned local reference to GetObject, which wraps it as
			// ICompositeDecoder; a zero handle yields null.
			return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Encoding.ICompositeDecoder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		[Register ("decodeBoolean", "()Z", "")]
		public virtual unsafe bool DecodeBoolean ()
		{
			// Passes a null argument pointer because the Java method takes no parameters; the
			// boolean comes back directly, with no reference to release.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("decodeBoolean.()Z", this, null);
		}

		/// <summary>
		/// The Element variants read the field at index within the structure described by
		/// descriptor, not the next standalone value; the index is not checked on this side.
		/// </summary>
		[Register ("decodeBooleanElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)Z", "")]
		public virtual unsafe bool DecodeBooleanElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : descriptor.Handle);
			// The second slot carries the element index as a Java int, in the order the signature
			// declares.
			__args [1] = new JniArgumentValue (index);
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("decodeBooleanElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;I)Z", this, __args);
		}

		[Register ("decodeByte", "()B", "")]
		public virtual unsafe sbyte DecodeByte ()
		{
			// Java byte (B) maps to sbyte, so a Java byte with all bits set, 0xFF, arrives as -1.
			return _members.InstanceMethods.InvokeVirtualSByteMethod ("decodeByte.()B", this, null);
		}

		[Register ("decodeByteElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)B", "")]
		public virtual unsafe sbyte DecodeByteElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : descriptor.Handle);
			__args [1] = new JniArgumentValue (index);
			return _members.InstanceMethods.InvokeVirtualSByteMethod ("decodeByteElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;I)B", this, __args);
		}

		[Register ("decodeChar", "()C", "")]
		public virtual unsafe char DecodeChar ()
		{
			// A Java char is one 16-bit UTF-16 unit, which matches a C# char one to one.
			return _members.InstanceMethods.InvokeVirtualCharMethod ("decodeChar.()C", this, null);
		}

		[Register ("decodeCharElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)C", "")]
		public virtual unsafe char DecodeCharElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : descriptor.Handle);
			__args [1] = new JniArgumentValue (index);
			return _members.InstanceMethods.InvokeVirtualCharMethod ("decodeCharElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;I)C", this, __args);
		}

		[Register ("decodeDouble", "()D", "")]
		public virtual unsafe double DecodeDouble ()
		{
			return _members.InstanceMethods.InvokeVirtualDoubleMethod ("decodeDouble.()D", this, null);
		}

		[Register ("decodeDoubleElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)D", "")]
		public virtual unsafe double DecodeDoubleElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : descriptor.Handle);
			__args [1] = new JniArgumentValue (index);
			return _members.InstanceMethods.InvokeVirtualDoubleMethod ("decodeDoubleElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;I)D", this, __args);
		}

		[Register ("decodeFloat", "()F", "")]
		public virtual unsafe float DecodeFloat ()
		{
			// Java float (F) is read through the Single variant, matching System.Single.
			return _members.InstanceMethods.InvokeVirtualSingleMethod ("decodeFloat.()F", this, null);
		}

		[Register ("decodeFloatElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)F", "")]
		public virtual unsafe float DecodeFloatElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : descriptor.Handle);
			__args [1] = new JniArgumentValue (index);
			return _members.InstanceMethods.InvokeVirtualSingleMethod ("decodeFloatElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;I)F", this, __args);
		}

		[Register ("decodeInt", "()I", "")]
		public virtual unsafe int DecodeInt ()
		{
			// Java int (I) maps to Int32 here, just as long (J) maps to Int64 and short (S) to
			// Int16 in the methods below.
			return _members.InstanceMethods.InvokeVirtualInt32Method ("decodeInt.()I", this, null);
		}

		[Register ("decodeIntElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)I", "")]
		public virtual unsafe int DecodeIntElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : descriptor.Handle);
			__args [1] = new JniArgumentValue (index);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("decodeIntElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;I)I", this, __args);
		}

		[Register ("decodeLong", "()J", "")]
		public virtual unsafe long DecodeLong ()
		{
			return _members.InstanceMethods.InvokeVirtualInt64Method ("decodeLong.()J", this, null);
		}

		[Register ("decodeLongElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)J", "")]
		public virtual unsafe long DecodeLongElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : descriptor.Handle);
			__args [1] = new JniArgumentValue (index);
			return _members.InstanceMethods.InvokeVirtualInt64Method ("decodeLongElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;I)J", this, __args);
		}

		[Register ("decodeShort", "()S", "")]
		public virtual unsafe short DecodeShort ()
		{
			return _members.InstanceMethods.InvokeVirtualInt16Method ("decodeShort.()S", this, null);
		}

		[Register ("decodeShortElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)S", "")]
		public virtual unsafe short DecodeShortElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : descriptor.Handle);
			__args [1] = new JniArgumentValue (index);
			return _members.InstanceMethods.InvokeVirtualInt16Method ("decodeShortElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;I)S", this, __args);
		}

		[Register ("decodeString", "()Ljava/lang/String;", "")]
		public virtual unsafe string DecodeString ()
		{
			// A string comes back as an object reference, unlike the primitive results above, so
			// it has to be converted.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("decodeString.()Ljava/lang/String;", this, null);
			// GetString copies the Java string into a managed one and, with TransferLocalRef,
			// deletes the local reference; a null Java string gives null.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		[Register ("decodeStringElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)Ljava/lang/String;", "")]
		public virtual unsafe string DecodeStringElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : descriptor.Handle);
			__args [1] = new JniArgumentValue (index);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("decodeStringElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;I)Ljava/lang/String;", this, __args);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Returns the index of the chosen constant as an int; the constants it is chosen from are
		/// described by enumDescriptor.
		/// </summary>
		[Register ("decodeEnum", "(Lkotlinx/serialization/descriptors/SerialDescriptor;)I", "")]
		public virtual unsafe int DecodeEnum (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor enumDescriptor)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((enumDescriptor == null) ? IntPtr.Zero : enumDescriptor.Handle);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("decodeEnum.(Lkotlinx/serialization/descriptors/SerialDescriptor;)I", this, __args);
		}

		/// <summary>
		/// Returns a decoder for the content of the inline value, typed as a plain IDecoder and not
		/// as a composite decoder.
		/// </summary>
		[Register ("decodeInline", "(Lkotlinx/serialization/descriptors/SerialDescriptor;)Lkotlinx/serialization/encoding/Decoder;", "")]
		public virtual unsafe global::Kotlinx.Serialization.Encoding.IDecoder DecodeInline (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor inlineDescriptor)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((inlineDescriptor == null) ? IntPtr.Zero : inlineDescriptor.Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("decodeInline.(Lkotlinx/serialization/descriptors/SerialDescriptor;)Lkotlinx/serialization/encoding/Decoder;", this, __args);
			return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Encoding.IDecoder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		[Register ("decodeInlineElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)Lkotlinx/serialization/encoding/Decoder;", "")]
		public virtual unsafe global::Kotlinx.Serialization.Encoding.IDecoder DecodeInlineElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : descriptor.Handle);
			__args [1] = new JniArgumentValue (index);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("decodeInlineElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;I)Lkotlinx/serialization/encoding/Decoder;", this, __args);
			return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Encoding.IDecoder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Reports as a Java boolean whether a non-null value follows; DecodeNull below handles the
		/// null case.
		/// </summary>
		[Register ("decodeNotNullMark", "()Z", "")]
		public virtual unsafe bool DecodeNotNullMark ()
		{
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("decodeNotNullMark.()Z", this, null);
		}

		[Register ("decodeNull", "()Ljava/lang/Void;", "")]
		public virtual unsafe global::Java.Lang.Void DecodeNull ()
		{
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("decodeNull.()Ljava/lang/Void;", this, null);
			// The Java return type is Void, so the result is read as an object reference and
			// wrapped like the other object results.
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Void> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Hands the whole value to deserializer, which drives this decoder; the result is wrapped
		/// as a plain Java.Lang.Object, so callers cast it themselves.
		/// </summary>
		[Register ("decodeSerializableValue", "(Lkotlinx/serialization/DeserializationStrategy;)Ljava/lang/Object;", "")]
		public virtual unsafe global::Java.Lang.Object DecodeSerializableValue (global::Kotlinx.Serialization.IDeserializationStrategy deserializer)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((deserializer == null) ? IntPtr.Zero : deserializer.Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("decodeSerializableValue.(Lkotlinx/serialization/DeserializationStrategy;)Ljava/lang/Object;", this, __args);
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Has the same call shape as DecodeSerializableValue but binds to the nullable Java
		/// variant, so null is a valid result.
		/// </summary>
		[Register ("decodeNullableSerializableValue", "(Lkotlinx/serialization/DeserializationStrategy;)Ljava/lang/Object;", "")]
		public virtual unsafe global::Java.Lang.Object DecodeNullableSerializableValue (global::Kotlinx.Serialization.IDeserializationStrategy deserializer)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((deserializer == null) ? IntPtr.Zero : deserializer.Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("decodeNullableSerializableValue.(Lkotlinx/serialization/DeserializationStrategy;)Ljava/lang/Object;", this, __args);
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		[Register ("decodeSerializableElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;ILkotlinx/serialization/DeserializationStrategy;Ljava/lang/Object;)Ljava/lang/Object;", "")]
		public virtual unsafe global::Java.Lang.Object DecodeSerializableElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index, global::Kotlinx.Serialization.IDeserializationStrategy deserializer, global::Java.Lang.Object previousValue)
		{
			// Four slots hold descriptor, element index, deserializer and previousValue, in the
			// order of the JNI signature; a different order would no longer match the signature's
			// types.
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : descriptor.Handle);
			__args [1] = new JniArgumentValue (index);
			__args [2] = new JniArgumentValue ((deserializer == null) ? IntPtr.Zero : deserializer.Handle);
			// previousValue may be null, in which case it reaches Java as a zero handle.
			__args [3] = new JniArgumentValue ((previousValue == null) ? IntPtr.Zero : previousValue.Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("decodeSerializableElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;ILkotlinx/serialization/DeserializationStrategy;Ljava/lang/Object;)Ljava/lang/Object;", this, __args);
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		[Register ("decodeNullableSerializableElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;ILkotlinx/serialization/DeserializationStrategy;Ljava/lang/Object;)Ljava/lang/Object;", "")]
		public virtual unsafe global::Java.Lang.Object DecodeNullableSerializableElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index, global::Kotlinx.Serialization.IDeserializationStrategy deserializer, global::Java.Lang.Object previousValue)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : descriptor.Handle);
			__args [1] = new JniArgumentValue (index);
			__args [2] = new JniArgumentValue ((deserializer == null) ? IntPtr.Zero : deserializer.Handle);
			__args [3] = new JniArgumentValue ((previousValue == null) ? IntPtr.Zero : previousValue.Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("decodeNullableSerializableElement.(Lkotlinx/serialization/descriptors/SerialDescriptor;ILkotlinx/serialization/DeserializationStrategy;Ljava/lang/Object;)Ljava/lang/Object;", this, __args);
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Returns the element count as a Java int; in kotlinx, -1 means the size is not known in
		/// advance.
		/// </summary>
		[Register ("decodeCollectionSize", "(Lkotlinx/serialization/descriptors/SerialDescriptor;)I", "")]
		public virtual unsafe int DecodeCollectionSize (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : descriptor.Handle);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("decodeCollectionSize.(Lkotlinx/serialization/descriptors/SerialDescriptor;)I", this, __args);
		}

		[Register ("decodeSequentially", "()Z", "")]
		public virtual unsafe bool DecodeSequentially ()
		{
			// In kotlinx, true means the elements can be read in order without asking
			// DecodeElementIndex for each one.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("decodeSequentially.()Z", this, null);
		}

		[Register ("decodeElementIndex", "(Lkotlinx/serialization/descriptors/SerialDescriptor;)I", "")]
		public virtual unsafe int DecodeElementIndex (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : descriptor.Handle);
			// Returns the index of the next element within descriptor; kotlinx uses negative
			// constants to mark the end of the structure.
			return _members.InstanceMethods.InvokeVirtualInt32Method ("decodeElementIndex.(Lkotlinx/serialization/descriptors/SerialDescriptor;)I", this, __args);
		}

		[Register ("endStructure", "(Lkotlinx/serialization/descriptors/SerialDescriptor;)V", "")]
		public virtual unsafe void EndStructure (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((descriptor == null) ? IntPtr.Zero : descriptor.Handle);
			// A void call with nothing to wrap; it closes the structure that BeginStructure opened
			// for the same descriptor.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("endStructure.(Lkotlinx/serialization/descriptors/SerialDescriptor;)V", this, __args);
		}
	}
}
