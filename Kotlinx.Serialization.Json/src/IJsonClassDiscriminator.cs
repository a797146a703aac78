using Android.Runtime;

namespace Kotlinx.Serialization.Json {
	// Metadata.xml XPath interface reference: path="/api/package[@name='kotlinx.serialization.json']/interface[@name='JsonClassDiscriminator']"
	[Register ("kotlinx/serialization/json/JsonClassDiscriminator", "", "Kotlinx.Serialization.Json.IJsonClassDiscriminatorInvoker")]
	public interface IJsonClassDiscriminator : global::Java.Lang.Annotation.IAnnotation {
		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/interface[@name='JsonClassDiscriminator']/method[@name='discriminator' and count(parameter)=0]"
		[Register ("discriminator", "()Ljava/lang/String;", "GetDiscriminatorHandler:Kotlinx.Serialization.Json.IJsonClassDiscriminatorInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Json")]
		string Discriminator ();
	}
}
