/*
 * Returns the user's location only when GPS permission is granted and GPS is on. Each request
 * first asks the permission helper to grant GPS permission for the given request state. The
 * platform's GPS status is queried only if permission was granted. For an Open request still
 * lacking GPS or permission, and where no system dialog was already shown, an overridable dialog
 * hook runs. The location itself comes from the platform provider, or null is returned.
 */
using System.Threading.Tasks;
using Ralranor.App.Core.Contracts;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Core.Services
{
    public class LocationProviderTextConfig
    {
        public string ActivateLocatingHeader { get; set; }

        public string ActivateLocatingMessage { get; set; }

        public string Yes { get; set; }

        public string No { get; set; }
    }

    public class BaseLocationProvider : ILocationProvider
    {
        public BaseLocationProvider(IPlatformLocationProvider platformLocationProvider, IPermissionHelper permissionHelper)
        {
            _platformLocationProvider = platformLocationProvider;
            _permissionHelper = permissionHelper;
        }

        public bool IsPreciseLocation => _platformLocationProvider.IsPreciseLocation;

        public async Task<bool> GetGpsStatus()
        {
            // The status check always requests with Background state; on denial it returns false
            // without querying the platform.
            var permissionState = await _permissionHelper.GrantPermission(Permission.Gps, RequestState.Background);

            if (permissionState.PermissionGranted == false)
            {
                return false;
            }

            var gpsStatus = await _platformLocationProvider.GetGpsStatus();

            return gpsStatus;
        }

        public async Task<ILocation> GetUserLocationAsync(RequestState state, bool useHighestAccuracy = false)
        {
            // Stays false when permission is denied, so the platform GPS status is only read after
            // a grant.
            var gpsActive = false;

            //Permission
            var result = await _permissionHelper.GrantPermission(Permission.Gps, state);

            //GPS Status
            if (result.PermissionGranted)
            {
                gpsActive = await _platformLocationProvider.GetGpsStatus();
            }

            //Check user wants to turn on GPS
            AskForLocateStartingPointPermission(gpsActive, state == RequestState.Open, result);

            //Decide if location services shall be used to determine users location
            var useLocationServices = DetermineLocationUsageAllowed(gpsActive, result.PermissionGranted, state == RequestState.Open);

            // Null means location services may not be used; the state and accuracy flag pass
            // through to the platform provider.
            return useLocationServices ? await _platformLocationProvider.GetUserLocationAsync(state, useHighestAccuracy) : null;
        }

        /// <summary>
        /// Check if ok to use location services depending on GPS status and permission.
        /// </summary>
        bool DetermineLocationUsageAllowed(bool gpsActive, bool permissionOk, bool explicitRequest)
        {
            // Both conditions are required; for example, GPS active but permission denied returns
            // false.
            if (gpsActive && permissionOk)
            {
                return true;
            }

            if (explicitRequest && gpsActive && permissionOk)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Ask for turn on gps and location permission dialog.
        /// </summary>
        void AskForLocateStartingPointPermission(bool gpsStatus, bool explicitRequest, GrantPermissionState permissionState)
        {
            // Example: GPS off, permission granted, state Open, no system dialog shown yet gives
            // true, so the hook runs. If the system dialog was already shown, nothing is asked
            // again.
            if ((!gpsStatus || !permissionState.PermissionGranted) && explicitRequest && !permissionState.ShowedSystemDialog)
            {
                ShowPermissionDialog();
            }
        }

        /// <summary>
        /// Platform specific dialog for turn on GPS and location permission.
        /// </summary>
        protected virtual bool ShowPermissionDialog()
        {
            // The base version shows nothing and returns true; platform subclasses override it.
            return true;
        }

        private readonly IPermissionHelper _permissionHelper;
        private readonly IPlatformLocationProvider _platformLocationProvider;
    }
}
