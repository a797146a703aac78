/*
 * Binds the Java interface kotlinx/serialization/json/JsonEncoder to C# as an encoder that also
 * acts as a composite encoder. Each Register attribute pairs a member with its JNI method name and
 * signature, and with a handler looked up on IJsonEncoderInvoker. EncodeJsonElement takes an
 * already built JsonElement, and Json exposes the Json instance the encoder belongs to.
 */
using System.Text;
using Android.Runtime;

namespace Kotlinx.Serialization.Json
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='kotlinx.serialization.json']/interface[@name='JsonEncoder']"
    [global::Android.Runtime.Register("kotlinx/serialization/json/JsonEncoder", "", "Kotlinx.Serialization.Json.IJsonEncoderInvoker")]
    public partial interface IJsonEncoder : global::Kotlinx.Serialization.Encoding.ICompositeEncoder, global::Kotlinx.Serialization.Encoding.IEncoder {
        // Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/interface[@name='JsonEncoder']/method[@name='encodeJsonElement' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.json.JsonElement']]"
        [global::Android.Runtime.Register("encodeJsonElement", "(Lkotlinx/serialization/json/JsonElement;)V", "GetEncodeJsonElement_Lkotlinx_serialization_json_JsonElement_Handler:Kotlinx.Serialization.Json.IJsonEncoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Json")]
        void EncodeJsonElement(global::Kotlinx.Serialization.Json.JsonElement element);

        // Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/interface[@name='JsonEncoder']/method[@name='getJson' and count(parameter)=0]"
        global::Kotlinx.Serialization.Json.Json Json {
            // The property getter maps to the Java method getJson, whose signature means no
            // arguments and a Json return value.
            [global::Android.Runtime.Register("getJson", "()Lkotlinx/serialization/json/Json;", "GetGetJsonHandler:Kotlinx.Serialization.Json.IJsonEncoderInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Json")]
            get;
        }
    }
}
