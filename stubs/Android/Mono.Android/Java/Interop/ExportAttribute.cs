// Stand-in for Mono.Android.Export's Java.Interop.ExportAttribute (Android host; see README "Stand-ins").
using System;

namespace Java.Interop {
	/// <summary>Exports a managed method to Java under its name; kept for reading only.</summary>
	[AttributeUsage (AttributeTargets.Method | AttributeTargets.Constructor)]
	public sealed class ExportAttribute : Attribute {
		public ExportAttribute () {}

		public ExportAttribute (string name) { Name = name; }

		public string Name { get; }
	}
}
