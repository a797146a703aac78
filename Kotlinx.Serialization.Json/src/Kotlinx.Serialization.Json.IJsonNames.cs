using System;
using Android.Runtime;

namespace Kotlinx.Serialization.Json
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='kotlinx.serialization.json']/interface[@name='JsonNames']"
    [global::Android.Runtime.Register("kotlinx/serialization/json/JsonNames", "", "Kotlinx.Serialization.Json.IJsonNamesInvoker")]
    public partial interface IJsonNames : global::Java.Lang.Annotation.IAnnotation {

        // Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/interface[@name='JsonNames']/method[@name='names' and count(parameter)=0]"
        [global::Android.Runtime.Register("names", "()[Ljava/lang/String;", "GetNamesHandler:Kotlinx.Serialization.Json.IJsonNamesInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Json")]
        string[] Names();
    }
}
