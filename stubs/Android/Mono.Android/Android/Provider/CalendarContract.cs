// Stand-in for Mono.Android's Android.Provider.CalendarContract (Android host; see README "Stand-ins").
using Android.Runtime;

namespace Android.Provider {
	[Register ("android/provider/CalendarContract", DoNotGenerateAcw = true)]
	public sealed class CalendarContract : Java.Lang.Object {
		[Register ("android/provider/CalendarContract$Events", DoNotGenerateAcw = true)]
		public sealed class Events : Java.Lang.Object {
			public static Android.Net.Uri ContentUri { get; } = Android.Net.Uri.Parse ("content://com.android.calendar/events");
		}

		public static class EventsColumns {
			public const string Description = "description";
			public const string EventLocation = "eventLocation";
			public const string Title = "title";
		}
	}
}
