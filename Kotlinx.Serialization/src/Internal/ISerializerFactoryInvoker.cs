using System;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Internal;

[Register("kotlinx/serialization/internal/SerializerFactory", "", "Kotlinx.Serialization.Internal.ISerializerFactoryInvoker")]
[global::System.Obsolete("This class is obsoleted in this android platform")]
public partial interface ISerializerFactory
{
	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/interface[@name='SerializerFactory']/method[@name='serializer' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.KSerializer&lt;?&gt;...']]"
	[Register ("serializer", "([Lkotlinx/serialization/KSerializer;)Lkotlinx/serialization/KSerializer;", "GetSerializer_arrayLkotlinx_serialization_KSerializer_Handler:Kotlinx.Serialization.Internal.ISerializerFactoryInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	IKSerializer? Serializer (params IKSerializer[] typeParamsSerializers);
}
