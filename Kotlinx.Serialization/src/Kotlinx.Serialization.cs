/*
 * Exposes the kotlinx.serialization library's Java interfaces to C# so managed code can call or
 * implement them through the Android binding runtime. Each Register attribute carries the JVM type
 * or method name, its JNI signature, and a connector string naming the handler and invoker type
 * that dispatch calls across the boundary. Deserialization and serialization strategies both
 * extend the base strategy, and the binary and string formats both extend the serial format. A
 * format's encode method takes a serialization strategy and its decode method takes a
 * deserialization strategy. Java's type parameter T is erased to Java.Lang.Object, so decoded
 * values come back untyped, and JavaTypeParameters records only the name "T". The annotation
 * interfaces extend IAnnotation and read each annotation element through a parameterless method
 * whose name matches the Java element.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='kotlinx.serialization']/interface[@name='BaseStrategy']"
    [Register("kotlinx/serialization/BaseStrategy", "", "Kotlinx.Serialization.IBaseStrategyInvoker")]
    public interface IBaseStrategy : global::Android.Runtime.IJavaObject
    {
        /// <summary>
        /// The binding maps the Java getter getDescriptor, which takes no arguments, to a read-only
        /// C# property, and the getter's Register attribute ties it to that JNI signature.
        /// IDeserializationStrategy and ISerializationStrategy both inherit this property, so a
        /// strategy handed to the format encode and decode methods always exposes a descriptor
        /// through the same member. The property returns the ISerialDescriptor interface rather
        /// than a concrete class, so any Java object that implements SerialDescriptor can come back
        /// here. The object is only as typed as that interface allows.
        /// </summary>
        global::Kotlinx.Serialization.Descriptors.ISerialDescriptor Descriptor
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization']/interface[@name='BaseStrategy']/method[@name='getDescriptor' and count(parameter)=0]"
            [Register("getDescriptor", "()Lkotlinx/serialization/descriptors/SerialDescriptor;", "GetGetDescriptorHandler:Kotlinx.Serialization.IBaseStrategyInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
            get;
        }
    }

    // Metadata.xml XPath interface reference: path="/api/package[@name='kotlinx.serialization']/interface[@name='BinaryFormat']"
    [Register("kotlinx/serialization/BinaryFormat", "", "Kotlinx.Serialization.IBinaryFormatInvoker")]
    public interface IBinaryFormat : global::Kotlinx.Serialization.ISerialFormat
    {
        // Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization']/interface[@name='BinaryFormat']/method[@name='decodeFromByteArray' and count(parameter)=2 and parameter[1][@type='kotlinx.serialization.DeserializationStrategy'] and parameter[2][@type='byte[]']]"
        [Register("decodeFromByteArray", "(Lkotlinx/serialization/DeserializationStrategy;[B)Ljava/lang/Object;", "GetDecodeFromByteArray_Lkotlinx_serialization_DeserializationStrategy_arrayBHandler:Kotlinx.Serialization.IBinaryFormatInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
        [global::Java.Interop.JavaTypeParameters(new global::System.String [] {"T"})]
        global::Java.Lang.Object DecodeFromByteArray(global::Kotlinx.Serialization.IDeserializationStrategy deserializer, byte[] bytes);

        // Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization']/interface[@name='BinaryFormat']/method[@name='encodeToByteArray' and count(parameter)=2 and parameter[1][@type='kotlinx.serialization.SerializationStrategy'] and parameter[2][@type='T']]"
        [Register("encodeToByteArray", "(Lkotlinx/serialization/SerializationStrategy;Ljava/lang/Object;)[B", "GetEncodeToByteArray_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_Handler:Kotlinx.Serialization.IBinaryFormatInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
        [global::Java.Interop.JavaTypeParameters(new global::System.String [] {"T"})]
        byte[] EncodeToByteArray(global::Kotlinx.Serialization.ISerializationStrategy serializer, global::Java.Lang.Object value);
    }

    // Metadata.xml XPath interface reference: path="/api/package[@name='kotlinx.serialization']/interface[@name='DeserializationStrategy']"
    [Register("kotlinx/serialization/DeserializationStrategy", "", "Kotlinx.Serialization.IDeserializationStrategyInvoker")]
    [global::Java.Interop.JavaTypeParameters(new global::System.String [] {"T"})]
    public interface IDeserializationStrategy : global::Kotlinx.Serialization.IBaseStrategy
    {
        // Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization']/interface[@name='DeserializationStrategy']/method[@name='deserialize' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.encoding.Decoder']]"
        [Register("deserialize", "(Lkotlinx/serialization/encoding/Decoder;)Ljava/lang/Object;", "GetDeserialize_Lkotlinx_serialization_encoding_Decoder_Handler:Kotlinx.Serialization.IDeserializationStrategyInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
        global::Java.Lang.Object Deserialize(global::Kotlinx.Serialization.Encoding.IDecoder decoder);
    }

    // Metadata.xml XPath interface reference: path="/api/package[@name='kotlinx.serialization']/interface[@name='EncodeDefault']"
    [Register("kotlinx/serialization/EncodeDefault", "", "Kotlinx.Serialization.IEncodeDefaultInvoker")]
    public interface IEncodeDefault : global::Java.Lang.Annotation.IAnnotation
    {
        // Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization']/interface[@name='EncodeDefault']/method[@name='mode' and count(parameter)=0]"
        [Register("mode", "()Lkotlinx/serialization/EncodeDefault$Mode;", "GetModeHandler:Kotlinx.Serialization.IEncodeDefaultInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
        global::Kotlinx.Serialization.EncodeDefaultMode Mode();
    }

    // Metadata.xml XPath interface reference: path="/api/package[@name='kotlinx.serialization']/interface[@name='SerialFormat']"
    [Register("kotlinx/serialization/SerialFormat", "", "Kotlinx.Serialization.ISerialFormatInvoker")]
    public interface ISerialFormat : global::Android.Runtime.IJavaObject
    {
        /// <summary>
        /// The binding maps the Java getter getSerializersModule to a get-only C# property in the
        /// same way as Descriptor above. IBinaryFormat and IStringFormat both extend ISerialFormat,
        /// so every byte-array or string format bound here exposes its module through this single
        /// property. Unlike the strategy descriptor, the declared type is the concrete
        /// SerializersModule class rather than an interface. The JNI signature on the getter must
        /// keep naming kotlinx/serialization/modules/SerializersModule for the runtime to resolve
        /// the method. If the Java return type is renamed without updating that signature, the
        /// runtime can no longer find the method.
        /// </summary>
        global::Kotlinx.Serialization.Modules.SerializersModule SerializersModule
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization']/interface[@name='SerialFormat']/method[@name='getSerializersModule' and count(parameter)=0]"
            [Register("getSerializersModule", "()Lkotlinx/serialization/modules/SerializersModule;", "GetGetSerializersModuleHandler:Kotlinx.Serialization.ISerialFormatInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
            get;
        }
    }

    // Metadata.xml XPath interface reference: path="/api/package[@name='kotlinx.serialization']/interface[@name='SerialName']"
    [Register("kotlinx/serialization/SerialName", "", "Kotlinx.Serialization.ISerialNameInvoker")]
    public interface ISerialName : global::Java.Lang.Annotation.IAnnotation
    {
        // Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization']/interface[@name='SerialName']/method[@name='value' and count(parameter)=0]"
        [Register("value", "()Ljava/lang/String;", "GetValueHandler:Kotlinx.Serialization.ISerialNameInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
        global::System.String Value();
    }

    // Metadata.xml XPath interface reference: path="/api/package[@name='kotlinx.serialization']/interface[@name='Serializable']"
    [Register("kotlinx/serialization/Serializable", "", "Kotlinx.Serialization.ISerializableInvoker")]
    public interface ISerializable : global::Java.Lang.Annotation.IAnnotation
    {
        // Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization']/interface[@name='Serializable']/method[@name='with' and count(parameter)=0]"
        [Register("with", "()Ljava/lang/Class;", "GetWithHandler:Kotlinx.Serialization.ISerializableInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
        global::Java.Lang.Class With();
    }

    // Metadata.xml XPath interface reference: path="/api/package[@name='kotlinx.serialization']/interface[@name='SerializationStrategy']"
    [Register("kotlinx/serialization/SerializationStrategy", "", "Kotlinx.Serialization.ISerializationStrategyInvoker")]
    [global::Java.Interop.JavaTypeParameters(new global::System.String [] {"T"})]
    public interface ISerializationStrategy : global::Kotlinx.Serialization.IBaseStrategy
    {
        // Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization']/interface[@name='SerializationStrategy']/method[@name='serialize' and count(parameter)=2 and parameter[1][@type='kotlinx.serialization.encoding.Encoder'] and parameter[2][@type='T']]"
        [Register("serialize", "(Lkotlinx/serialization/encoding/Encoder;Ljava/lang/Object;)V", "GetSerialize_Lkotlinx_serialization_encoding_Encoder_Ljava_lang_Object_Handler:Kotlinx.Serialization.ISerializationStrategyInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
        void Serialize(global::Kotlinx.Serialization.Encoding.IEncoder encoder, global::Java.Lang.Object value);
    }

    // Metadata.xml XPath interface reference: path="/api/package[@name='kotlinx.serialization']/interface[@name='Serializer']"
    [Register("kotlinx/serialization/Serializer", "", "Kotlinx.Serialization.ISerializerInvoker")]
    public interface ISerializer : global::Java.Lang.Annotation.IAnnotation
    {
        // Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization']/interface[@name='Serializer']/method[@name='forClass' and count(parameter)=0]"
        [Register("forClass", "()Ljava/lang/Class;", "GetForClassHandler:Kotlinx.Serialization.ISerializerInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
        global::Java.Lang.Class ForClass();
    }

    // Metadata.xml XPath interface reference: path="/api/package[@name='kotlinx.serialization']/interface[@name='StringFormat']"
    [Register("kotlinx/serialization/StringFormat", "", "Kotlinx.Serialization.IStringFormatInvoker")]
    public interface IStringFormat : global::Kotlinx.Serialization.ISerialFormat
    {
        // Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization']/interface[@name='StringFormat']/method[@name='decodeFromString' and count(parameter)=2 and parameter[1][@type='kotlinx.serialization.DeserializationStrategy'] and parameter[2][@type='java.lang.String']]"
        [Register("decodeFromString", "(Lkotlinx/serialization/DeserializationStrategy;Ljava/lang/String;)Ljava/lang/Object;", "GetDecodeFromString_Lkotlinx_serialization_DeserializationStrategy_Ljava_lang_String_Handler:Kotlinx.Serialization.IStringFormatInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
        [global::Java.Interop.JavaTypeParameters(new global::System.String [] {"T"})]
        global::Java.Lang.Object DecodeFromString(global::Kotlinx.Serialization.IDeserializationStrategy deserializer, global::System.String @string);

        // Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization']/interface[@name='StringFormat']/method[@name='encodeToString' and count(parameter)=2 and parameter[1][@type='kotlinx.serialization.SerializationStrategy'] and parameter[2][@type='T']]"
        [Register("encodeToString", "(Lkotlinx/serialization/SerializationStrategy;Ljava/lang/Object;)Ljava/lang/String;", "GetEncodeToString_Lkotlinx_serialization_SerializationStrategy_Ljava_lang_Object_Handler:Kotlinx.Serialization.IStringFormatInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
        [global::Java.Interop.JavaTypeParameters(new global::System.String [] {"T"})]
        global::System.String EncodeToString(global::Kotlinx.Serialization.ISerializationStrategy serializer, global::Java.Lang.Object value);
    }

    // Metadata.xml XPath interface reference: path="/api/package[@name='kotlinx.serialization']/interface[@name='UseContextualSerialization']"
    [Register("kotlinx/serialization/UseContextualSerialization", "", "Kotlinx.Serialization.IUseContextualSerializationInvoker")]
    public interface IUseContextualSerialization : global::Java.Lang.Annotation.IAnnotation
    {
        // Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization']/interface[@name='UseContextualSerialization']/method[@name='forClasses' and count(parameter)=0]"
        [Register("forClasses", "()[Ljava/lang/Class;", "GetForClassesHandler:Kotlinx.Serialization.IUseContextualSerializationInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
        global::Java.Lang.Class[] ForClasses();
    }

    // Metadata.xml XPath interface reference: path="/api/package[@name='kotlinx.serialization']/interface[@name='UseSerializers']"
    [Register("kotlinx/serialization/UseSerializers", "", "Kotlinx.Serialization.IUseSerializersInvoker")]
    public interface IUseSerializers : global::Java.Lang.Annotation.IAnnotation
    {
        // Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization']/interface[@name='UseSerializers']/method[@name='serializerClasses' and count(parameter)=0]"
        [Register("serializerClasses", "()[Ljava/lang/Class;", "GetSerializerClassesHandler:Kotlinx.Serialization.IUseSerializersInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
        global::Java.Lang.Class[] SerializerClasses();
    }
}
