// Stand-in for the Android host's compiled resource table, read from the parts' Resource classes (Android host; see README "Stand-ins").
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Views;

namespace Android.Content.Res {
	/// <summary>
	/// Each Droid part's Resource class (nested Layout, Id, Drawable, Attribute… classes) is its part
	/// of the table; its layouts ship as Resources/layout/name.xml beside the program.
	/// </summary>
	static class ResourceTable {
		static readonly ConcurrentDictionary<Assembly, Type []> tables = new ConcurrentDictionary<Assembly, Type []> ();

		static Type [] Tables => AppDomain.CurrentDomain.GetAssemblies ()
			.Where (a => !a.IsDynamic && a.GetReferencedAssemblies ().Any (n => n.Name == typeof (View).Assembly.GetName ().Name))
			.SelectMany (a => tables.GetOrAdd (a, asm => {
				try { return asm.GetTypes ().Where (t => t.Name == "Resource" && t.GetNestedTypes ().Length > 0).ToArray (); }
				catch (ReflectionTypeLoadException) { return new Type [0]; }
			}))
			.ToArray ();

		/// <summary>"drawable" gives Drawable, "dimen" Dimension, "attr" Attribute.</summary>
		internal static string Kind (string defType) => defType switch {
			"dimen" => "Dimension",
			"attr" => "Attribute",
			_ => char.ToUpperInvariant (defType [0]) + defType.Substring (1),
		};

		static FieldInfo [] Fields (Type table, string kind) =>
			table.GetNestedType (kind)?.GetFields (BindingFlags.Public | BindingFlags.Static)
				.Where (f => f.FieldType == typeof (int)).ToArray () ?? new FieldInfo [0];

		internal static int GetValue (Type table, string kind, string name) =>
			(int?) Fields (table, kind).FirstOrDefault (f => f.Name == name)?.GetValue (null) ?? GetValue (kind, name);

		internal static int GetValue (string kind, string name) =>
			Tables.SelectMany (t => Fields (t, kind)).Where (f => f.Name == name).Select (f => (int) f.GetValue (null)).FirstOrDefault ();

		internal static string GetName (string kind, int value) => Find (kind, value, out _);

		static string Find (string kind, int value, out Type table)
		{
			foreach (var t in Tables)
				foreach (var f in Fields (t, kind))
					if ((int) f.GetValue (null) == value) {
						table = t;
						return f.Name;
					}
			table = null;
			return null;
		}

		/// <summary>The layout file of a layout number, and the Resource class of the part that names it.</summary>
		internal static XElement LoadLayout (int resource, out Type table)
		{
			var name = Find ("Layout", resource, out table)
				?? throw new Resources.NotFoundException ($"Resource ID #0x{resource:x}");
			var file = Path.Combine (AppContext.BaseDirectory, "Resources", "layout", name + ".xml");
			if (!File.Exists (file))
				file = Path.Combine (Path.GetDirectoryName (table.Assembly.Location), "Resources", "layout", name + ".xml");
			return XElement.Load (file);
		}
	}
}
