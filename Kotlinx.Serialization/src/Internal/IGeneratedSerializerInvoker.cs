using System;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Internal;

[Register("kotlinx/serialization/internal/GeneratedSerializer", "", "Kotlinx.Serialization.Internal.IGeneratedSerializerInvoker")]
[global::Java.Interop.JavaTypeParameters (new global::System.String [] {"T"})]
public partial interface IGeneratedSerializer : IKSerializer, IDeserializationStrategy, ISerializationStrategy
{
	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/interface[@name='GeneratedSerializer']/method[@name='childSerializers' and count(parameter)=0]"
	[Register ("childSerializers", "()[Lkotlinx/serialization/KSerializer;", "GetChildSerializersHandler:Kotlinx.Serialization.Internal.IGeneratedSerializerInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	IKSerializer[] ChildSerializers ();

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/interface[@name='GeneratedSerializer']/method[@name='typeParametersSerializers' and count(parameter)=0]"
	[Register ("typeParametersSerializers", "()[Lkotlinx/serialization/KSerializer;", "GetTypeParametersSerializersHandler:Kotlinx.Serialization.Internal.IGeneratedSerializerInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	IKSerializer[] TypeParametersSerializers ();

}
