using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using Kotlin;
using Kotlinx.Serialization;
using Kotlinx.Serialization.Descriptors;
using Kotlinx.Serialization.Modules;

namespace Kotlinx.Serialization.Encoding
{
	/// <summary>
	/// The named invoker wraps encoders that come from the Java side, so implementations must be
	/// Java peers, as the base interfaces require.
	/// </summary>
	[global::Android.Runtime.Register ("kotlinx/serialization/encoding/CompositeEncoder", "", "Kotlinx.Serialization.Encoding.ICompositeEncoderInvoker")]
	public interface ICompositeEncoder : IBaseEncoder, global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable {
		/// <summary>
		/// The signature (...IZ)V reads as descriptor, int index and boolean value, returning void.
		/// The sibling methods differ only in the code for the value.
		/// </summary>
		[global::Android.Runtime.Register ("encodeBooleanElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;IZ)V", "GetEncodeBooleanElement_Lkotlinx_serialization_descriptors_SerialDescriptor_IZHandler:Kotlinx.Serialization.Encoding.ICompositeEncoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		void EncodeBooleanElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index, bool value);

		/// <summary>
		/// Java byte is signed, so the value is sbyte: to write 200, a caller must first wrap it to
		/// -56.
		/// </summary>
		[global::Android.Runtime.Register ("encodeByteElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;IB)V", "GetEncodeByteElement_Lkotlinx_serialization_descriptors_SerialDescriptor_IBHandler:Kotlinx.Serialization.Encoding.ICompositeEncoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		void EncodeByteElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index, sbyte value);

		/// <summary>
		/// JNI type C is a 16-bit UTF-16 unit, so any .NET char passes unchanged.
		/// </summary>
		[global::Android.Runtime.Register ("encodeCharElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;IC)V", "GetEncodeCharElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ICHandler:Kotlinx.Serialization.Encoding.ICompositeEncoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		void EncodeCharElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index, char value);

		[global::Android.Runtime.Register ("encodeDoubleElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;ID)V", "GetEncodeDoubleElement_Lkotlinx_serialization_descriptors_SerialDescriptor_IDHandler:Kotlinx.Serialization.Encoding.ICompositeEncoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		void EncodeDoubleElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index, double value);

		[global::Android.Runtime.Register ("encodeFloatElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;IF)V", "GetEncodeFloatElement_Lkotlinx_serialization_descriptors_SerialDescriptor_IFHandler:Kotlinx.Serialization.Encoding.ICompositeEncoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		void EncodeFloatElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index, float value);

		/// <summary>
		/// Returns an encoder for an inline-class element. The caller writes the element's
		/// underlying value through it instead of calling another Encode...Element for the same
		/// index.
		/// </summary>
		[global::Android.Runtime.Register ("encodeInlineElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)Lkotlinx/serialization/encoding/Encoder;", "GetEncodeInlineElement_Lkotlinx_serialization_descriptors_SerialDescriptor_IHandler:Kotlinx.Serialization.Encoding.ICompositeEncoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		global::Kotlinx.Serialization.Encoding.IEncoder EncodeInlineElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index);

		[global::Android.Runtime.Register ("encodeIntElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;II)V", "GetEncodeIntElement_Lkotlinx_serialization_descriptors_SerialDescriptor_IIHandler:Kotlinx.Serialization.Encoding.ICompositeEncoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		void EncodeIntElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index, int value);

		/// <summary>
		/// JNI type J is a 64-bit Java long and matches .NET long exactly.
		/// </summary>
		[global::Android.Runtime.Register ("encodeLongElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;IJ)V", "GetEncodeLongElement_Lkotlinx_serialization_descriptors_SerialDescriptor_IJHandler:Kotlinx.Serialization.Encoding.ICompositeEncoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		void EncodeLongElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index, long value);

		/// <summary>
		/// T is erased at the JNI boundary, so the value travels as Java.Lang.Object and the
		/// serializer must accept that runtime type. Here value may be null, which the serializer
		/// for a nullable element has to handle.
		/// </summary>
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		[global::Android.Runtime.Register ("encodeNullableSerializableElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;ILkotlinx/serialization/SerializationStrategy;Ljava/lang/Object;)V", "GetEncodeNullableSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_Handler:Kotlinx.Serialization.Encoding.ICompositeEncoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		void EncodeNullableSerializableElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index, global::Kotlinx.Serialization.ISerializationStrategy serializer, global::Java.Lang.Object? value);

		/// <summary>
		/// Non-null counterpart of the nullable method: value is declared non-null, so a null
		/// should go through EncodeNullableSerializableElement instead.
		/// </summary>
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		[global::Android.Runtime.Register ("encodeSerializableElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;ILkotlinx/serialization/SerializationStrategy;Ljava/lang/Object;)V", "GetEncodeSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_Handler:Kotlinx.Serialization.Encoding.ICompositeEncoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		void EncodeSerializableElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index, global::Kotlinx.Serialization.ISerializationStrategy serializer, global::Java.Lang.Object value);

		[global::Android.Runtime.Register ("encodeShortElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;IS)V", "GetEncodeShortElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ISHandler:Kotlinx.Serialization.Encoding.ICompositeEncoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		void EncodeShortElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index, short value);

		/// <summary>
		/// The .NET string is marshalled to java.lang.String, and the parameter is declared
		/// non-null.
		/// </summary>
		[global::Android.Runtime.Register ("encodeStringElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;ILjava/lang/String;)V", "GetEncodeStringElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILjava_lang_String_Handler:Kotlinx.Serialization.Encoding.ICompositeEncoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		void EncodeStringElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index, string value);

		/// <summary>
		/// Closes the structure these elements belong to. Call it once after the last element, with
		/// the same descriptor, since the output may stay incomplete until then.
		/// </summary>
		[global::Android.Runtime.Register ("endStructure", "(Lkotlinx/serialization/descriptors/SerialDescriptor;)V", "GetEndStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_Handler:Kotlinx.Serialization.Encoding.ICompositeEncoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		void EndStructure (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor);

		/// <summary>
		/// Checked before writing an element whose value equals its default. True means write it
		/// anyway; false lets the serializer leave the element out, so the reader later falls back
		/// to the default.
		/// </summary>
		[global::Android.Runtime.Register ("shouldEncodeElementDefault", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)Z", "GetShouldEncodeElementDefault_Lkotlinx_serialization_descriptors_SerialDescriptor_IHandler:Kotlinx.Serialization.Encoding.ICompositeEncoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		bool ShouldEncodeElementDefault (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index);
	}
}
