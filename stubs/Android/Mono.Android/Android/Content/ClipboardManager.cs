// Stand-in for Mono.Android's Android.Content.ClipboardManager, ClipData, ContentResolver and IntentSender (Android host; see README "Stand-ins").
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Content {
	/// <summary>The device clipboard: it keeps the clip last put on it.</summary>
	[Register ("android/content/ClipboardManager", DoNotGenerateAcw = true)]
	public class ClipboardManager : Java.Lang.Object {
		public virtual ClipData PrimaryClip { get; set; }
	}

	[Register ("android/content/ClipData", DoNotGenerateAcw = true)]
	public class ClipData : Java.Lang.Object {
		ClipData (string label, string text)
		{
			Label = label;
			Text = text;
		}

		public string Label { get; }

		public string Text { get; }

		public static ClipData NewPlainText (string label, string text) => new ClipData (label, text);
	}

	/// <summary>The device's settings provider: it keeps the values put in it.</summary>
	[Register ("android/content/ContentResolver", DoNotGenerateAcw = true)]
	public class ContentResolver : Java.Lang.Object {
		internal static ContentResolver Instance { get; } = new ContentResolver ();

		internal Dictionary<string, string> Settings { get; } = new Dictionary<string, string> ();
	}

	[Register ("android/content/IntentSender", DoNotGenerateAcw = true)]
	public class IntentSender : Java.Lang.Object {
		[Register ("android/content/IntentSender$SendIntentException", DoNotGenerateAcw = true)]
		public class SendIntentException : Exception {}
	}
}
