/*
 * Sets up the station-selection screen for this app. It reuses the shared tariff point selection
 * view model and adds a connectivity checker. The map is hidden when GPS is off, location
 * permission is not granted, or the location is not precise. The constructor checks this first,
 * and the check runs again once presentation completes, this time with an offline test added. When
 * any check fails, the search view opens. A nearest-station lookup then runs and fills the
 * selection before the base completion logic runs.
 */
using System;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Norravia.Theme;
using Ralranor.App.Common.ProductPresentation.ProductDialog.TariffPointSelection;
using Ralranor.App.Common.Settings;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing.Stations;
using ConnectionState = Ralranor.App.Core.Contracts.ConnectivityError;

namespace Ralranor.App.Norravia.ViewModels
{
    public class NorraviaTariffPointSelectionViewModel : Common.ProductPresentation.ProductDialog.TariffPointSelection.TariffPointSelectionViewModel, INorraviaTariffPointSelectionViewModel
    {
        private readonly ILocationProvider _locationProvider;
        private readonly IPermissionHelper _permissionHelper;
        private readonly IConnectivityChecker _connectivityChecker;

        public NorraviaTariffPointSelectionViewModel(ICoreApp coreApp, TariffPointSelectionViewModelConfig config, IPermissionHelper permissionHelper, ILocationProvider locationProvider, IKeyValueDatabase keyValueDatabase, IConfiguration configuration, IFeatureFlags featureFlags, IStationCache stationCache, TariffPointSearchStationsLogic tariffPointSearchStationsLogic, IConnectivityChecker connectivityChecker)
            : base(coreApp, config, permissionHelper, locationProvider, keyValueDatabase, configuration, featureFlags, stationCache, tariffPointSearchStationsLogic)
        {
            _locationProvider = locationProvider;
            _permissionHelper = permissionHelper;
            _connectivityChecker = connectivityChecker;
            // The tasks are read with .Result, so the constructor waits for them and the map
            // visibility is already set when construction returns.
            if (!_locationProvider.GetGpsStatus().Result || !permissionHelper.GrantPermission(Permission.LOCATION_ACCESS_GPS, RequestState.DENY).Result.PermissionGranted || !_locationProvider.IsPreciseLocation)
            {
                MapVisibility = VisibilityState.Gone;
            }
        }

        public IImage NoGpsLocationImage => NorraviaImageRessource.IMG_PROVIDE_LOCATION;

        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            // The || chain short-circuits, so when the device is offline no GPS or permission
            // query is made.
            if (await _connectivityChecker.CheckConnectionAsync() == ConnectionState.OFFLINE || !await _locationProvider.GetGpsStatus() || !(await _permissionHelper.GrantPermission(Permission.LOCATION_ACCESS_GPS, RequestState.DENY)).PermissionGranted || !_locationProvider.IsPreciseLocation)
            {
                MapVisibility = VisibilityState.Gone; 
                // The search view is started without awaiting, so the nearest-station lookup below
                // still runs.
                OpenSearchViewCommand.Execute().DoNotWait(CoreApp.AppLog);
            }

            // The nearest-station lookup runs in both branches.
            SelectedStation = await _searchLogic.GetNearestStationForLocation(CurrentUserLocation, Parameter, FilterStations);
            if (StationWasAutomaticallyLocated)
            {
                AutomaticallyLocatedStation = SelectedStation;
            }

            // The base completion runs last, after SelectedStation has been assigned.
            await base.OnNotifyPresentationCompletedAsync();
        }
    }
}
