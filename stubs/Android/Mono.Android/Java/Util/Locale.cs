// Stand-in for Mono.Android's Java.Util.Locale (Android host; see README "Stand-ins").
using System.Globalization;
using Android.Runtime;

namespace Java.Util {
	/// <summary>The device's locale: the host's current culture.</summary>
	[Register ("java/util/Locale", DoNotGenerateAcw = true)]
	public sealed class Locale : Java.Lang.Object {
		readonly CultureInfo culture;

		Locale (CultureInfo culture) { this.culture = culture; }

		public static Locale Default => new Locale (CultureInfo.CurrentCulture);

		public string Language => culture.TwoLetterISOLanguageName;
	}
}
