// Stand-in for Mono.Android's Android.Locations.LocationManager and Location (Android host; see README "Stand-ins").
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Locations {
	/// <summary>
	/// The device's location service: the providers the host has switched on, and their last fixes;
	/// none are on until the host or a test's own call turns one on.
	/// </summary>
	[Register ("android/location/LocationManager", DoNotGenerateAcw = true)]
	public class LocationManager : Java.Lang.Object {
		public const string GpsProvider = "gps";
		public const string NetworkProvider = "network";

		public ISet<string> EnabledProviders { get; } = new HashSet<string> ();

		public IDictionary<string, Location> LastKnown { get; } = new Dictionary<string, Location> ();

		public virtual bool IsProviderEnabled (string provider) => EnabledProviders.Contains (provider);

		public virtual Location GetLastKnownLocation (string provider) => LastKnown.TryGetValue (provider, out var location) ? location : null;

		/// <summary>The listeners waiting for fixes; no fix arrives here unless the host hands one to them.</summary>
		public IList<ILocationListener> Listeners { get; } = new List<ILocationListener> ();

		public virtual void RequestLocationUpdates (string provider, long minTimeMs, float minDistanceM, ILocationListener listener)
		{
			lock (Listeners)
				Listeners.Add (listener);
		}

		public virtual void RemoveUpdates (ILocationListener listener)
		{
			lock (Listeners)
				Listeners.Remove (listener);
		}
	}

	[Register ("android/location/LocationListener", "", "Android.Locations.ILocationListenerInvoker")]
	public interface ILocationListener : IJavaObject {
		void OnLocationChanged (Location location);
	}

	[Register ("android/location/Location", DoNotGenerateAcw = true)]
	public class Location : Java.Lang.Object {
		public Location (string provider) { Provider = provider; }

		public string Provider { get; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public float Accuracy { get; set; }
		public long Time { get; set; }
	}
}
