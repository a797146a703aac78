// Stand-in for Mono.Android's Android.Runtime.GeneratedEnumAttribute (Android host; see README "Stand-ins").
using System;

namespace Android.Runtime {
	/// <summary>Marks a parameter whose Java int the binding maps to an enum; kept for reading only.</summary>
	[AttributeUsage (AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public sealed class GeneratedEnumAttribute : Attribute {}
}
