// Stand-in for Mono.Android's Android.Net.Uri (Android host; see README "Stand-ins").
using Android.Runtime;

namespace Android.Net {
	/// <summary>A URI as the text it was made from, split into its parts.</summary>
	[Register ("android/net/Uri", DoNotGenerateAcw = true)]
	public abstract class Uri : Java.Lang.Object, Android.OS.IParcelable {
		public abstract string Scheme { get; }

		public abstract string Host { get; }

		public static Uri Parse (string uriString) => new StringUri (uriString);

		public static Uri FromParts (string scheme, string ssp, string fragment) =>
			new StringUri (scheme + ":" + ssp + (fragment != null ? "#" + fragment : ""));

		sealed class StringUri : Uri {
			readonly string text;

			public StringUri (string text) { this.text = text; }

			System.Uri Parsed => System.Uri.TryCreate (text, System.UriKind.Absolute, out var uri) ? uri : null;

			public override string Scheme => Parsed?.Scheme;

			public override string Host => Parsed?.Host;

			public override string ToString () => text;
		}
	}
}
