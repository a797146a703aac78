/*
 * Drives a dialog where the user picks a tariff point (station) by typing a search, choosing from
 * recent searches, locating themselves or opening a map picker. Each change to the search text and
 * each return of the station cache to Idle runs Search, which builds a fresh list of menu items
 * and swaps it into the observable list behind MenuItems. The select, locate and map paths each
 * set SelectedStation and then dismiss the dialog; Back sets it to null first, so the property
 * holds the outcome once the dialog closes. A shared version counter lets overlapping searches run
 * while only the newest one updates the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.UITest.Shared;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;
using Ralranor.Api.Core.Utilities;

namespace Ralranor.App.Common.ProductPresentation.ProductDialog.TariffPointSelection {
    public class TariffPointSelectionSearchViewModel : MenuViewModel, ITariffPointSelectionSearchViewModel {
        public TariffPointSelectionViewModelConfig TariffPointSelectionConfig { get; private set; }

        public IColor ImagesColor => CommonColor.TariffPointSelectionSearchImages;
        public IColor ImagesTextColor => CommonColor.TariffPointSelectionSearchImagesText;

        public ITextResource LocateButtonTitle => Module.Ticketing.Text.TRAVEL_ENQUIRY_LOCATE;
        public ITextResource MapButtonTitle => Module.Ticketing.Text.TRAVEL_ENQUIRY_SEARCH_ON_MAP;

        public IImage LocateUserImage => CommonImageRessource.ICON_MAP_LOCATE;
        public IImage MapImage => CommonImageRessource.ICON_NAV_MAP;

        public override string Header {
            get => Get<string>();
            set => Set(value);
        }

        private readonly IStationCache _stationCache;
        private readonly TariffPointSearchStationsLogic _searchLogic;
        private readonly ObservableList<MenuItem> _tariffPointsList;
        /// <summary>
        /// Incremented at the start of every Search call; a search whose captured number no longer
        /// matches this field has been overtaken by a newer one and drops its results.
        /// </summary>
        private int _searchVersion;

        public bool FilterStations { get; set; }
        public IParameterValueApp Param { get; set; }
        public LatLngLocation UserLocation { get; set; }
        public bool IsDefaultLocation { get; set; }

        public ICommand LocateCommand { get; }
        public ICommand OpenMapCommand { get; }
        public ICommand DeleteSearchTextCommand { get; }
        public ICommand SelectStationCommand { get; }

        public IImage DeleteSearchTextImage => CommonImageRessource.ICON_CART_DELETE;

        public string SearchText {
            get => Get<string>();
            set {
                // A search starts only when Set reports a change, and it runs without being
                // awaited, so several can be in flight at once.
                if (Set(value)) {
                    Search().DoNotWait(CoreApp.AppLog);
                }
            }
        }

        public string TextFieldPlaceholder => Title;

        public IColor DeleteSearchTextImageColor => CommonColor.TariffPointSelectionSearchDeleteSearchTextImage;

        public string SearchBarTestAutomationId => UITestAutomation.TariffPointSelectionSearchView.SearchBarTestAutomationId;

        public string ClearSearchButtonTestAutomationId => UITestAutomation.TariffPointSelectionSearchView.ClearSearchButtonTestAutomationId;

        public SimpleTextInputColorsModel SearchFieldColors => SimpleTextInputColorsModel.ENQUIRY;

        public StationModel SelectedStation { get; private set; }

        public TariffPointSelectionSearchViewModel(ICoreApp coreApp, IStationCache stationCache, TariffPointSearchStationsLogic tariffPointSearchStationsLogic, TariffPointSelectionViewModelConfig tariffPointSelectionViewModelConfig) : base(coreApp) {
            _stationCache = stationCache;
            _searchLogic = tariffPointSearchStationsLogic;
            TariffPointSelectionConfig = tariffPointSelectionViewModelConfig;
            _tariffPointsList = new ObservableList<MenuItem>();
            MenuItems = new InMemoryDataSource<MenuItem>(_tariffPointsList);

            // Goes through the setter above, so it can start a search right away with whatever
            // Param and UserLocation hold at this point.
            SearchText = "";
            DeleteSearchTextCommand = new ActionCommand(
                () => {
                    SearchText = "";
                }
            );

            // When the cache leaves the Updating state, the search is rerun so the loading item it
            // showed is replaced by real results.
            _stationCache.UpdateStateChanged += (_, updateState) => {
                if (updateState == StationCacheUpdateState.Idle) {
                    Search().DoNotWait(CoreApp.AppLog);
                }
            };

            // The command parameter is a collection whose first element is expected to be a
            // StationSearchModel.
            SelectStationCommand = new AsyncCommand(async (_, selectedStation) => {
                if (selectedStation != null) {
                    var stationModel = selectedStation.FirstOrDefault() as StationSearchModel;
                    // The chosen item is matched by Station.Ident against the items currently
                    // listed, so only a station present in the shown list is accepted.
                    if (_tariffPointsList.FirstOrDefault(st => (st as StationSearchModel)?.Station?.Ident == stationModel?.Station?.Ident) is StationSearchModel station) {
                        // Recorded as a last search term before the dialog closes, so it can
                        // appear among the recent searches in later blank-text searches.
                        await _searchLogic.AddLastSearchTerm(station, UserLocation);
                        SelectedStation = station;
                        await Presenter.DismissDialogAsync(this);
                    }
                }
            });

            BackImage = CommonImageRessource.ICON_NAV_BACK;
            BackCommand = new AsyncCommand(
                async () => {
                    // Clearing first means leaving via Back reports no selection, even if a
                    // station was chosen earlier.
                    SelectedStation = null;
                    await Presenter.DismissDialogAsync(this);
                }
            );

            LocateCommand = new AsyncCommand(async () => {
                var locationProvider = CoreApp.GetService<ILocationProvider>();
                var locationResult = await locationProvider.GetUserLocationAsync(RequestState.IsUserAction, false);
                // Anything that is not a LatLngLocation, including null, falls through to the
                // error dialog below.
                var userLocation = locationResult as LatLngLocation;

                if (userLocation != null)  {
                    // With an imprecise location, nothing happens and the dialog stays open.
                    if (locationProvider.IsPreciseLocation) {
                        // The nearest station is looked up with the current parameter and filter
                        // setting; if none is found, the dialog stays open.
                        var nearestStation = await _searchLogic.GetNearestStationForLocation(userLocation, Param, FilterStations);
                        if (nearestStation != null) {
                            SelectedStation = nearestStation;
                            await Presenter.DismissDialogAsync(this);
                        }
                    }
                }
                else {
                    // The same formatted message is used for both title and text of the info
                    // dialog.
                    var message = string.Format(GetResString(Module.Ticketing.Text.LOCATION_ERROR), GetResString(Module.Ticketing.Text.LOCATE_USER_NO_PERMISSION));
                    var modalViewModel = CoreApp.GetService<IInfoDialogViewModel>();
                    modalViewModel.Title = message;
                    modalViewModel.Text = message;
                    modalViewModel.TestAutomationId = UITestAutomation.LOCATE_USER_NO_PERMISSION;
                    modalViewModel.YPosition = -1;
                    await Presenter.PresentDialogAsync(modalViewModel, null);
                }
            });

            OpenMapCommand = new AsyncCommand(async () => {
                // Any parameter that is not a StartParameter, including null, opens the
                // destination picker.
                var isStartTariffPoint = Param is StartParameter;
                ITariffPointSelectionViewModel tariffPointVm = isStartTariffPoint ? CoreApp.GetService<IStartTariffPointSelectionViewModel>() : CoreApp.GetService<IDestinationTariffPointSelectionViewModel>();
                tariffPointVm.Parameter = Param;
                // Filtering is only switched on here, never off: it is enabled when the picker
                // does not filter yet and the parameter lists at least one possible station ifopt.
                if (Param is StartParameter startParameter && !tariffPointVm.FilterStations) {
                    tariffPointVm.FilterStations = startParameter.PossibleStationIfopts.Count > 0;
                }
                else if (Param is DestParameter destParameter && !tariffPointVm.FilterStations) {
                    tariffPointVm.FilterStations = destParameter.PossibleStationIfopts.Count > 0;
                }

                await Presenter.PresentDialogAsync(tariffPointVm, null);
                // After PresentDialogAsync completes, a station picked on the map is adopted and
                // this dialog closes as well; with no pick it stays open.
                if (tariffPointVm.SelectedStation != null) {
                    SelectedStation = tariffPointVm.SelectedStation;
                    await Presenter.DismissDialogAsync(this);
                }
            });
        }

        /// <summary>
        /// Builds the list for one of three cases, checked in order: cache still updating gives a
        /// single loading item and leaves Header unchanged; blank or whitespace text shows recent
        /// searches; any other text shows search results for it.
        /// </summary>
        private async Task Search() {
            var version = ++_searchVersion;
            var newList = new List<MenuItem>();
            if (_stationCache.CurrentState == StationCacheUpdateState.Updating) {
                var updateSearchItem = new StyledLoadingIndicatorMenuItem(LoadingIndicatorItemColorsModel.TARIFF_POINT_SELECTION_SEARCH) { Title = GetResString(Module.Ticketing.Text.UPDATING_STATIONS) };
                newList.Add(updateSearchItem);
            } else if (string.IsNullOrWhiteSpace(SearchText)) {
                Header = GetResString(Module.Ticketing.Text.LAST_SEARCH);
                // Param as StartParameter passes null when the parameter is a destination or
                // unset, so recent searches are loaded without a start parameter then.
                var lastSearches = await _searchLogic.LoadLastSearches(UserLocation, Param as StartParameter);
                newList.AddRange(lastSearches);
            }
            else {
                Header = GetResString(Module.Ticketing.Text.SEARCH_RESULTS);
                var searchResult = await _searchLogic.SearchStations(SearchText, Param, UserLocation, IsDefaultLocation);
                newList.AddRange(searchResult);
            }

            // When the list is already empty and the new one is too, the replace is skipped, so no
            // needless change reaches the list.
            if (_tariffPointsList.Count == 0 && newList.Count == 0) {
                return;
            }

            // Several searches can run at once (every text change, every cache update back to
            // Idle); only the most recently started one may replace the list shown.
            if (version != _searchVersion) {
                return;
            }
            // Replaces the whole content in one call rather than merging, so items from an older
            // search never remain next to new ones.
            _tariffPointsList.ReplaceAll(newList);
        }
    }
}
