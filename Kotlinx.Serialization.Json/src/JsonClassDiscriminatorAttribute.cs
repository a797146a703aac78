/*
 * Managed attribute that stands for the Java annotation
 * kotlinx.serialization.json.JsonClassDiscriminator; Discriminator maps to its discriminator
 * element.
 */
using System;
using Android.Runtime;

namespace Kotlinx.Serialization.Json {

	/// <java-name>
	///     kotlinx/serialization/json/JsonClassDiscriminator
	/// </java-name>
	[global::Android.Runtime.Annotation ("kotlinx.serialization.json.JsonClassDiscriminator")]
	public partial class JsonClassDiscriminatorAttribute : global::System.Attribute {
		[global::Android.Runtime.Register ("discriminator")]
		public string Discriminator { get; set; }
	}
}
