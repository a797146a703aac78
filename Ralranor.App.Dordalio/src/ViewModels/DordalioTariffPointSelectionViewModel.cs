/*
 * Provides the station picker for tariff points and preselects the station nearest the user's
 * location once the screen has been presented. One constructor resolves every dependency from an
 * app context and then applies a product parameter and a station-filter flag through Setup. The
 * other takes the dependencies directly and skips Setup. After presentation, the nearest-station
 * lookup runs with the current location, parameter and filter flag, and the result becomes the
 * selection.
 */
using System.Threading.Tasks;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Common.ProductPresentation.ProductDialog.TariffPointSelection;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Menus;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.ProductParameter;
using Ralranor.App.Module.Ticketing.Stations;

namespace Ralranor.App.Dordalio.ViewModels
{
    public class DordalioTariffPointSelectionViewModel : Common.ProductPresentation.ProductDialog.TariffPointSelection.TariffPointSelectionViewModel
    {
        #region Constructors and Destructors

        /// <summary>
        /// Creates a station list view
        /// </summary>
        /// <param name="config">The config for searching a station in a distance to the current
        /// user location.</param>
        public DordalioTariffPointSelectionViewModel(IAppContext app, Common.ProductPresentation.ProductDialog.TariffPointSelection.TariffPointSelectionViewModelConfig config, Common.ProductPresentation.ProductParameter.ProductParameterApp productParameter, bool filterStations)
            : base(app.Resolve<ICoreApp>(), config, app.Resolve<IPermissionHelper>(), app.Resolve<ILocationProvider>(), app.Resolve<IKeyValueDatabase>(),
                app.Resolve<IConfiguration>(), app.Resolve<IFeatureFlags>(), app.Resolve<IStationCache>(), app.Resolve<TariffPointSearchStationsLogic>())
        {
            // Only this constructor calls Setup; the container constructor leaves the parameter
            // and filter as the base class sets them.
            Setup(productParameter, filterStations);
        }

        /// <summary>
        /// The container's: the start and destination pick of the relational shop and of the Cibo
        /// station choice, shown without a product parameter.
        /// </summary>
        public DordalioTariffPointSelectionViewModel(ICoreApp coreApp, Common.ProductPresentation.ProductDialog.TariffPointSelection.TariffPointSelectionViewModelConfig config, IPermissionHelper permissionHelper, ILocationProvider locationProvider, IKeyValueDatabase keyValueDatabase, IConfiguration configuration, IFeatureFlags featureFlags, IStationCache stationCache, TariffPointSearchStationsLogic tariffPointSearchStationsLogic)
            : base(coreApp, config, permissionHelper, locationProvider, keyValueDatabase, configuration, featureFlags, stationCache, tariffPointSearchStationsLogic)
        {
        }

        #endregion

        /// <summary>
        /// The base completion runs first, so anything it prepares is in place before the lookup
        /// reads CurrentUserLocation.
        /// </summary>
        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            await base.OnNotifyPresentationCompletedAsync();

            // The lookup gets the filter flag, so the nearest match is taken from the filtered set
            // when filtering is on.
            StationModel station = await _searchLogic.GetNearestStationForLocation(CurrentUserLocation, Parameter, FilterStations);

            // The lookup result replaces any earlier selection without a check.
            SelectedStation = station;

            // AutomaticallyLocatedStation is only updated when the base reports automatic
            // location; otherwise its previous value is kept.
            if(StationWasAutomaticallyLocated)
            {
                AutomaticallyLocatedStation = SelectedStation;
            }            
        }
    }
}
