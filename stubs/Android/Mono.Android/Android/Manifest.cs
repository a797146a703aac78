// Stand-in for Mono.Android's Android.Manifest (Android host; see README "Stand-ins").
namespace Android {
	public sealed class Manifest {
		/// <summary>
		/// Holds only seven permission names, far fewer than Android's Manifest.permission.
		/// </summary>
		public sealed class Permission {
			public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
			public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
			public const string CallPhone = "android.permission.CALL_PHONE";
			public const string Camera = "android.permission.CAMERA";
			public const string PostNotifications = "android.permission.POST_NOTIFICATIONS";
			public const string WriteCalendar = "android.permission.WRITE_CALENDAR";
			public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
		}
	}
}
