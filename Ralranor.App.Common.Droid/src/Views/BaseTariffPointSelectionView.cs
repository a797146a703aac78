using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content.PM;
using Android.Gms.Common;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Views;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Utilities;
using Ralranor.App.Common.Droid.Utilities;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Common.ProductPresentation.ProductDialog.TariffPointSelection;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Droid.Architecture;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing.Stations;

namespace Ralranor.App.Common.Droid.Views
{
    /// <summary>
    /// Base TariffPointSelectionView class, contains basic map, markers and tariff point selection functionality
    /// </summary>
    /// <remarks>
    ///	All essential map settings for view properties are not available in the Xamarin.Android.Google.Maps nuget package
    ///	For more information see the source:
    ///	https://github.com/xamarin/GooglePlayServicesComponents/blob/main/source/Xamarin.GooglePlayServices.Maps/Xamarin.GooglePlayServices.Maps/Xamarin.GooglePlayServices.Maps.cs
    /// </remarks>
    [Activity(Theme = "@style/theme_activity_translucent",
        WindowSoftInputMode = SoftInput.StateHidden,
        ConfigurationChanges = ConfigChanges.UiMode)]
    public abstract class BaseTariffPointSelectionView<TViewModel> : ViewModelActivityBase<TViewModel>,
        IOnMapReadyCallback,
        GoogleMap.IOnInfoWindowClickListener,
        GoogleMap.IOnMyLocationButtonClickListener,
        GoogleMap.IOnInfoWindowCloseListener
        where TViewModel : ITariffPointSelectionViewModel
    {
        #region Constants

        /// <summary>
        /// Color hue for the selected tariff point station marker
        /// </summary>
        private const float HueStationSelected = 100f;

        #endregion Constants

        #region Variables

        /// <summary>
        /// Saves the cached bundle
        /// </summary>
        protected Bundle CacheBundle;

        /// <summary>
        /// Wrapper for events revolving around googleMap
        /// </summary>
        protected GoogleMapCameraEvents CameraEventWrapper;

        /// <summary>
        /// Backing field for the map
        /// </summary>
        protected GoogleMap GoogleMap;

        /// <summary>
        /// Adapter for custom information window popup, 
        /// provides default view, to be overridden by the implementing class
        /// </summary>
        protected GoogleMap.IInfoWindowAdapter InfoWindowAdapter;

        /// <summary>
        /// Backing field for the MapView to be set by the implementing class
        /// </summary>
        protected MapView MapView;

        /// <summary>
        /// List containing all markers currently on the map
        /// </summary>
        protected List<Marker> MarkersCurrentlyOnMap;

        /// <summary>
        /// Reference to the selected marker
        /// </summary>
        protected Marker SelectedMarker;

        #endregion Variables

        #region Events

        /// <summary>
        /// Called, when the active info window for the marker has been clicked
        /// </summary>
        /// <param name="marker"></param>
        public async void OnInfoWindowClick(Marker marker)
        {
            // The station is found by exact coordinate equality with the marker position, so a
            // marker whose position differs from its station's coordinates selects nothing.
            if (marker != null)
            {
                var location = new LatLngLocation(marker.Position.Latitude, marker.Position.Longitude);
                var station = ViewModel.TariffPoints.FirstOrDefault(x =>
                    x.Station.Longitude.Equals(location.Longitude) && x.Station.Latitude.Equals(location.Latitude));
                if (station != null)
                {
                    // Both commands must be present; selecting the station and confirming it run
                    // in this order, so the confirm step sees the station just selected.
                    if (ViewModel.SelectStationCommand != null)
                    {
                        if (ViewModel.SelectStationButtonCommand != null)
                        {
                            await ViewModel.SelectStationCommand.Execute(station);
                            await ViewModel.SelectStationButtonCommand.Execute();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called, when the info window for the marker is closed
        /// </summary>
        /// <param name="marker"></param>
        public virtual void OnInfoWindowClose(Marker marker)
        {
            // Closing the info window only drops the reference; the marker itself stays on the map
            // and in MarkersCurrentlyOnMap.
            SelectedMarker = null;
        }

        /// <summary>
        /// Callback for map ready event
        /// </summary>
        /// <param name="googleMap"></param>
        public void OnMapReady(GoogleMap googleMap)
        {
            // A null map is also passed in when the consent visibility changes before the map is
            // ready, so this guard makes that re-entry a no-op.
            if (googleMap == null)
            {
                return;
            }

            GoogleMap = googleMap;

            // While the consent prompt is shown, every gesture and control is switched off and no
            // listeners are attached, so the map stays static and unclickable.
            if (ViewModel.GoogleMapsConsentVisibility == VisibilityState.Visible)
            {
                GoogleMap.UiSettings.ZoomControlsEnabled = false;
                GoogleMap.UiSettings.ZoomGesturesEnabled = false;
                GoogleMap.UiSettings.TiltGesturesEnabled = false;
                GoogleMap.UiSettings.RotateGesturesEnabled = false;
                GoogleMap.UiSettings.CompassEnabled = false;
                GoogleMap.UiSettings.MapToolbarEnabled = false;
                GoogleMap.UiSettings.MyLocationButtonEnabled = false;
                GoogleMap.UiSettings.ScrollGesturesEnabled = false;
                return;
            }
            else
            {
                // This branch also runs again each time consent visibility changes, and each run
                // adds another handler to these events.
                GoogleMap.MarkerClick += GoogleMapMarkerClick;

                GoogleMap.MapClick += (sender, args) =>
                {
                    // A tap on empty map clears the selection in the view model and forgets the
                    // selected marker.
                    ViewModel.SelectStationCommand.Execute(null);
                    SelectedMarker = null;
                };

                // Any camera move shows the loading indicator; the view model is expected to hide
                // it again once nearby stations arrive or none are found.
                GoogleMap.CameraMoveStarted += (sender, args) =>
                {
                    ViewModel.LoadingIndicatorStationsNearBy = VisibilityState.Visible;
                };

                GoogleMap.SetOnMyLocationButtonClickListener(this);

                GoogleMap.UiSettings.ZoomControlsEnabled = false;
                GoogleMap.UiSettings.ZoomGesturesEnabled = true;
                GoogleMap.UiSettings.TiltGesturesEnabled = false;
                GoogleMap.UiSettings.RotateGesturesEnabled = false;
                GoogleMap.UiSettings.CompassEnabled = false;
                GoogleMap.UiSettings.MapToolbarEnabled = true;
                GoogleMap.UiSettings.MyLocationButtonEnabled = false;
                GoogleMap.UiSettings.ScrollGesturesEnabled = true;

                // Sets the preferred zoom range to the map's own limits, so it does not narrow the
                // range.
                GoogleMap.SetMaxZoomPreference(GoogleMap.MaxZoomLevel);
                GoogleMap.SetMinZoomPreference(GoogleMap.MinZoomLevel);

                GoogleMap.SetOnInfoWindowClickListener(this);
                GoogleMap.SetOnInfoWindowCloseListener(this);

                // One wrapper object receives move, idle and cancel callbacks; only its idle event
                // is handled here.
                GoogleMap.SetOnCameraMoveListener(CameraEventWrapper);
                GoogleMap.SetOnCameraIdleListener(CameraEventWrapper);
                GoogleMap.SetOnCameraMoveCanceledListener(CameraEventWrapper);
                GoogleMap.SetInfoWindowAdapter(InfoWindowAdapter);

                string mapStyleString;
                // The style follows the system night mode at the time the map becomes ready;
                // UiMode changes are handled in the activity without a restart, so the style is
                // not reapplied on its own.
                if ((Resources.Configuration.UiMode & Android.Content.Res.UiMode.NightMask) ==
                    Android.Content.Res.UiMode.NightYes)
                {
                    // The stored style strings are escaped, so they are unescaped before being
                    // parsed as map style JSON.
                    mapStyleString = Regex.Unescape(MapViewDarkStyle.Style);
                }
                else
                {
                    mapStyleString = Regex.Unescape(MapViewLightStyle.Style);
                }

                GoogleMap.SetMapStyle(new MapStyleOptions(mapStyleString));

                // The camera starts at the configured default location and zoom before any
                // selected station is zoomed into.
                JumpToLocation(ViewModel.Config.DefaultLocation, ViewModel.Config.StartZoom);

                // Hands the view model a callback so it can move the camera without knowing about
                // the map.
                ViewModel.ZoomToLocation = ZoomToLocation;

                // Mainly for tariffpointselectionview, set marker if exists
                if (SelectedMarker == null)
                {
                    // A station already selected before the map was ready gets its markers drawn
                    // and the camera animated to it.
                    if (ViewModel.SelectedStation != null)
                    {
                        UpdateMarkers();
                        ZoomIntoLocation(new LatLngLocation(ViewModel.SelectedStation.Station.Latitude, ViewModel.SelectedStation.Station.Longitude));
                    }
                }
            }

            // Enabling the location layer throws without location permission; the failure is
            // swallowed and the layer stays off.
            try
            {
                if (ViewModel.NoGpsVisibility == VisibilityState.Collapsed)
                {
                    GoogleMap.MyLocationEnabled = true;
                }
            }
            catch
            {
                // ignore missing location permission
            }
        }

        /// <summary>
        /// Tells the viewmodel to center the location around the device location, if it is available
        /// </summary>
        /// <returns>Always returns true to consume the click</returns>
        public bool OnMyLocationButtonClick()
        {
            // The view model is asked to center on the device; returning true stops the map's
            // default my-location camera move.
            ViewModel.GetCurrentUserLocation(true);

            return true;
        }

        #endregion Events

        #region Methods

        /// <summary>
        /// Creates a new marker from a stationModel
        /// </summary>
        /// <param name="stationModel"></param>
        /// <param name="selected"></param>
        protected virtual Marker CreateNewMarker(StationModel stationModel, bool selected = false)
        {
            var marker = new MarkerOptions();

            // A null station or station without coordinates yields no marker, and callers must
            // handle the null return.
            if (stationModel?.Station != null)
            {
                marker.SetPosition(new LatLng(stationModel.Station.Latitude, stationModel.Station.Longitude));
                marker.SetTitle(stationModel.Station.Name);

                if (!string.IsNullOrWhiteSpace(stationModel.Station.ZoneDescription))
                {
                    marker.SetSnippet(stationModel.Station.ZoneDescription);
                }

                if (selected)
                {
                    // Selected markers use the default pin tinted with the selected hue;
                    // unselected ones go through the overridable options hook.
                    marker.SetIcon(
                        BitmapDescriptorFactory.DefaultMarker(HueStationSelected));
                }
                else
                {
                    marker = CreateNonSelectedMarkerOptions(stationModel, marker);
                }

                var newMarker = GoogleMap.AddMarker(marker);

                // The marker id is written back to the model so later lookups can tell whether
                // this station already has a marker.
                stationModel.MarkerId = newMarker.Id;

                return newMarker;
            }

            return null;
        }

        /// <summary>
        /// Set the MarkerOptions for all default MarkerOptions
        /// </summary>
        /// <param name="stationModel"></param>
        /// <param name="markerOptions"></param>
        /// <returns></returns>
        protected virtual MarkerOptions CreateNonSelectedMarkerOptions(StationModel stationModel, MarkerOptions markerOptions)
        {
            return markerOptions;
        }

        /// <summary>Called when the activity is starting.</summary>
        /// <param name="bundle">The previously saved state of the activity, or null if it's a fresh start.</param>
        /// <remarks>This is where you should perform one-time initialization like binding data,
        /// creating services, etc. The default implementation automatically restores the view state.</remarks>
        protected override void OnCreate(Bundle bundle)
        {
            // Without an initialized app the bundle is not cached, so the map view is later
            // created without saved state.
            if (CoreApp == null || !CoreApp.IsInitialized)
            {
                base.OnCreate(bundle);
                return;
            }

            CacheBundle = bundle;
            base.OnCreate(bundle);
        }

        /// <summary>
        /// Perform any final cleanup before an activity is destroyed.
        /// </summary>
        protected override void OnDestroy()
        {
            // The map view must be destroyed before the activity to release its resources.
            MapView?.OnDestroy();

            base.OnDestroy();
        }

        /// <summary>
        /// Lets the view do whatever it wants as soon as the DataContext is set
        /// </summary>
        protected override void OnInitializeView()
        {
            InitializeToolbar(true);

            // Without Play Services the map view is never created or asked for a map, and the
            // adapter, marker list and camera wrapper stay unset.
            if (!CheckPlayServices())
            {
                return;
            }

            // The map view must receive OnCreate with the saved state before the map is requested.
            MapView?.OnCreate(CacheBundle);
            MapView?.GetMapAsync(this);

            // These are assigned after the map is requested but before OnMapReady runs
            // asynchronously, which reads them.
            InfoWindowAdapter = new CustomMarkerPopupAdapterView(LayoutInflater);

            MarkersCurrentlyOnMap = new List<Marker>();

            CameraEventWrapper = new GoogleMapCameraEvents();
            CameraEventWrapper.CameraIdle += CameraEventWrapperCameraIdle;
        }

        /// <summary>Dispatch onPause() to fragments.</summary>
        protected override void OnPause()
        {
            // The map view's lifecycle is forwarded in mirrored order: it pauses and stops before
            // the base, and resumes after it.
            MapView.OnPause();
            base.OnPause();
        }

        /// <summary>Dispatch onResume() to fragments.</summary>
        protected override void OnResume()
        {
            base.OnResume();
            MapView.OnResume();
        }

        /// <summary>
        /// Called to retrieve per-instance state from an activity before being killed so that the state can be restored
        /// in OnCreate(android.os.Bundle) or onRestoreInstanceState(android.os.Bundle) (the Bundle populated by this method
        /// will be passed to both). This method is called for implicit activity transitions, see OnCreate.
        /// </summary>
        /// <param name="outState">
        /// Bundle in which to place your saved state.
        /// </param>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            MapView.OnSaveInstanceState(outState);
            base.OnSaveInstanceState(outState);
        }

        /// <summary>Dispatch onStart() to the map view and fragments.</summary>
        protected override void OnStart()
        {
            MapView.OnStart();
            base.OnStart();
        }

        /// <summary>Dispatch onStop() to fragments.</summary>
        protected override void OnStop()
        {
            MapView.OnStop();
            base.OnStop();
        }

        /// <summary>
        /// Updates the markers, the loading indicator and the camera position, depending on the visibility state
        /// </summary>
        /// <param name="propertyChanged">name of property changed</param>
        protected override void OnViewModelUpdate(string propertyChanged)
        {
            // Marker redraws are skipped until the map is ready; OnMapReady draws them if a
            // station is selected.
            if (propertyChanged == nameof(ViewModel.TariffPoints))
            {
                if (GoogleMap != null)
                {
                    UpdateMarkers();
                }
            }

            if (propertyChanged == nameof(ViewModel.NoStationsTextVisibility))
            {
                // The indicator is hidden only when the empty-result text shows on a visible map.
                if (ViewModel.NoStationsTextVisibility == VisibilityState.Visible &&
                    ViewModel.MapVisibility == VisibilityState.Visible)
                {
                    ViewModel.LoadingIndicatorStationsNearBy = VisibilityState.Collapsed;
                }
            }

            if (propertyChanged == nameof(ViewModel.SelectedStation))
            {
                if (ViewModel.SelectedStation != null)
                {
                    // With the map hidden, the camera position is set through the view model with
                    // an 800 radius, keeping the last known zoom if the map exists.
                    if (ViewModel.MapVisibility == VisibilityState.Collapsed)
                    {
                        var location = new LatLngLocation(ViewModel.SelectedStation.Station.Latitude,
                            ViewModel.SelectedStation.Station.Longitude);
                        if (GoogleMap != null)
                        {
                            ViewModel.CameraZoom = GoogleMap.CameraPosition.Zoom;
                        }

                        ViewModel.SetCameraPosition(location, 800);
                        return;
                    }
                }
            }

            if (Equals(propertyChanged, nameof(ViewModel.GoogleMapsConsentVisibility)))
            {
                // Re-runs map setup so it switches between the locked consent state and the
                // interactive state.
                OnMapReady(GoogleMap);
            }
        }

        /// <summary>
        /// Gets called when the camera has been moved
        /// </summary>
        private void CameraEventWrapperCameraIdle(object sender, EventArgs e)
        {
            // The search radius is the distance from the view center to its northeast corner,
            // scaled by 1000; for example a distance of 1.5 gives a radius of 1500.
            var bounds = GoogleMap.Projection.VisibleRegion.LatLngBounds;
            var center = bounds.Center;
            var northEast = bounds.Northeast;

            var centerLocation = new LatLngLocation(center.Latitude, center.Longitude);
            var radius = centerLocation.DistanceTo(new LatLngLocation(northEast.Latitude, northEast.Longitude)) * 1000;

            ViewModel.CameraZoom = GoogleMap.CameraPosition.Zoom;
            ViewModel.SetCameraPosition(centerLocation, (int)radius);

            // A selected station that has scrolled out of view is deselected and its marker
            // removed from the map.
            if (ViewModel.SelectedStation?.Station != null && SelectedMarker != null)
            {
                var markerLocation = SelectedMarker.Position;
                if (!bounds.Contains(markerLocation))
                {
                    ViewModel.SelectStationCommand.Execute(null);
                    SelectedMarker.Remove();
                    SelectedMarker = null;
                }
            }
        }

        /// <summary>
        /// Checks if play services are available and show usability errors
        /// </summary>
        private bool CheckPlayServices()
        {
            var googleApiAvailability = GoogleApiAvailability.Instance;
            var status = googleApiAvailability.IsGooglePlayServicesAvailable(this);

            // A user-resolvable error shows the Play Services dialog with request code 9000; any
            // error keeps the map from loading.
            if (status != ConnectionResult.Success)
            {
                if (googleApiAvailability.IsUserResolvableError(status))
                {
                    googleApiAvailability.GetErrorDialog(this, status, 9000).Show();
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Handles Marker clicks
        /// </summary>
        private void GoogleMapMarkerClick(object sender, GoogleMap.MarkerClickEventArgs e)
        {
            if (e.Marker != null)
            {
                var location = new LatLngLocation(e.Marker.Position.Latitude, e.Marker.Position.Longitude);
                // A marker whose position matches no station yields a null station, and
                // CreateNewMarker then returns null so nothing changes.
                var selectedStation = ViewModel.TariffPoints.FirstOrDefault(x =>
                    x.Station.Longitude.Equals(location.Longitude) && x.Station.Latitude.Equals(location.Latitude));
                var newMarker = CreateNewMarker(selectedStation, true);

                if (newMarker != null)
                {
                    // The tapped marker is replaced in the list by a new selected-style marker;
                    // the tapped marker itself is removed from the map here.
                    MarkersCurrentlyOnMap.Remove(e.Marker);
                    e.Marker.Remove();
                    MarkersCurrentlyOnMap.Add(newMarker);

                    SelectedMarker = newMarker;

                    if (selectedStation != null)
                    {
                        ViewModel.SelectStationCommand.Execute(selectedStation);
                        selectedStation.MarkerId = SelectedMarker.Id;
                    }
                }
            }
        }

        /// <summary>
        /// Moves the Camera immediately
        /// </summary>
        /// <param name="location"></param>
        /// <param name="zoom"></param>
        private void JumpToLocation(ILocation location, float zoom)
        {
            if (location != null)
            {
                MoveCamera(location.Latitude, location.Longitude, zoom);
            }
        }

        /// <summary>
        /// Moves camera to the given target
        /// </summary>
        private void MoveCamera(double latitude, double longitude, float zoom)
        {
            // Bearing and tilt are zero, matching the disabled tilt and rotate gestures.
            var camPos = new CameraPosition(new LatLng(latitude, longitude), zoom, 0, 0);
            GoogleMap.MoveCamera(CameraUpdateFactory.NewCameraPosition(camPos));
        }

        /// <summary>
        /// Sets the marker to the location in the StationModel
        /// </summary>
        private Marker SetMarker(StationModel stationModel, bool selected)
        {
            var newMarker = CreateNewMarker(stationModel, selected);

            if (newMarker != null)
            {
                // A marker is kept only if no tracked marker has the station's id; since
                // CreateNewMarker has just overwritten that id with the new marker's, this check
                // normally passes.
                if (MarkersCurrentlyOnMap.Where(m => m.Id == stationModel.MarkerId).ToList().Count == 0)
                {
                    MarkersCurrentlyOnMap.Add(newMarker);
                }
                else if (newMarker != SelectedMarker)
                {
                    newMarker.Remove();
                }
            }

            return newMarker;
        }

        /// <summary>
        /// Redraws all markers and highlights the selected station
        /// </summary>
        private void UpdateMarkers()
        {
            if (ViewModel.TariffPoints == null || GoogleMap == null)
            {
                return;
            }


            //Only necessary action in this situation
            MarkersCurrentlyOnMap.ForEach(marker =>
            {
                marker.Remove();
            });

            MarkersCurrentlyOnMap.Clear();

            foreach (var station in ViewModel.TariffPoints)
            {
                // Stations are matched to the selection by Ident, not by coordinates.
                SetMarker(station, station.Station.Ident == ViewModel.SelectedStation?.Station?.Ident);
            }

            //Highlight the selected station by showing the info window
            if (ViewModel.SelectedStation?.Station != null)
            {
                // The selected station must be a Station, otherwise this cast gives null and the
                // next line throws.
                var selectedStation = ViewModel.SelectedStation.Station as Station;
                var positionSelectedStation = new LatLngLocation(selectedStation.Latitude, selectedStation.Longitude);

                var markers = MarkersCurrentlyOnMap.Where(x=>x.Position.Longitude.Equals(positionSelectedStation.Longitude) && x.Position.Latitude.Equals(positionSelectedStation.Latitude)).ToList();
                // If no marker sits at the selected station's exact position, a selected marker is
                // added so its info window can still be shown.
                if (markers.Count == 0)
                {
                    SelectedMarker = SetMarker(ViewModel.SelectedStation, true);
                    SelectedMarker.ShowInfoWindow();
                }
                else
                {
                    SelectedMarker = markers.FirstOrDefault();
                    SelectedMarker?.ShowInfoWindow();
                }
            }
        }

        private void ZoomIntoLocation(ILocation location)
        {
            if (location != null)
            {
                var camPos = new CameraPosition(new LatLng(location.Latitude, location.Longitude),
                    ViewModel.Config.StationZoom, 0, 0);
                GoogleMap.AnimateCamera(CameraUpdateFactory.NewCameraPosition(camPos));
            }
        }

        /// <summary>
        /// Any failure while redrawing the selected marker is ignored so the camera still zooms to
        /// the location.
        /// </summary>
        private void ZoomToLocation(LatLngLocation location, bool gpsAvailable)
        {
            try
            {
                if (SelectedMarker != null)
                {
                    SelectedMarker.HideInfoWindow();
                    SelectedMarker.Remove();
                }

                if (ViewModel.SelectedStation != null)
                {
                    SelectedMarker = SetMarker(ViewModel.SelectedStation, true);
                    SelectedMarker.ShowInfoWindow();
                }
            }
            catch
            {
                // Ignore
            }

            ZoomIntoLocation(location);
        }

        #endregion Methods
    }
}
