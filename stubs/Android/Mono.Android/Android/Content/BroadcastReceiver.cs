// Stand-in for Mono.Android's Android.Content.BroadcastReceiver and BroadcastReceiverAttribute (Android host; see README "Stand-ins").
using System;
using Android.Runtime;

namespace Android.Content {
	[Register ("android/content/BroadcastReceiver", DoNotGenerateAcw = true)]
	public abstract class BroadcastReceiver : Java.Lang.Object {
		public abstract void OnReceive (Context context, Intent intent);
	}

	/// <summary>Declares a receiver in the app's manifest; kept for reading only.</summary>
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class BroadcastReceiverAttribute : Attribute {
		public bool Enabled { get; set; }

		public bool Exported { get; set; }
	}
}
