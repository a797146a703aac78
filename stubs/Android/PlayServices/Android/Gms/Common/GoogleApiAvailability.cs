// Stand-in for Google Play services Base's Android.Gms.Common.GoogleApiAvailability and ConnectionResult (Android host; see README "Stand-ins").
using Android.Content;
using Android.Runtime;

namespace Android.Gms.Common {
	[Register ("com/google/android/gms/common/GoogleApiAvailability", DoNotGenerateAcw = true)]
	public class GoogleApiAvailability : Java.Lang.Object {
		public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability ();

		/// <summary>The Play services here are these stand-ins, so they are there.</summary>
		public virtual int IsGooglePlayServicesAvailable (Context context) => ConnectionResult.Success;

		/// <summary>Play services' rule: a missing, outdated, disabled or invalid install is the user's to resolve.</summary>
		public virtual bool IsUserResolvableError (int errorCode) =>
			errorCode == ConnectionResult.ServiceMissing || errorCode == ConnectionResult.ServiceVersionUpdateRequired
			|| errorCode == ConnectionResult.ServiceDisabled || errorCode == ConnectionResult.ServiceInvalid;

		public virtual Android.App.Dialog GetErrorDialog (Android.App.Activity activity, int errorCode, int requestCode) => new Android.App.Dialog (activity);
	}

	[Register ("com/google/android/gms/common/ConnectionResult", DoNotGenerateAcw = true)]
	public sealed class ConnectionResult : Java.Lang.Object {
		public const int Success = 0;
		public const int ServiceMissing = 1;
		public const int ServiceVersionUpdateRequired = 2;
		public const int ServiceDisabled = 3;
		public const int ServiceInvalid = 9;
	}
}
