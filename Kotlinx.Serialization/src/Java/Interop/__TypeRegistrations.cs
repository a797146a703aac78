/*
 * Registers how Java classes in five kotlinx.serialization packages map to managed types.
 * RegisterPackages pairs each Java package prefix with a lookup function. That function builds its
 * package's table of "JavaName:Managed.Name" entries on first use and passes it to Lookup, which
 * turns a match into a Type, or null when the class has no entry.
 */
using System;

namespace Java.Interop
{
	partial class __TypeRegistrations
	{
		/// <summary>
		/// Each table stays null until its package's lookup function first runs, and is then reused
		/// for later lookups.
		/// </summary>
		static string[] package_kotlinx_serialization_descriptors_mappings;
		static string[] package_kotlinx_serialization_mappings;
		static string[] package_kotlinx_serialization_encoding_mappings;
		static string[] package_kotlinx_serialization_internal_mappings;
		static string[] package_kotlinx_serialization_modules_mappings;

		public static void RegisterPackages ()
		{
			// The two arrays are paired by index: the first package prefix goes with the first
			// lookup function, and so on. Adding or reordering a package in one array but not the
			// other gives a package the wrong table.
			TypeManager.RegisterPackages (
				new string[] {
					"kotlinx/serialization/descriptors",
					"kotlinx/serialization",
					"kotlinx/serialization/encoding",
					"kotlinx/serialization/internal",
					"kotlinx/serialization/modules",
				},
				new Converter<string, Type>[] {
					lookup_kotlinx_serialization_descriptors_package,
					lookup_kotlinx_serialization_package,
					lookup_kotlinx_serialization_encoding_package,
					lookup_kotlinx_serialization_internal_package,
					lookup_kotlinx_serialization_modules_package,
				});
		}

		/// <summary>
		/// For example, if TypeManager matches the entry for
		/// "kotlinx/serialization/EncodeDefault$Mode", Lookup receives
		/// "Kotlinx.Serialization.EncodeDefaultMode" and resolves that name to a Type.
		/// </summary>
		static Type Lookup (string[] mappings, string javaType)
		{
			var managedType = TypeManager.LookupTypeMapping (mappings, javaType);
			// An unmapped Java class yields null rather than an exception.
			if (managedType == null)
				return null;
			// The managed names carry no assembly, so Type.GetType searches only the calling
			// assembly and the core library, and returns null if the type is in neither.
			return Type.GetType (managedType);
		}

		static Type lookup_kotlinx_serialization_descriptors_package (string klass)
		{
			// The table is built without a lock. Concurrent first calls each build an identical
			// array, so whichever assignment lands last holds the same contents.
			if (package_kotlinx_serialization_descriptors_mappings == null) {
				package_kotlinx_serialization_descriptors_mappings = new string[] {
					"kotlinx/serialization/descriptors/SerialDescriptor$DefaultImpls:Kotlinx.Serialization.Descriptors.SerialDescriptorDefaultImpls",
				};
			}

			return Lookup (package_kotlinx_serialization_descriptors_mappings, klass);
		}

		static Type lookup_kotlinx_serialization_package (string klass)
		{
			if (package_kotlinx_serialization_mappings == null) {
				// The Java nested class EncodeDefault$Mode maps to the flat managed name
				// EncodeDefaultMode; the $ separator becomes part of one managed type name.
				package_kotlinx_serialization_mappings = new string[] {
					"kotlinx/serialization/EncodeDefault$Mode:Kotlinx.Serialization.EncodeDefaultMode",
				};
			}

			return Lookup (package_kotlinx_serialization_mappings, klass);
		}

		static Type lookup_kotlinx_serialization_encoding_package (string klass)
		{
			if (package_kotlinx_serialization_encoding_mappings == null) {
				// The encoding package has five entries, each mapping a Java nested class
				// ($Companion or $DefaultImpls) to a flat managed type.
				package_kotlinx_serialization_encoding_mappings = new string[] {
					"kotlinx/serialization/encoding/CompositeDecoder$Companion:Kotlinx.Serialization.Encoding.CompositeDecoderCompanion",
					"kotlinx/serialization/encoding/CompositeDecoder$DefaultImpls:Kotlinx.Serialization.Encoding.CompositeDecoderDefaultImpls",
					"kotlinx/serialization/encoding/CompositeEncoder$DefaultImpls:Kotlinx.Serialization.Encoding.CompositeEncoderDefaultImpls",
					"kotlinx/serialization/encoding/Decoder$DefaultImpls:Kotlinx.Serialization.Encoding.DecoderDefaultImpls",
					"kotlinx/serialization/encoding/Encoder$DefaultImpls:Kotlinx.Serialization.Encoding.EncoderDefaultImpls",
				};
			}

			return Lookup (package_kotlinx_serialization_encoding_mappings, klass);
		}

		static Type lookup_kotlinx_serialization_internal_package (string klass)
		{
			if (package_kotlinx_serialization_internal_mappings == null) {
				package_kotlinx_serialization_internal_mappings = new string[] {
					"kotlinx/serialization/internal/GeneratedSerializer$DefaultImpls:Kotlinx.Serialization.Internal.GeneratedSerializerDefaultImpls",
				};
			}

			// This package has a single entry, so any other Java class in it resolves to null.
			return Lookup (package_kotlinx_serialization_internal_mappings, klass);
		}

		static Type lookup_kotlinx_serialization_modules_package (string klass)
		{
			if (package_kotlinx_serialization_modules_mappings == null) {
				package_kotlinx_serialization_modules_mappings = new string[] {
					"kotlinx/serialization/modules/SerializersModuleCollector$DefaultImpls:Kotlinx.Serialization.Modules.SerializersModuleCollectorDefaultImpls",
				};
			}

			// Same lazy-table pattern as the other packages, with one entry for the collector's
			// nested $DefaultImpls class.
			return Lookup (package_kotlinx_serialization_modules_mappings, klass);
		}
	}
}
