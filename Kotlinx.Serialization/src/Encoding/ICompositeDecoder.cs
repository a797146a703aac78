/*
 * Binds the Kotlin composite decoder to .NET; a deserializer reads the elements of one structure,
 * list or map through it. In the usual loop the caller asks DecodeElementIndex for the next index,
 * calls the Decode...Element method that matches that element's kind with the same descriptor and
 * index, and repeats until the end is signalled. When DecodeSequentially returns true, the caller
 * can skip the index calls and read elements 0 to n-1 in order instead. EndStructure closes the
 * structure after its last element. Each primitive method pairs a JNI return code with the
 * matching .NET type.
 */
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
	/// Implementations must be Java peers; the named invoker wraps decoders that come from the Java
	/// side.
	/// </summary>
	[global::Android.Runtime.Register ("kotlinx/serialization/encoding/CompositeDecoder", "", "Kotlinx.Serialization.Encoding.ICompositeDecoderInvoker")]
	public interface ICompositeDecoder : IBaseDecoder, global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable {
		/// <summary>
		/// Every element method takes the structure's descriptor and an element index. The index
		/// comes from DecodeElementIndex, or from a running count when decoding sequentially.
		/// </summary>
		[global::Android.Runtime.Register ("decodeBooleanElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)Z", "GetDecodeBooleanElement_Lkotlinx_serialization_descriptors_SerialDescriptor_IHandler:Kotlinx.Serialization.Encoding.ICompositeDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		bool DecodeBooleanElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index);

		/// <summary>
		/// JNI type B is a signed 8-bit Java byte, so the value arrives as sbyte rather than byte:
		/// a stored 0xFF becomes -1.
		/// </summary>
		[global::Android.Runtime.Register ("decodeByteElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)B", "GetDecodeByteElement_Lkotlinx_serialization_descriptors_SerialDescriptor_IHandler:Kotlinx.Serialization.Encoding.ICompositeDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		sbyte DecodeByteElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index);

		/// <summary>
		/// JNI type C is a 16-bit UTF-16 unit and matches .NET char one to one.
		/// </summary>
		[global::Android.Runtime.Register ("decodeCharElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)C", "GetDecodeCharElement_Lkotlinx_serialization_descriptors_SerialDescriptor_IHandler:Kotlinx.Serialization.Encoding.ICompositeDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		char DecodeCharElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index);

		/// <summary>
		/// Reports the number of items in a list or map up front when the format knows it, so
		/// sequential decoding knows where to stop without asking for indices. A result of -1 means
		/// the size is unknown.
		/// </summary>
		[global::Android.Runtime.Register ("decodeCollectionSize", "(Lkotlinx/serialization/descriptors/SerialDescriptor;)I", "GetDecodeCollectionSize_Lkotlinx_serialization_descriptors_SerialDescriptor_Handler:Kotlinx.Serialization.Encoding.ICompositeDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		int DecodeCollectionSize (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor);

		[global::Android.Runtime.Register ("decodeDoubleElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)D", "GetDecodeDoubleElement_Lkotlinx_serialization_descriptors_SerialDescriptor_IHandler:Kotlinx.Serialization.Encoding.ICompositeDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		double DecodeDoubleElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index);

		/// <summary>
		/// Returns the index of the next element to read. The loop stops when it returns the
		/// library's done constant (-1), and input that matches no element can produce the
		/// unknown-name constant. Indices need not arrive in ascending order.
		/// </summary>
		[global::Android.Runtime.Register ("decodeElementIndex", "(Lkotlinx/serialization/descriptors/SerialDescriptor;)I", "GetDecodeElementIndex_Lkotlinx_serialization_descriptors_SerialDescriptor_Handler:Kotlinx.Serialization.Encoding.ICompositeDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		int DecodeElementIndex (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor);

		[global::Android.Runtime.Register ("decodeFloatElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)F", "GetDecodeFloatElement_Lkotlinx_serialization_descriptors_SerialDescriptor_IHandler:Kotlinx.Serialization.Encoding.ICompositeDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		float DecodeFloatElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index);

		/// <summary>
		/// Returns a decoder for an inline-class element at index, from which the element's
		/// underlying value is read. The result is declared nullable, so the caller should check
		/// it.
		/// </summary>
		[global::Android.Runtime.Register ("decodeInlineElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)Lkotlinx/serialization/encoding/Decoder;", "GetDecodeInlineElement_Lkotlinx_serialization_descriptors_SerialDescriptor_IHandler:Kotlinx.Serialization.Encoding.ICompositeDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		global::Kotlinx.Serialization.Encoding.IDecoder? DecodeInlineElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index);

		[global::Android.Runtime.Register ("decodeIntElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)I", "GetDecodeIntElement_Lkotlinx_serialization_descriptors_SerialDescriptor_IHandler:Kotlinx.Serialization.Encoding.ICompositeDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		int DecodeIntElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index);

		/// <summary>
		/// JNI type J is a 64-bit Java long and maps to long without loss.
		/// </summary>
		[global::Android.Runtime.Register ("decodeLongElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)J", "GetDecodeLongElement_Lkotlinx_serialization_descriptors_SerialDescriptor_IHandler:Kotlinx.Serialization.Encoding.ICompositeDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		long DecodeLongElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index);

		/// <summary>
		/// The Java method is generic in T, but T is erased at the JNI boundary, so values cross as
		/// Java.Lang.Object and the caller must cast. previousValue carries an existing value for
		/// the element, or null. The result is null when the input holds null for this element.
		/// </summary>
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		[global::Android.Runtime.Register ("decodeNullableSerializableElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;ILkotlinx/serialization/DeserializationStrategy;Ljava/lang/Object;)Ljava/lang/Object;", "GetDecodeNullableSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_DeserializationStrategy_Ljava_lang_Object_Handler:Kotlinx.Serialization.Encoding.ICompositeDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		global::Java.Lang.Object? DecodeNullableSerializableElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index, global::Kotlinx.Serialization.IDeserializationStrategy deserializer, global::Java.Lang.Object? previousValue);

		/// <summary>
		/// True means elements can be read in order, from 0 up to ElementsCount - 1 (or up to
		/// DecodeCollectionSize items), without calling DecodeElementIndex. False means the index
		/// loop is required.
		/// </summary>
		[global::Android.Runtime.Register ("decodeSequentially", "()Z", "GetDecodeSequentiallyHandler:Kotlinx.Serialization.Encoding.ICompositeDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		bool DecodeSequentially ();

		/// <summary>
		/// Same as the nullable variant, but its result is declared non-null, so it suits elements
		/// whose type cannot be null. previousValue may still be null.
		/// </summary>
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		[global::Android.Runtime.Register ("decodeSerializableElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;ILkotlinx/serialization/DeserializationStrategy;Ljava/lang/Object;)Ljava/lang/Object;", "GetDecodeSerializableElement_Lkotlinx_serialization_descriptors_SerialDescriptor_ILkotlinx_serialization_DeserializationStrategy_Ljava_lang_Object_Handler:Kotlinx.Serialization.Encoding.ICompositeDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		global::Java.Lang.Object DecodeSerializableElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index, global::Kotlinx.Serialization.IDeserializationStrategy deserializer, global::Java.Lang.Object? previousValue);

		[global::Android.Runtime.Register ("decodeShortElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)S", "GetDecodeShortElement_Lkotlinx_serialization_descriptors_SerialDescriptor_IHandler:Kotlinx.Serialization.Encoding.ICompositeDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		short DecodeShortElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index);

		/// <summary>
		/// JNI type Ljava/lang/String; is marshalled to a .NET string, which is declared non-null
		/// here.
		/// </summary>
		[global::Android.Runtime.Register ("decodeStringElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)Ljava/lang/String;", "GetDecodeStringElement_Lkotlinx_serialization_descriptors_SerialDescriptor_IHandler:Kotlinx.Serialization.Encoding.ICompositeDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		string DecodeStringElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index);

		/// <summary>
		/// Call once after the last element, passing the descriptor that was used to read the
		/// elements, so the format can finish the structure before the caller moves on to the next
		/// value.
		/// </summary>
		[global::Android.Runtime.Register ("endStructure", "(Lkotlinx/serialization/descriptors/SerialDescriptor;)V", "GetEndStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_Handler:Kotlinx.Serialization.Encoding.ICompositeDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		void EndStructure (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor);
	}
}
