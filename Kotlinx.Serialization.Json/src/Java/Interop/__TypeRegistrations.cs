/*
 * Lets the runtime find managed types for Java classes in the kotlinx/serialization/json package:
 * RegisterPackages installs a lookup function, which lazily builds a table of javaName:ManagedName
 * pairs and resolves a match with Type.GetType.
 */
using System;
using Java.Interop;

namespace Java.Interop {

	internal class __TypeRegistrations {
		static string[] package_kotlinx_serialization_json_mappings;

		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (
					new[]{ "kotlinx/serialization/json" },
					new Converter <string, Type>[]{lookup_kotlinx_serialization_json_package});
		}

		static Type Lookup (string[] mappings, string javaType)
		{
			var type = TypeManager.LookupTypeMapping (mappings, javaType);
			if (type == null) return null;
			return Type.GetType (type);
		}

		static Type lookup_kotlinx_serialization_json_package (string klass)
		{
			// Built on the first lookup; concurrent first calls may each build an identical array,
			// and either assignment gives the same result.
			if (package_kotlinx_serialization_json_mappings == null) {
				package_kotlinx_serialization_json_mappings = new string[] {
"kotlinx/serialization/json/JsonClassDiscriminator$Impl:Kotlinx.Serialization.Json.JsonClassDiscriminatorImpl",
"kotlinx/serialization/json/JsonDecoder$DefaultImpls:Kotlinx.Serialization.Json.JsonDecoderDefaultImpls",
"kotlinx/serialization/json/JsonEncoder$DefaultImpls:Kotlinx.Serialization.Json.JsonEncoderDefaultImpls",
"kotlinx/serialization/json/JsonNames$Impl:Kotlinx.Serialization.Json.JsonNamesImpl",
				};
			}
			// For example, kotlinx/serialization/json/JsonNames$Impl maps to
			// Kotlinx.Serialization.Json.JsonNamesImpl, while a class absent from the table yields
			// null.
			return Lookup (package_kotlinx_serialization_json_mappings, klass);
		}
	}
}
