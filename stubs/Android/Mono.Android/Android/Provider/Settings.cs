// Stand-in for Mono.Android's Android.Provider.Settings (Android host; see README "Stand-ins").
using Android.Content;
using Android.Runtime;

namespace Android.Provider {
	/// <summary>The device settings, kept by the content resolver; an unset one gives the default.</summary>
	[Register ("android/provider/Settings", DoNotGenerateAcw = true)]
	public sealed class Settings : Java.Lang.Object {
		[Register ("android/provider/Settings$Secure", DoNotGenerateAcw = true)]
		public sealed class Secure : Java.Lang.Object {
			public const string AndroidId = "android_id";

			public static string GetString (ContentResolver resolver, string name) =>
				resolver.Settings.TryGetValue (name, out var value) ? value : null;
		}

		[Register ("android/provider/Settings$System", DoNotGenerateAcw = true)]
		public sealed class System : Java.Lang.Object {
			public const string ScreenBrightness = "screen_brightness";

			public static int GetInt (ContentResolver cr, string name, int def) =>
				cr.Settings.TryGetValue (name, out var value) && int.TryParse (value, out var i) ? i : def;
		}
	}
}
