/*
 * Supplies the device location from Android's location manager. A request picks the GPS or network
 * provider. It returns the last known fix at once when that fix is accurate enough, when the
 * provider is off, or when the request is a background one. Otherwise it listens for updates until
 * one meets the desired accuracy or the configured time runs out, and it always stops listening
 * before returning.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.PM;
using Android.Locations;
using Ralranor.Api.Core.Utilities;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using AndroidLocation = Android.Locations.Location;

namespace Ralranor.App.Core.Droid.Services.Location
{
    /// <summary>
    /// How long a location request waits for a fix, and the accuracy that ends the wait early.
    /// </summary>
    public class LocationProviderConfig
    {
        /// <summary>
        /// In milliseconds, since the value is passed to Task.Delay.
        /// </summary>
        public int CancelTimerLocationUpdate { get; set; }
        /// <summary>
        /// Compared with a fix's reported accuracy radius; a fix at or below this value counts as
        /// accurate.
        /// </summary>
        public int DesiredAccuracyInMeters { get; set; }
    }

    /// <summary>
    /// The device location from Android's location service: the last known fix, or a new one waited
    /// for up to the configured time.
    /// </summary>
    public class AndroidLocationProvider : IPlatformLocationProvider
    {
        private readonly ICoreApp _coreApp;
        private readonly LocationProviderConfig _config;

        public AndroidLocationProvider(ICoreApp coreApp, LocationProviderConfig config)
        {
            _coreApp = coreApp;
            _config = config;
        }

        /// <summary>
        /// The top activity, or the application context when no activity is shown.
        /// </summary>
        private Context Context => (Context)TopActivity.Of(_coreApp) ?? Android.App.Application.Context;

        private LocationManager LocationManager => (LocationManager)Context.GetSystemService(Context.LocationService);

        /// <summary>
        /// Precise only with the fine location permission; with the coarse one Android gives an
        /// approximate location.
        /// </summary>
        public bool IsPreciseLocation => Context.CheckSelfPermission(Android.Manifest.Permission.AccessFineLocation) == Android.Content.PM.Permission.Granted;

        /// <summary>
        /// True when either GPS or the network provider is on, so network location alone counts.
        /// </summary>
        public Task<bool> GetGpsStatus() =>
            Task.FromResult(LocationManager.IsProviderEnabled(LocationManager.GpsProvider) || LocationManager.IsProviderEnabled(LocationManager.NetworkProvider));

        public async Task<ILocation> GetUserLocationAsync(RequestState state, bool useHighestAccuracy = false)
        {
            var locationManager = LocationManager;
            // GPS is used when the caller asks for the highest accuracy or when the network
            // provider is off; otherwise the network provider is used.
            var provider = useHighestAccuracy || !locationManager.IsProviderEnabled(LocationManager.NetworkProvider)
                ? LocationManager.GpsProvider
                : LocationManager.NetworkProvider;
            var lastKnown = locationManager.GetLastKnownLocation(provider);

            // With a desired accuracy of 50 m, a last fix of 30 m is returned without listening. A
            // last fix of 80 m, or no fix at all, starts listening unless the request is a
            // background one or the provider is off. The early result can be null.
            if (state == RequestState.Background || !locationManager.IsProviderEnabled(provider) || IsAccurate(lastKnown))
            {
                return ToLocation(lastKnown);
            }

            var listener = new LocationListener(_config.DesiredAccuracyInMeters);
            // Zero minimum time and zero minimum distance ask for every update the provider
            // delivers.
            locationManager.RequestLocationUpdates(provider, 0, 0, listener);
            try
            {
                // If the timer finishes first, the newest update is used even when it is too
                // inaccurate. With no update at all, the last known fix is used.
                var fix = await Task.WhenAny(listener.Fix.Task, Task.Delay(_config.CancelTimerLocationUpdate)) == listener.Fix.Task
                    ? listener.Fix.Task.Result
                    : listener.Latest;
                return ToLocation(fix ?? lastKnown);
            }
            finally
            {
                // Stops the updates whether the wait succeeded, timed out or threw.
                locationManager.RemoveUpdates(listener);
            }
        }

        private bool IsAccurate(AndroidLocation location) => location != null && location.Accuracy <= _config.DesiredAccuracyInMeters;

        /// <summary>
        /// A null fix becomes a null location.
        /// </summary>
        private static ILocation ToLocation(AndroidLocation location) =>
            location != null ? new DeviceLocation(location.Latitude, location.Longitude) : null;

        private class DeviceLocation : LatLngLocation, ILocation
        {
            public DeviceLocation(double latitude, double longitude) : base(latitude, longitude)
            {
            }
        }

        private class LocationListener : Java.Lang.Object, ILocationListener
        {
            private readonly int _desiredAccuracy;

            public LocationListener(int desiredAccuracy)
            {
                _desiredAccuracy = desiredAccuracy;
            }

            public TaskCompletionSource<AndroidLocation> Fix { get; } = new TaskCompletionSource<AndroidLocation>();

            public AndroidLocation Latest { get; private set; }

            /// <summary>
            /// Latest keeps every update. Only the first update within the desired accuracy
            /// completes Fix; later ones are ignored by TrySetResult.
            /// </summary>
            public void OnLocationChanged(AndroidLocation location)
            {
                Latest = location;
                if (location.Accuracy <= _desiredAccuracy)
                {
                    Fix.TrySetResult(location);
                }
            }
        }
    }
}
