/*
 * Exposes the JVM decoder interface for JSON to C#, extending the composite decoder with access to
 * the Json instance, whole-element decoding and byte decoding. Each Register attribute ties a
 * member to its JVM method name and JNI signature, and to a handler on the invoker type that the
 * runtime uses to route calls from Java into a managed implementation. Byte results are sbyte
 * because JNI type B is a signed 8-bit value, so decoded bytes lie in -128..127 and 0xFF from the
 * JVM arrives as -1.
 */
using Android.Runtime;

namespace Kotlinx.Serialization.Json {
	// Metadata.xml XPath interface reference: path="/api/package[@name='kotlinx.serialization.json']/interface[@name='JsonDecoder']"
	[Register ("kotlinx/serialization/json/JsonDecoder", "", "Kotlinx.Serialization.Json.IJsonDecoderInvoker")]
	public interface IJsonDecoder : global::Kotlinx.Serialization.Encoding.ICompositeDecoder {
		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/interface[@name='JsonDecoder']/method[@name='getJson' and count(parameter)=0]"
		global::Kotlinx.Serialization.Json.Json Json {
			// Only a getter is registered, bound to getJson with no arguments, so implementers
			// supply the Json instance but callers cannot replace it through this interface.
			[Register ("getJson", "()Lkotlinx/serialization/json/Json;", "GetGetJsonHandler:Kotlinx.Serialization.Json.IJsonDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Json")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/interface[@name='JsonDecoder']/method[@name='decodeJsonElement' and count(parameter)=0]"
		[Register ("decodeJsonElement", "()Lkotlinx/serialization/json/JsonElement;", "GetDecodeJsonElementHandler:Kotlinx.Serialization.Json.IJsonDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Json")]
		global::Kotlinx.Serialization.Json.JsonElement DecodeJsonElement ();

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/interface[@name='JsonDecoder']/method[@name='decodeByteElement' and count(parameter)=2 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor'] and parameter[2][@type='int']]"
		[Register ("decodeByteElement", "(Lkotlinx/serialization/descriptors/SerialDescriptor;I)B", "GetDecodeByteElement_Lkotlinx_serialization_descriptors_SerialDescriptor_IHandler:Kotlinx.Serialization.Json.IJsonDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Json")]
		sbyte DecodeByteElement (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor descriptor, int index);

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/interface[@name='JsonDecoder']/method[@name='decodeByte' and count(parameter)=0]"
		[Register ("decodeByte", "()B", "GetDecodeByteHandler:Kotlinx.Serialization.Json.IJsonDecoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Json")]
		sbyte DecodeByte ();
	}
}
