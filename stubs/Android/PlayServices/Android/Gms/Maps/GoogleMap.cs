// Stand-in for Google Play services Maps' Android.Gms.Maps.GoogleMap, MapView, IOnMapReadyCallback, UiSettings, Projection and CameraUpdateFactory (Android host; see README "Stand-ins").
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Gms.Maps {
	[Register ("com/google/android/gms/maps/OnMapReadyCallback", "", "Android.Gms.Maps.IOnMapReadyCallbackInvoker")]
	public interface IOnMapReadyCallback : IJavaObject {
		void OnMapReady (GoogleMap googleMap);
	}

	/// <summary>
	/// A map view: it hands its map to whoever asks for it and keeps nothing else; no tiles are drawn.
	/// The map is handed on the UI thread once the view has resumed, as Android posts it after the
	/// activity's start (onCreate, onStart, onResume); asked after that, at once.
	/// </summary>
	[Register ("com/google/android/gms/maps/MapView", DoNotGenerateAcw = true)]
	public class MapView : FrameLayout {
		GoogleMap map;
		readonly List<IOnMapReadyCallback> waiting = new List<IOnMapReadyCallback> ();
		bool resumed;

		public MapView (Context context) : base (context) {}
		public MapView (Context context, IAttributeSet attrs) : base (context, attrs) {}

		public virtual void GetMapAsync (IOnMapReadyCallback callback)
		{
			waiting.Add (callback);
			if (resumed)
				HandMap ();
		}

		void HandMap ()
		{
			var callbacks = waiting.ToArray ();
			waiting.Clear ();
			foreach (var callback in callbacks)
				callback?.OnMapReady (map ??= new GoogleMap ());
		}

		public virtual void OnCreate (Bundle savedInstanceState) {}
		public virtual void OnStart () {}

		public virtual void OnResume ()
		{
			resumed = true;
			HandMap ();
		}

		public virtual void OnPause () {}
		public virtual void OnStop () {}
		public virtual void OnDestroy () {}
		public virtual void OnSaveInstanceState (Bundle outState) {}
	}

	/// <summary>
	/// A map keeps its markers, camera, settings and listeners; nothing is drawn. A camera update
	/// puts the camera in place at once and then tells the move and idle listeners, as the map does
	/// once a camera change ends. The visible region is what the camera's target and zoom show in
	/// the map's view on the Web Mercator map (at zoom z the world is 256·2^z dp across; no tilt or
	/// bearing), taking the view to fill the window, the display's metrics in dp (pixels over density).
	/// </summary>
	[Register ("com/google/android/gms/maps/GoogleMap", DoNotGenerateAcw = true)]
	public sealed class GoogleMap : Java.Lang.Object {
		readonly List<Marker> markers = new List<Marker> ();
		int nextMarker;

		internal GoogleMap () {}

		public UiSettings UiSettings { get; } = new UiSettings ();

		public CameraPosition CameraPosition { get; private set; } = new CameraPosition (new LatLng (0, 0), 2, 0, 0);

		public Projection Projection => new Projection (new VisibleRegion (VisibleBounds ()));

		/// <summary>
		/// This is fixed here, while Maps gives the highest zoom available at the camera's target,
		/// which varies with the place and the map type.
		/// </summary>
		public float MaxZoomLevel => 21f;

		public float MinZoomLevel => 2f;

		public float MaxZoomPreference { get; private set; } = 21f;

		public float MinZoomPreference { get; private set; } = 2f;

		/// <summary>
		/// Setting this needs no location permission here, while Maps throws a SecurityException
		/// when it is turned on without one.
		/// </summary>
		public bool MyLocationEnabled { get; set; }

		public MapStyleOptions MapStyle { get; private set; }

		public IList<Marker> Markers => markers.AsReadOnly ();

		public IInfoWindowAdapter InfoWindowAdapter { get; private set; }

		public IOnInfoWindowClickListener InfoWindowClickListener { get; private set; }

		public IOnInfoWindowCloseListener InfoWindowCloseListener { get; private set; }

		public IOnMyLocationButtonClickListener MyLocationButtonClickListener { get; private set; }

		public IOnCameraMoveListener CameraMoveListener { get; private set; }

		public IOnCameraIdleListener CameraIdleListener { get; private set; }

		public IOnCameraMoveCanceledListener CameraMoveCanceledListener { get; private set; }

		public event EventHandler<MarkerClickEventArgs> MarkerClick;

		public event EventHandler<MapClickEventArgs> MapClick;

		public event EventHandler<CameraMoveStartedEventArgs> CameraMoveStarted;

		public Marker AddMarker (MarkerOptions options)
		{
			var marker = new Marker (this, "m" + nextMarker++, options);
			markers.Add (marker);
			return marker;
		}

		internal void RemoveMarker (Marker marker) => markers.Remove (marker);

		public void MoveCamera (CameraUpdate update) => Move (update);

		/// <summary>Nothing is animated here: the camera is where the update puts it at once.</summary>
		public void AnimateCamera (CameraUpdate update) => Move (update);

		/// <summary>
		/// CameraMoveStarted is never raised here, while Maps reports the start of each move, with
		/// its reason, before the move and idle listeners.
		/// </summary>
		void Move (CameraUpdate update)
		{
			// The position is taken as it comes, with no clamping of the zoom to the zoom
			// preferences or to the min and max levels, which Maps does.
			CameraPosition = update.Position;
			CameraMoveListener?.OnCameraMove ();
			CameraIdleListener?.OnCameraIdle ();
		}

		LatLngBounds VisibleBounds ()
		{
			var metrics = Android.Content.Res.Resources.System.DisplayMetrics;
			var world = 256 * Math.Pow (2, CameraPosition.Zoom);
			var sin = Math.Sin (CameraPosition.Target.Latitude * Math.PI / 180);
			var x = (CameraPosition.Target.Longitude + 180) / 360 * world;
			var y = (0.5 - Math.Log ((1 + sin) / (1 - sin)) / (4 * Math.PI)) * world;
			var halfWidth = metrics.WidthPixels / metrics.Density / 2;
			var halfHeight = metrics.HeightPixels / metrics.Density / 2;
			LatLng At (double px, double py) =>
				new LatLng (Math.Atan (Math.Sinh (Math.PI * (1 - 2 * py / world))) * 180 / Math.PI, px / world * 360 - 180);
			return new LatLngBounds (At (x - halfWidth, y + halfHeight), At (x + halfWidth, y - halfHeight));
		}

		/// <summary>
		/// Any style is accepted and true is returned, while Maps returns false when the style
		/// cannot be parsed.
		/// </summary>
		public bool SetMapStyle (MapStyleOptions style)
		{
			MapStyle = style;
			return true;
		}

		public void SetMaxZoomPreference (float maxZoomPreference) => MaxZoomPreference = maxZoomPreference;

		public void SetMinZoomPreference (float minZoomPreference) => MinZoomPreference = minZoomPreference;

		public void SetInfoWindowAdapter (IInfoWindowAdapter adapter) => InfoWindowAdapter = adapter;

		public void SetOnInfoWindowClickListener (IOnInfoWindowClickListener listener) => InfoWindowClickListener = listener;

		public void SetOnInfoWindowCloseListener (IOnInfoWindowCloseListener listener) => InfoWindowCloseListener = listener;

		public void SetOnMyLocationButtonClickListener (IOnMyLocationButtonClickListener listener) => MyLocationButtonClickListener = listener;

		public void SetOnCameraMoveListener (IOnCameraMoveListener listener) => CameraMoveListener = listener;

		public void SetOnCameraIdleListener (IOnCameraIdleListener listener) => CameraIdleListener = listener;

		public void SetOnCameraMoveCanceledListener (IOnCameraMoveCanceledListener listener) => CameraMoveCanceledListener = listener;

		public class MarkerClickEventArgs : EventArgs {
			public MarkerClickEventArgs (bool handled, Marker marker)
			{
				Handled = handled;
				Marker = marker;
			}

			public bool Handled { get; set; }

			public Marker Marker { get; }
		}

		public class MapClickEventArgs : EventArgs {
			public MapClickEventArgs (LatLng point) { Point = point; }

			public LatLng Point { get; }
		}

		public class CameraMoveStartedEventArgs : EventArgs {
			public CameraMoveStartedEventArgs (int reason) { Reason = reason; }

			public int Reason { get; }
		}

		[Register ("com/google/android/gms/maps/GoogleMap$InfoWindowAdapter", "", "Android.Gms.Maps.GoogleMap/IInfoWindowAdapterInvoker")]
		public interface IInfoWindowAdapter : IJavaObject {
			View GetInfoContents (Marker marker);
			View GetInfoWindow (Marker marker);
		}

		[Register ("com/google/android/gms/maps/GoogleMap$OnCameraIdleListener", "", "Android.Gms.Maps.GoogleMap/IOnCameraIdleListenerInvoker")]
		public interface IOnCameraIdleListener : IJavaObject {
			void OnCameraIdle ();
		}

		[Register ("com/google/android/gms/maps/GoogleMap$OnCameraMoveListener", "", "Android.Gms.Maps.GoogleMap/IOnCameraMoveListenerInvoker")]
		public interface IOnCameraMoveListener : IJavaObject {
			void OnCameraMove ();
		}

		[Register ("com/google/android/gms/maps/GoogleMap$OnCameraMoveCanceledListener", "", "Android.Gms.Maps.GoogleMap/IOnCameraMoveCanceledListenerInvoker")]
		public interface IOnCameraMoveCanceledListener : IJavaObject {
			void OnCameraMoveCanceled ();
		}

		[Register ("com/google/android/gms/maps/GoogleMap$OnInfoWindowClickListener", "", "Android.Gms.Maps.GoogleMap/IOnInfoWindowClickListenerInvoker")]
		public interface IOnInfoWindowClickListener : IJavaObject {
			void OnInfoWindowClick (Marker marker);
		}

		[Register ("com/google/android/gms/maps/GoogleMap$OnInfoWindowCloseListener", "", "Android.Gms.Maps.GoogleMap/IOnInfoWindowCloseListenerInvoker")]
		public interface IOnInfoWindowCloseListener : IJavaObject {
			void OnInfoWindowClose (Marker marker);
		}

		[Register ("com/google/android/gms/maps/GoogleMap$OnMyLocationButtonClickListener", "", "Android.Gms.Maps.GoogleMap/IOnMyLocationButtonClickListenerInvoker")]
		public interface IOnMyLocationButtonClickListener : IJavaObject {
			bool OnMyLocationButtonClick ();
		}
	}

	[Register ("com/google/android/gms/maps/UiSettings", DoNotGenerateAcw = true)]
	public sealed class UiSettings : Java.Lang.Object {
		/// <summary>
		/// Every setting starts false here; in Maps the gestures, compass, map toolbar and
		/// my-location button start on, and only the zoom controls start off.
		/// </summary>
		internal UiSettings () {}

		public bool CompassEnabled { get; set; }
		public bool MapToolbarEnabled { get; set; }
		public bool MyLocationButtonEnabled { get; set; }
		public bool RotateGesturesEnabled { get; set; }
		public bool ScrollGesturesEnabled { get; set; }
		public bool TiltGesturesEnabled { get; set; }
		public bool ZoomControlsEnabled { get; set; }
		public bool ZoomGesturesEnabled { get; set; }
	}

	[Register ("com/google/android/gms/maps/Projection", DoNotGenerateAcw = true)]
	public sealed class Projection : Java.Lang.Object {
		internal Projection (VisibleRegion visibleRegion) { VisibleRegion = visibleRegion; }

		public VisibleRegion VisibleRegion { get; }
	}

	[Register ("com/google/android/gms/maps/CameraUpdate", DoNotGenerateAcw = true)]
	public sealed class CameraUpdate : Java.Lang.Object {
		internal CameraUpdate (CameraPosition position) { Position = position; }

		internal CameraPosition Position { get; }
	}

	[Register ("com/google/android/gms/maps/CameraUpdateFactory", DoNotGenerateAcw = true)]
	public sealed class CameraUpdateFactory : Java.Lang.Object {
		public static CameraUpdate NewCameraPosition (CameraPosition cameraPosition) => new CameraUpdate (cameraPosition);
	}
}
