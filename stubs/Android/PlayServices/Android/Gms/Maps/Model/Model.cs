// Stand-in for Google Play services Maps' Android.Gms.Maps.Model types: LatLng, LatLngBounds, VisibleRegion, CameraPosition, Marker, MarkerOptions, BitmapDescriptor(Factory) and MapStyleOptions (Android host; see README "Stand-ins").
using Android.Runtime;

namespace Android.Gms.Maps.Model {
	[Register ("com/google/android/gms/maps/model/LatLng", DoNotGenerateAcw = true)]
	public sealed class LatLng : Java.Lang.Object {
		/// <summary>
		/// Values are kept as given, while Maps clamps latitude into -90 to 90 and wraps longitude
		/// into -180 to 180.
		/// </summary>
		public LatLng (double latitude, double longitude)
		{
			Latitude = latitude;
			Longitude = longitude;
		}

		public double Latitude { get; }

		public double Longitude { get; }
	}

	[Register ("com/google/android/gms/maps/model/LatLngBounds", DoNotGenerateAcw = true)]
	public sealed class LatLngBounds : Java.Lang.Object {
		/// <summary>
		/// There is no check that the southwest latitude is not above the northeast one; Maps
		/// throws IllegalArgumentException in that case.
		/// </summary>
		public LatLngBounds (LatLng southwest, LatLng northeast)
		{
			Southwest = southwest;
			Northeast = northeast;
		}

		public LatLng Southwest { get; }

		public LatLng Northeast { get; }

		/// <summary>
		/// Center and Contains treat longitude as a plain range, so for bounds across the 180th
		/// meridian the center falls on the far side and Contains finds nothing; Maps wraps around.
		/// </summary>
		public LatLng Center => new LatLng ((Southwest.Latitude + Northeast.Latitude) / 2, (Southwest.Longitude + Northeast.Longitude) / 2);

		public bool Contains (LatLng point) =>
			point != null
			&& point.Latitude >= Southwest.Latitude && point.Latitude <= Northeast.Latitude
			&& point.Longitude >= Southwest.Longitude && point.Longitude <= Northeast.Longitude;
	}

	[Register ("com/google/android/gms/maps/model/VisibleRegion", DoNotGenerateAcw = true)]
	public sealed class VisibleRegion : Java.Lang.Object {
		public VisibleRegion (LatLngBounds latLngBounds) { LatLngBounds = latLngBounds; }

		public LatLngBounds LatLngBounds { get; }
	}

	[Register ("com/google/android/gms/maps/model/CameraPosition", DoNotGenerateAcw = true)]
	public sealed class CameraPosition : Java.Lang.Object {
		public CameraPosition (LatLng target, float zoom, float tilt, float bearing)
		{
			Target = target;
			Zoom = zoom;
			Tilt = tilt;
			Bearing = bearing;
		}

		public LatLng Target { get; }

		public float Zoom { get; }

		public float Tilt { get; }

		public float Bearing { get; }
	}

	[Register ("com/google/android/gms/maps/model/BitmapDescriptor", DoNotGenerateAcw = true)]
	public sealed class BitmapDescriptor : Java.Lang.Object {
		internal BitmapDescriptor (float hue) { Hue = hue; }

		internal float Hue { get; }
	}

	[Register ("com/google/android/gms/maps/model/BitmapDescriptorFactory", DoNotGenerateAcw = true)]
	public sealed class BitmapDescriptorFactory : Java.Lang.Object {
		public static BitmapDescriptor DefaultMarker (float hue) => new BitmapDescriptor (hue);
	}

	[Register ("com/google/android/gms/maps/model/MapStyleOptions", DoNotGenerateAcw = true)]
	public sealed class MapStyleOptions : Java.Lang.Object {
		public MapStyleOptions (string json) { Json = json; }

		internal string Json { get; }
	}

	[Register ("com/google/android/gms/maps/model/MarkerOptions", DoNotGenerateAcw = true)]
	public sealed class MarkerOptions : Java.Lang.Object {
		public LatLng Position { get; private set; }

		public string Title { get; private set; }

		public string Snippet { get; private set; }

		public BitmapDescriptor Icon { get; private set; }

		public MarkerOptions SetPosition (LatLng latlng)
		{
			Position = latlng;
			return this;
		}

		public MarkerOptions SetTitle (string title)
		{
			Title = title;
			return this;
		}

		public MarkerOptions SetSnippet (string snippet)
		{
			Snippet = snippet;
			return this;
		}

		public MarkerOptions SetIcon (BitmapDescriptor iconDescriptor)
		{
			Icon = iconDescriptor;
			return this;
		}
	}

	/// <summary>A marker on a map: it keeps what its options set and whether its info window shows.</summary>
	[Register ("com/google/android/gms/maps/model/Marker", DoNotGenerateAcw = true)]
	public sealed class Marker : Java.Lang.Object {
		readonly GoogleMap map;

		internal Marker (GoogleMap map, string id, MarkerOptions options)
		{
			this.map = map;
			Id = id;
			Position = options.Position;
			Title = options.Title;
			Snippet = options.Snippet;
			Icon = options.Icon;
		}

		public BitmapDescriptor Icon { get; private set; }

		public void SetIcon (BitmapDescriptor iconDescriptor) => Icon = iconDescriptor;

		public string Id { get; }

		public LatLng Position { get; set; }

		public string Title { get; set; }

		public string Snippet { get; set; }

		public bool IsInfoWindowShown { get; private set; }

		public void ShowInfoWindow () => IsInfoWindowShown = true;

		public void HideInfoWindow () => IsInfoWindowShown = false;

		public void Remove ()
		{
			IsInfoWindowShown = false;
			map.RemoveMarker (this);
		}
	}
}
