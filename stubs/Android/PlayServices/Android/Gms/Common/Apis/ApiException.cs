// Stand-in for Google Play services Base's Android.Gms.Common.Apis.ApiException, ResolvableApiException and CommonStatusCodes (Android host; see README "Stand-ins").
using System;
using Android.App;
using Android.Runtime;

namespace Android.Gms.Common.Apis {
	[Register ("com/google/android/gms/common/api/CommonStatusCodes", DoNotGenerateAcw = true)]
	public class CommonStatusCodes : Java.Lang.Object {
		public const int ResolutionRequired = 6;
	}

	[Register ("com/google/android/gms/common/api/ApiException", DoNotGenerateAcw = true)]
	public class ApiException : Java.Lang.Exception {
		public ApiException (int statusCode) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer) { StatusCode = statusCode; }

		public int StatusCode { get; }
	}

	/// <summary>A failure the user can resolve in a system dialog.</summary>
	[Register ("com/google/android/gms/common/api/ResolvableApiException", DoNotGenerateAcw = true)]
	public class ResolvableApiException : ApiException {
		public ResolvableApiException (int statusCode) : base (statusCode) {}

		/// <summary>
		/// Android shows the system dialog and hands the user's answer to the activity under the
		/// request code. No user answers here: the dialog is cancelled and the settings stay as they are.
		/// </summary>
		public void StartResolutionForResult (Activity activity, int requestCode) =>
			activity.DispatchActivityResult (requestCode, Result.Canceled, null);
	}
}
