using System;
using Android.Runtime;
using Java.Interop;
using Kotlinx.Serialization.Descriptors;

namespace Kotlinx.Serialization.Encoding;

[Register("kotlinx/serialization/encoding/Decoder", "", "Kotlinx.Serialization.Encoding.IDecoderInvoker")]
public partial interface IDecoder : IBaseDecoder
{
	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/interface[@name='Decoder']/method[@name='beginStructure' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor']]"
	[Register ("beginStructure", "(Lkotlinx/serialization/descriptors/SerialDescriptor;)Lkotlinx/serialization/encoding/CompositeDecoder;", "GetBeginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_Handler:Kotlinx.Serialization.Encoding.IDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	ICompositeDecoder BeginStructure (ISerialDescriptor descriptor);

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/interface[@name='Decoder']/method[@name='decodeBoolean' and count(parameter)=0]"
	[Register ("decodeBoolean", "()Z", "GetDecodeBooleanHandler:Kotlinx.Serialization.Encoding.IDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	bool DecodeBoolean ();

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/interface[@name='Decoder']/method[@name='decodeByte' and count(parameter)=0]"
	[Register ("decodeByte", "()B", "GetDecodeByteHandler:Kotlinx.Serialization.Encoding.IDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	sbyte DecodeByte ();

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/interface[@name='Decoder']/method[@name='decodeChar' and count(parameter)=0]"
	[Register ("decodeChar", "()C", "GetDecodeCharHandler:Kotlinx.Serialization.Encoding.IDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	char DecodeChar ();

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/interface[@name='Decoder']/method[@name='decodeDouble' and count(parameter)=0]"
	[Register ("decodeDouble", "()D", "GetDecodeDoubleHandler:Kotlinx.Serialization.Encoding.IDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	double DecodeDouble ();

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/interface[@name='Decoder']/method[@name='decodeEnum' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor']]"
	[Register ("decodeEnum", "(Lkotlinx/serialization/descriptors/SerialDescriptor;)I", "GetDecodeEnum_Lkotlinx_serialization_descriptors_SerialDescriptor_Handler:Kotlinx.Serialization.Encoding.IDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	int DecodeEnum (ISerialDescriptor enumDescriptor);

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/interface[@name='Decoder']/method[@name='decodeFloat' and count(parameter)=0]"
	[Register ("decodeFloat", "()F", "GetDecodeFloatHandler:Kotlinx.Serialization.Encoding.IDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	float DecodeFloat ();

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/interface[@name='Decoder']/method[@name='decodeInline' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor']]"
	[Register ("decodeInline", "(Lkotlinx/serialization/descriptors/SerialDescriptor;)Lkotlinx/serialization/encoding/Decoder;", "GetDecodeInline_Lkotlinx_serialization_descriptors_SerialDescriptor_Handler:Kotlinx.Serialization.Encoding.IDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	IDecoder DecodeInline (ISerialDescriptor inlineDescriptor);

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/interface[@name='Decoder']/method[@name='decodeInt' and count(parameter)=0]"
	[Register ("decodeInt", "()I", "GetDecodeIntHandler:Kotlinx.Serialization.Encoding.IDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	int DecodeInt ();

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/interface[@name='Decoder']/method[@name='decodeLong' and count(parameter)=0]"
	[Register ("decodeLong", "()J", "GetDecodeLongHandler:Kotlinx.Serialization.Encoding.IDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	long DecodeLong ();

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/interface[@name='Decoder']/method[@name='decodeNotNullMark' and count(parameter)=0]"
	[Register ("decodeNotNullMark", "()Z", "GetDecodeNotNullMarkHandler:Kotlinx.Serialization.Encoding.IDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	bool DecodeNotNullMark ();

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/interface[@name='Decoder']/method[@name='decodeNull' and count(parameter)=0]"
	[Register ("decodeNull", "()Ljava/lang/Void;", "GetDecodeNullHandler:Kotlinx.Serialization.Encoding.IDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	Java.Lang.Void DecodeNull ();

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/interface[@name='Decoder']/method[@name='decodeNullableSerializableValue' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.DeserializationStrategy&lt;T&gt;']]"
	[Register ("decodeNullableSerializableValue", "(Lkotlinx/serialization/DeserializationStrategy;)Ljava/lang/Object;", "GetDecodeNullableSerializableValue_Lkotlinx_serialization_DeserializationStrategy_Handler:Kotlinx.Serialization.Encoding.IDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	[global::Java.Interop.JavaTypeParameters (new global::System.String [] {"T"})]
	Java.Lang.Object? DecodeNullableSerializableValue (IDeserializationStrategy deserializer);

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/interface[@name='Decoder']/method[@name='decodeSerializableValue' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.DeserializationStrategy&lt;T&gt;']]"
	[Register ("decodeSerializableValue", "(Lkotlinx/serialization/DeserializationStrategy;)Ljava/lang/Object;", "GetDecodeSerializableValue_Lkotlinx_serialization_DeserializationStrategy_Handler:Kotlinx.Serialization.Encoding.IDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	[global::Java.Interop.JavaTypeParameters (new global::System.String [] {"T"})]
	Java.Lang.Object? DecodeSerializableValue (IDeserializationStrategy deserializer);

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/interface[@name='Decoder']/method[@name='decodeShort' and count(parameter)=0]"
	[Register ("decodeShort", "()S", "GetDecodeShortHandler:Kotlinx.Serialization.Encoding.IDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	short DecodeShort ();

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/interface[@name='Decoder']/method[@name='decodeString' and count(parameter)=0]"
	[Register ("decodeString", "()Ljava/lang/String;", "GetDecodeStringHandler:Kotlinx.Serialization.Encoding.IDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	string DecodeString ();

}
