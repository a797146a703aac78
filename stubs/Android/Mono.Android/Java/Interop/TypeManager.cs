// Stand-in for Mono.Android's Java.Interop.TypeManager (Android host; see README "Stand-ins").
using System;
using System.Collections.Generic;

namespace Java.Interop {
	/// <summary>Keeps the package lookups bindings register and resolves "javaName:ManagedName" entries.</summary>
	public static class TypeManager {
		static readonly Dictionary<string, Converter<string, Type>> packages = new Dictionary<string, Converter<string, Type>> ();

		public static void RegisterPackages (string [] packages, Converter<string, Type> [] lookups)
		{
			lock (TypeManager.packages)
				for (int i = 0; i < packages.Length; i++)
					TypeManager.packages [packages [i]] = lookups [i];
		}

		public static string LookupTypeMapping (string [] mappings, string javaType)
		{
			string prefix = javaType + ":";
			foreach (var mapping in mappings)
				if (mapping.StartsWith (prefix, StringComparison.Ordinal))
					return mapping.Substring (prefix.Length);
			return null;
		}
	}
}
