// Stand-in for Google Play services Location's LocationServices, SettingsClient, LocationRequest and LocationSettingsRequest (Android host; see README "Stand-ins").
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Gms.Common.Apis;
using Android.Locations;
using Android.Runtime;

namespace Android.Gms.Location {
	[Register ("com/google/android/gms/location/LocationServices", DoNotGenerateAcw = true)]
	public sealed class LocationServices : Java.Lang.Object {
		public static SettingsClient GetSettingsClient (Activity activity) => new SettingsClient (activity);
	}

	/// <summary>
	/// CheckLocationSettings never reads its request, so the requests' priority and AlwaysShow
	/// change nothing; Play services judges the settings against those requests.
	/// </summary>
	[Register ("com/google/android/gms/location/SettingsClient", DoNotGenerateAcw = true)]
	public class SettingsClient : Java.Lang.Object {
		readonly Context context;

		internal SettingsClient (Context context) { this.context = context; }

		/// <summary>The device's settings suit the request when its GPS provider is on; otherwise the user must turn it on.</summary>
		public virtual Tasks.Task CheckLocationSettings (LocationSettingsRequest request) =>
			((LocationManager) context.GetSystemService (Context.LocationService)).IsProviderEnabled (LocationManager.GpsProvider)
				? new Tasks.Task (null, null)
				: new Tasks.Task (null, new ResolvableApiException (CommonStatusCodes.ResolutionRequired));
	}

	[Register ("com/google/android/gms/location/LocationRequest", DoNotGenerateAcw = true)]
	public sealed class LocationRequest : Java.Lang.Object {
		public int Priority { get; private set; }
		public long IntervalMillis { get; private set; }
		public long MinUpdateIntervalMillis { get; private set; }

		[Register ("com/google/android/gms/location/LocationRequest$Builder", DoNotGenerateAcw = true)]
		public sealed class Builder : Java.Lang.Object {
			readonly LocationRequest request = new LocationRequest ();

			public Builder (int priority, long intervalMillis)
			{
				request.Priority = priority;
				request.IntervalMillis = intervalMillis;
			}

			public Builder SetMinUpdateIntervalMillis (long minUpdateIntervalMillis) { request.MinUpdateIntervalMillis = minUpdateIntervalMillis; return this; }

			/// <summary>
			/// Build returns the builder's one request, so setters called later change requests
			/// built before; Play services builds a new request each time.
			/// </summary>
			public LocationRequest Build () => request;
		}
	}

	[Register ("com/google/android/gms/location/LocationSettingsRequest", DoNotGenerateAcw = true)]
	public sealed class LocationSettingsRequest : Java.Lang.Object {
		public IList<LocationRequest> Requests { get; } = new List<LocationRequest> ();
		public bool AlwaysShow { get; private set; }

		[Register ("com/google/android/gms/location/LocationSettingsRequest$Builder", DoNotGenerateAcw = true)]
		public sealed class Builder : Java.Lang.Object {
			readonly List<LocationRequest> requests = new List<LocationRequest> ();
			bool alwaysShow;

			public Builder AddLocationRequest (LocationRequest request) { requests.Add (request); return this; }

			public Builder SetAlwaysShow (bool show) { alwaysShow = show; return this; }

			public LocationSettingsRequest Build ()
			{
				var built = new LocationSettingsRequest { AlwaysShow = alwaysShow };
				foreach (var r in requests)
					built.Requests.Add (r);
				return built;
			}
		}
	}
}
