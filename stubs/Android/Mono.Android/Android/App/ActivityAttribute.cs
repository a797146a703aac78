// Stand-in for Mono.Android's Android.App.ActivityAttribute (Android host; see README "Stand-ins").
using System;

namespace Android.App {
	/// <summary>Declares an activity in the app's manifest; kept for reading only.</summary>
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class ActivityAttribute : Attribute {
		public string Theme { get; set; }

		public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }

		public Android.Content.PM.LaunchMode LaunchMode { get; set; }

		public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }

		public Android.Views.SoftInput WindowSoftInputMode { get; set; }

		public string Label { get; set; }

		public string Icon { get; set; }

		public string RoundIcon { get; set; }

		public bool MainLauncher { get; set; }

		public bool NoHistory { get; set; }

		public bool Exported { get; set; }
	}
}
