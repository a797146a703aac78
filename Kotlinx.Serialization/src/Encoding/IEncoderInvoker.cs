using System;
using Android.Runtime;
using Java.Interop;
using Kotlinx.Serialization.Descriptors;

namespace Kotlinx.Serialization.Encoding;

[Register("kotlinx/serialization/encoding/Encoder", "", "Kotlinx.Serialization.Encoding.IEncoderInvoker")]
public partial interface IEncoder : IBaseEncoder
{
	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/interface[@name='Encoder']/method[@name='beginCollection' and count(parameter)=2 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor'] and parameter[2][@type='int']]"
	[Register ("beginCollection", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)Lkotlinx/serialization/encoding/CompositeEncoder;", "GetBeginCollection_Lkotlinx_serialization_descriptors_SerialDescriptor_IHandler:Kotlinx.Serialization.Encoding.IEncoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	ICompositeEncoder BeginCollection (ISerialDescriptor descriptor, int collectionSize);

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/interface[@name='Encoder']/method[@name='beginStructure' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor']]"
	[Register ("beginStructure", "(Lkotlinx/serialization/descriptors/SerialDescriptor;)Lkotlinx/serialization/encoding/CompositeEncoder;", "GetBeginStructure_Lkotlinx_serialization_descriptors_SerialDescriptor_Handler:Kotlinx.Serialization.Encoding.IEncoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	ICompositeEncoder BeginStructure (ISerialDescriptor descriptor);

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/interface[@name='Encoder']/method[@name='encodeBoolean' and count(parameter)=1 and parameter[1][@type='boolean']]"
	[Register ("encodeBoolean", "(Z)V", "GetEncodeBoolean_ZHandler:Kotlinx.Serialization.Encoding.IEncoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	void EncodeBoolean (bool value);

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/interface[@name='Encoder']/method[@name='encodeByte' and count(parameter)=1 and parameter[1][@type='byte']]"
	[Register ("encodeByte", "(B)V", "GetEncodeByte_BHandler:Kotlinx.Serialization.Encoding.IEncoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	void EncodeByte (sbyte value);

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/interface[@name='Encoder']/method[@name='encodeChar' and count(parameter)=1 and parameter[1][@type='char']]"
	[Register ("encodeChar", "(C)V", "GetEncodeChar_CHandler:Kotlinx.Serialization.Encoding.IEncoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	void EncodeChar (char value);

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/interface[@name='Encoder']/method[@name='encodeDouble' and count(parameter)=1 and parameter[1][@type='double']]"
	[Register ("encodeDouble", "(D)V", "GetEncodeDouble_DHandler:Kotlinx.Serialization.Encoding.IEncoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	void EncodeDouble (double value);

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/interface[@name='Encoder']/method[@name='encodeEnum' and count(parameter)=2 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor'] and parameter[2][@type='int']]"
	[Register ("encodeEnum", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)V", "GetEncodeEnum_Lkotlinx_serialization_descriptors_SerialDescriptor_IHandler:Kotlinx.Serialization.Encoding.IEncoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	void EncodeEnum (ISerialDescriptor enumDescriptor, int index);

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/interface[@name='Encoder']/method[@name='encodeFloat' and count(parameter)=1 and parameter[1][@type='float']]"
	[Register ("encodeFloat", "(F)V", "GetEncodeFloat_FHandler:Kotlinx.Serialization.Encoding.IEncoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	void EncodeFloat (float value);

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/interface[@name='Encoder']/method[@name='encodeInline' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor']]"
	[Register ("encodeInline", "(Lkotlinx/serialization/descriptors/SerialDescriptor;)Lkotlinx/serialization/encoding/Encoder;", "GetEncodeInline_Lkotlinx_serialization_descriptors_SerialDescriptor_Handler:Kotlinx.Serialization.Encoding.IEncoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	IEncoder EncodeInline (ISerialDescriptor inlineDescriptor);

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/interface[@name='Encoder']/method[@name='encodeInt' and count(parameter)=1 and parameter[1][@type='int']]"
	[Register ("encodeInt", "(I)V", "GetEncodeInt_IHandler:Kotlinx.Serialization.Encoding.IEncoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	void EncodeInt (int value);

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/interface[@name='Encoder']/method[@name='encodeLong' and count(parameter)=1 and parameter[1][@type='long']]"
	[Register ("encodeLong", "(J)V", "GetEncodeLong_JHandler:Kotlinx.Serialization.Encoding.IEncoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	void EncodeLong (long value);

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/interface[@name='Encoder']/method[@name='encodeNotNullMark' and count(parameter)=0]"
	[Register ("encodeNotNullMark", "()V", "GetEncodeNotNullMarkHandler:Kotlinx.Serialization.Encoding.IEncoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	void EncodeNotNullMark ();

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/interface[@name='Encoder']/method[@name='encodeNull' and count(parameter)=0]"
	[Register ("encodeNull", "()V", "GetEncodeNullHandler:Kotlinx.Serialization.Encoding.IEncoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	void EncodeNull ();

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/interface[@name='Encoder']/method[@name='encodeNullableSerializableValue' and count(parameter)=2 and parameter[1][@type='kotlinx.serialization.SerializationStrategy&lt;? super T&gt;'] and parameter[2][@type='T']]"
	[Register ("encodeNullableSerializableValue", "(Lkotlinx/serialization/SerializationStrategy;Ljava/lang/Object;)V", "GetEncodeNullableSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_Handler:Kotlinx.Serialization.Encoding.IEncoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	[global::Java.Interop.JavaTypeParameters (new global::System.String [] {"T"})]
	void EncodeNullableSerializableValue (ISerializationStrategy serializer, Java.Lang.Object? value);

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/interface[@name='Encoder']/method[@name='encodeSerializableValue' and count(parameter)=2 and parameter[1][@type='kotlinx.serialization.SerializationStrategy&lt;? super T&gt;'] and parameter[2][@type='T']]"
	[Register ("encodeSerializableValue", "(Lkotlinx/serialization/SerializationStrategy;Ljava/lang/Object;)V", "GetEncodeSerializableValue_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_Handler:Kotlinx.Serialization.Encoding.IEncoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	[global::Java.Interop.JavaTypeParameters (new global::System.String [] {"T"})]
	void EncodeSerializableValue (ISerializationStrategy serializer, Java.Lang.Object? value);

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/interface[@name='Encoder']/method[@name='encodeShort' and count(parameter)=1 and parameter[1][@type='short']]"
	[Register ("encodeShort", "(S)V", "GetEncodeShort_SHandler:Kotlinx.Serialization.Encoding.IEncoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	void EncodeShort (short value);

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.encoding']/interface[@name='Encoder']/method[@name='encodeString' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register ("encodeString", "(Ljava/lang/String;)V", "GetEncodeString_Ljava_lang_String_Handler:Kotlinx.Serialization.Encoding.IEncoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	void EncodeString (string value);

}
