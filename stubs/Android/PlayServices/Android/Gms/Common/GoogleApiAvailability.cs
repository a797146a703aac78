// Stand-in for Google Play services Base's Android.Gms.Common.GoogleApiAvailability and ConnectionResult (Android host; see README "Stand-ins").
using Android.Content;
using Android.Runtime;

namespace Android.Gms.Common {
	[Register ("com/google/android/gms/common/GoogleApiAvailability", DoNotGenerateAcw = true)]
	public class GoogleApiAvailability : Java.Lang.Object {
		public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability ();

		/// <summary>The Play services here are these stand-ins, so they are there.</summary>
		public virtual int IsGooglePlayServicesAvailable (Context context) => ConnectionResult.Success;
	}

	[Register ("com/google/android/gms/common/ConnectionResult", DoNotGenerateAcw = true)]
	public sealed class ConnectionResult : Java.Lang.Object {
		public const int Success = 0;
	}
}
