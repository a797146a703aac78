// Stand-in for Mono.Android's Android.Runtime.AnnotationAttribute (Android host; see README "Stand-ins").
using System;

namespace Android.Runtime {
	/// <summary>Names the Java annotation a managed attribute binds to; kept for reading only.</summary>
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = false)]
	public sealed class AnnotationAttribute : Attribute {
		public AnnotationAttribute (string javaName) { JavaName = javaName; }

		public string JavaName { get; }
	}
}
