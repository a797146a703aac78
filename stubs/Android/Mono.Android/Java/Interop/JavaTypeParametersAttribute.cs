// Stand-in for Mono.Android's Java.Interop.JavaTypeParametersAttribute (Android host; see README "Stand-ins").
using System;

namespace Java.Interop {
	/// <summary>Names the Java generic parameters of a bound type or member; kept for reading only.</summary>
	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method, AllowMultiple = false)]
	public sealed class JavaTypeParametersAttribute : Attribute {
		public JavaTypeParametersAttribute (params string [] typeParameters) { TypeParameters = typeParameters; }

		public string [] TypeParameters { get; }
	}
}
