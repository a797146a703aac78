// Stand-in for Mono.Android's Android.App.ActivityAttribute (Android host; see README "Stand-ins").
using System;

namespace Android.App {
	/// <summary>Declares an activity in the app's manifest; kept for reading only.</summary>
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class ActivityAttribute : Attribute {
		public string Theme { get; set; }

		public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
	}
}
