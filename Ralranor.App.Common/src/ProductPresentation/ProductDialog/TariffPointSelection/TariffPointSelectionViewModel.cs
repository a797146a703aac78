/*
 * Backs a dialog for picking a start or destination station for a product parameter, showing
 * nearby stations on a map and in a list. Setup assigns the parameter, which decides start or
 * destination mode, copies any already chosen station into SelectedStation and sets the title; it
 * must run before the dialog is presented, because the search logic reads Parameter and
 * FilterStations. Once presentation completes, and Google Maps data consent is either not required
 * or given, the user's location is resolved, the nearest station in the parameter's zones is
 * preselected, and the view drives SetCameraPosition to refill the station list. On dismissal, a
 * selection not confirmed with the select button is reverted to the automatically located station
 * or cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Utilities;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.Settings;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.LegalViewModel;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.ProductParameter;
using StartParameter = Ralranor.App.Common.ProductPresentation.ProductParameter.StartParameter;
using DestParameter = Ralranor.App.Common.ProductPresentation.ProductParameter.DestParameter;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.ProductPresentation.ProductDialog.TariffPointSelection
{
    public abstract class TariffPointSelectionViewModel : ViewModel, IStartTariffPointSelectionViewModel, ITariffPointSelectionViewModel, IBackableViewModel, IDestinationTariffPointSelectionViewModel
    {
        private readonly IPermissionHelper _permissionHelper;
        private readonly ILocationProvider _locationProvider;
        private readonly IConfiguration _configuration;
        private readonly IKeyValueDatabase _database;
        private readonly IFeatureFlags _featureFlags;

        /// <summary>
        /// True when the parameter's type is START; any other type is handled as a destination. It
        /// picks the select button's title.
        /// </summary>
        private bool _useStartParameter;
        private IProductParameterApp _productParameter;
        private float _cameraZoom;
        /// <summary>
        /// Set while GetCurrentUserLocation runs, so a second call made meanwhile returns without
        /// doing anything.
        /// </summary>
        private bool _isGetCurrentUserLocationInProgress;

        /// <summary>
        /// The station chosen by location lookup. OnNotifyDismissAsync restores it when the user
        /// leaves without pressing the select button.
        /// </summary>
        protected StationModel AutomaticallyLocatedStation;
        /// <summary>
        /// Set only by the select button command, just before the dialog is dismissed, so
        /// OnNotifyDismissAsync keeps the current selection.
        /// </summary>
        protected bool StationManuallySelected;
        /// <summary>
        /// Set by UpdateUserLocation whenever it resolves a location for an empty selection or a
        /// manual request.
        /// </summary>
        protected bool StationWasAutomaticallyLocated;
        protected TariffPointSearchStationsLogic _searchLogic;

        /// <summary>
        /// The setter derives the mode, Parameter, SelectedStation and Title from the new value. If
        /// the value does not implement IProductParameterWithValues&lt;ParameterValueApp&gt;, or
        /// its selected value is not of the expected start or destination type, Parameter and
        /// SelectedStation become null.
        /// </summary>
        public IProductParameterApp ProductParameter
        {
            get => _productParameter;
            private set
            {
                _productParameter = value;
                _useStartParameter = _productParameter.Type == Module.PurchaseConfiguration.ParamOnScreenTypeType.START;

                Station station;

                if (!_useStartParameter)
                {
                    var parameter = (_productParameter as IProductParameterWithValues<ParameterValueApp>)?.SelectedValue
                                    as DestParameter;
                    Parameter = parameter;
                    station = parameter?.Station;
                }
                else
                {
                    var parameter = (_productParameter as IProductParameterWithValues<ParameterValueApp>)?.SelectedValue
                                    as StartParameter;
                    Parameter = parameter;
                    station = parameter?.Station;
                }

                // Setting SelectedStation runs OnSelectedStation, so the map is zoomed to this
                // preset station when a ZoomToLocation callback is attached.
                SelectedStation = station == null
                    ? null
                    : StationModel.FromStation(station, new LatLngLocation(station.Latitude, station.Longitude));

                Title = _productParameter.Type == Module.PurchaseConfiguration.ParamOnScreenTypeType.START
                    ? GetResString(Text.START_STATION)
                    : GetResString(Text.DESTINATION_STATION);
            }
        }

        /// <summary>
        /// ProductParameter is assigned first, so its setter sees the FilterStations value left by
        /// any earlier call; FilterStations is only read later, by the station searches.
        /// </summary>
        public void Setup(IProductParameterApp productParameter, bool filterStations)
        {
            ProductParameter = productParameter;
            FilterStations = filterStations;
        }

        /// <summary>
        ///     Implementation BackImage for <see cref="IBackableViewModel" /> <br />
        ///     Default <see cref="CommonImageRessource.ICON_NAV_BACK" />
        /// </summary>
        public IImage BackImage { get; set; } = CommonImageRessource.ICON_NAV_BACK;

        /// <summary>
        /// Backing list wrapped by TariffPoints. SetCameraPosition replaces its whole content, and
        /// ActivateSelectedStation marks the selected entry in it.
        /// </summary>
        protected ObservableList<StationModel> TariffPointsList { get; } = new ObservableList<StationModel>();

        /// <summary>
        /// Stores the services, sets the initial visibilities and builds the commands. Config is
        /// assigned before CameraZoom because the CameraZoom setter calls OnSetCameraZoom, which
        /// reads Config.HideMarkerZoomLevel; the NoStationsTextVisibility it computes is then
        /// overwritten with Hidden a few lines further down.
        /// </summary>
        public TariffPointSelectionViewModel(ICoreApp coreApp,
            TariffPointSelectionViewModelConfig config,
            IPermissionHelper permissionHelper,
            ILocationProvider locationProvider,
            IKeyValueDatabase keyValueDatabase,
            IConfiguration configuration,
            IFeatureFlags featureFlags,
            IStationCache stationCache,
            TariffPointSearchStationsLogic tariffPointSearchStationsLogic)
            : base(coreApp)
        {
            _permissionHelper = permissionHelper;
            StationCache = stationCache;
            _configuration = configuration;
            _database = keyValueDatabase;
            _featureFlags = featureFlags;
            _searchLogic = tariffPointSearchStationsLogic;
            _locationProvider = locationProvider;

            StationWasAutomaticallyLocated = false;

            Config = config;
            CameraZoom = config.StartZoom;

            TariffPoints = new InMemoryDataSource<StationModel>(TariffPointsList);
            UserLocationProgressVisibility = VisibilityState.Hidden;
            MapLocationButtonVisibility = VisibilityState.Hidden;
            MapVisibility = VisibilityState.Visible;
            NoStationsTextVisibility = VisibilityState.Hidden;
            SelectButtonVisibility = SelectedStation == null ? VisibilityState.Hidden : VisibilityState.Visible;
            StationListVisibility = IsMapFullScreen ? VisibilityState.Hidden : VisibilityState.Visible;
            NoGpsVisibility = VisibilityState.Hidden;
            LoadingIndicatorStationsNearBy = VisibilityState.Hidden;

            BackCommand = new AsyncCommand(async () => { await Presenter.DismissDialogAsync(this); });

            // The command counts as passed for tracking only when a station is selected; with
            // nothing selected it does nothing. StationManuallySelected is set before dismissing
            // so the dismiss handler keeps this selection.
            SelectStationButtonCommand = new AsyncCommand(async (trackCommand, param) =>
            {
                if (SelectedStation != null)
                {
                    trackCommand.TrackableCheckPassed = true;
                    StationManuallySelected = true;
                    await Presenter.DismissDialogAsync(this);
                }
            })
            { HasTrackablePreCheckConditions = true };

            // Takes the first element of the passed collection. An empty collection, a null
            // argument or an element that is not a StationModel clears the selection.
            SelectStationCommand = new ActionCommand((s, selectedStation) =>
            {
                SelectedStation = selectedStation?.FirstOrDefault() as StationModel;
            });

            // Full screen hides the station list. Both changed properties are raised so the
            // fullscreen icon follows the new state.
            MapFullScreenCommand = new ActionCommand(() =>
            {
                IsMapFullScreen = !IsMapFullScreen;
                StationListVisibility = IsMapFullScreen ? VisibilityState.Hidden : VisibilityState.Visible;
                OnManyPropertiesChanged(nameof(IsMapFullScreen), nameof(MapFullScreenImage));
            });

            // The progress indicator takes the place of the locate button while the lookup runs.
            // False means no permission request is made when the location is imprecise.
            MapLocateCommand = new AsyncCommand(async () =>
            {
                UserLocationProgressVisibility = VisibilityState.Visible;
                MapLocationButtonVisibility = VisibilityState.Hidden;
                await GetCurrentUserLocation(false);
                UserLocationProgressVisibility = VisibilityState.Hidden;
                MapLocationButtonVisibility = VisibilityState.Visible;
            });

            // A manual update may show the GPS-off message or ask for location permission before
            // the nearest station is searched from the resulting location.
            NoGpsViewCommand = new AsyncCommand(async () =>
            {
                await UpdateUserLocation(RequestState.Manual);

                var firstStation = await _searchLogic.GetNearestStationForLocation(
                    CurrentUserLocation,
                    Parameter,
                    FilterStations);

                // A station outside the parameter's zone list is not taken; with no zone list
                // the nearest station is.
                var hasZoneList = (Parameter as IStationParameter)?.StationsByZoneIdListRef?.Count > 0;
                SelectedStation = (hasZoneList ? CheckStationForCorrectZone(firstStation) : firstStation) ?? SelectedStation;

                // Keeps the automatically found station so that a later dismissal without
                // confirming can restore it.
                if (StationWasAutomaticallyLocated)
                {
                    AutomaticallyLocatedStation = SelectedStation;
                }
            });

            // The search dialog receives the current parameter, location and title. After it
            // closes, its chosen station, if any, is applied through SelectStationCommand, which
            // takes the first element of what it is given.
            OpenSearchViewCommand = new AsyncCommand(async () =>
            {
                ITariffPointSelectionSearchViewModel searchVm =
                    coreApp.GetService<ITariffPointSelectionSearchViewModel>();
                searchVm.Param = Parameter;
                searchVm.UserLocation = CurrentUserLocation;
                searchVm.IsDefaultLocation = IsDefaultLocation;
                searchVm.Title = Title;
                await Presenter.PresentDialogAsync(searchVm);

                if (searchVm.SelectedStation != null)
                {
                    SelectStationCommand?.Execute(searchVm.SelectedStation);
                }
            });

            // Stores consent as given, which hides the consent banner and starts the location and
            // station lookup.
            GoogleMapsConsentButtonCommand = new AsyncCommand(async () =>
            {
                await UpdateGoogleMapsConsent(true);
            });

            GoogleMapsConsentLinkCommand = new AsyncCommand(async () =>
            {
                await OpenDataProtection();
            });

            // The consent banner appears only when the feature flag asks for consent and none is
            // stored; the search button is shown exactly when the banner is hidden.
            GoogleMapsConsentVisibility = featureFlags.HasGoogleDataConsent && !HasGoogleDataConsent() ? VisibilityState.Visible : VisibilityState.Hidden;
            OpenSearchViewCommandVisibility = GoogleMapsConsentVisibility == VisibilityState.Hidden ? VisibilityState.Visible : VisibilityState.Hidden;
        }

        public bool FilterStations { get; set; }

        /// <summary>
        ///     Adapter zwischen StartStation und DestinationStation, wird benutzt, um Station gut beahndeln zu könne
        /// </summary>
        public IParameterValueApp Parameter { get; set; }

        public ITextResource ActivateLocationViaClickLabel => Text.ACTIVATE_GPS_VIA_CLICK;

        public ICommand BackCommand { get; }

        public bool BackImageHidden { get; set; }

        public string BackImageTestAutomationId => UITestAutomation.TariffPointSelectionView.BackImageTestAutomationId;

        public IImage NoGpsLocationImage => CommonImageRessource.ICON_MAP_LOCATE;

        /// <summary>
        /// Every set, including one with an unchanged value, runs OnSetCameraZoom, which shows the
        /// "zoom in" hint below Config.HideMarkerZoomLevel.
        /// </summary>
        public float CameraZoom
        {
            get => _cameraZoom;
            set
            {
                _cameraZoom = value;
                OnSetCameraZoom(value);
            }
        }

        public UITestAutomation.Id ClearSearchButtonTestAutomationId =>
            UITestAutomation.TariffPointSelectionSearchView.ClearSearchButtonTestAutomationId;

        public TariffPointSelectionViewModelConfig Config { get; private set; }

        public ITextResource Header => Text.STATIONS_AROUND_YOU;

        public bool IsMapFullScreen
        {
            get => Get<bool>();
            protected set => Set(value);
        }

        public VisibilityState LoadingIndicatorStationsNearBy
        {
            get => Get<VisibilityState>();
            set => Set(value);
        }

        public IImage LocationImage => CommonImageRessource.ICON_PARAMTYPE_START;

        public ICommand MapFullScreenCommand { get; }

        public ICommand MapLocateCommand { get; }

        public IImage MapFullScreenImage => IsMapFullScreen
            ? CommonImageRessource.ICON_MAP_FULLSCREEN_CLOSE
            : CommonImageRessource.ICON_MAP_FULLSCREEN;

        public IImage MapLocateImage => CommonImageRessource.ICON_MAP_LOCATE;

        public VisibilityState UserLocationProgressVisibility
        {
            get => Get<VisibilityState>();
            private set => Set(value);
        }

        public VisibilityState MapVisibility
        {
            get => Get<VisibilityState>();
            protected set => Set(value);
        }


        public VisibilityState MapLocationButtonVisibility
        {
            get => Get<VisibilityState>();
            private set => Set(value);
        }

        public string MapFullScreenTestAutomationId => UITestAutomation.TariffPointSelectionView.MapFullScreenTestAutomationId;

        public ITextResource NoAccessToLocation => Text.NO_ACCESS_TO_LOCATION;

        public ICommand NoGpsViewCommand { get; }

        public VisibilityState NoGpsVisibility
        {
            get => Get<VisibilityState>();
            protected set => Set(value);
        }

        public VisibilityState NoStationsTextVisibility
        {
            get => Get<VisibilityState>();
            protected set => Set(value);
        }

        public ITextResource NoStationsVisible => Text.TARIFFPOINTSELECTION_ZOOMIN_TO_SHOW_STATIONS;

        public ICommand OpenSearchViewCommand { get; }

        public string SearchBarTestAutomationId => UITestAutomation.TariffPointSelectionSearchView.SearchBarTestAutomationId;

        public IImage SearchImage => CommonImageRessource.ICON_NAV_SEARCH;

        public string SearchImageTestAutomationId =>
            UITestAutomation.TariffPointSelectionView.SearchImageTestAutomationId;

        public string SelectButtonTestAutomationId =>
            UITestAutomation.TariffPointSelectionView.SelectButtonTestAutomationId;

        public SimpleTextInputColorsModel SearchFieldColors => SimpleTextInputColorsModel.ENQUIRY;

        public IColor NoGPSImageColor => CommonColor.TariffPointSelectionNoGPSImage;

        public IColor SearchImageColor => CommonColor.TariffPointSelectionSearchImage;

        public string SelectButtonTitle => !_useStartParameter
            ? GetResString(Text.SELECT_DEST_STATION)
            : GetResString(Text.SELECT_START_STATION);

        public VisibilityState SelectButtonVisibility
        {
            get => Get<VisibilityState>();
            protected set => Set(value);
        }

        /// <summary>
        /// Raised together with SelectedStation in OnSelectedStation, so bindings update on every
        /// selection change.
        /// </summary>
        public virtual bool SelectButtonEnabled => SelectedStation != null;

        public virtual ButtonColorsModel SelectButtonColors => ButtonColorsModel.DEFAULT;

        public ICommand SelectStationButtonCommand { get; }

        public ICommand SelectStationCommand { get; }

        public ITextResource ShowStationsNearby => Text.SHOW_STATIONS_NEARBY;

        public IStationCache StationCache { get; private set; }

        public VisibilityState StationListVisibility
        {
            get => Get<VisibilityState>();
            protected set => Set(value);
        }

        /// <summary>
        ///     Holds a list of all station around the users location <br />
        ///     Is ObservableList<see cref="Collections.ObservableCollection{T}" />
        /// </summary>
        public IDataSource<StationModel> TariffPoints { get; }

        /// <summary>
        /// Callback attached by the view. Every caller passes NoGpsVisibility != Visible as the
        /// flag, which is true while precise location access is available according to
        /// OnUpdateUserLocation.
        /// </summary>
        public Action<LatLngLocation, bool> ZoomToLocation { get; set; }

        /// <summary>
        /// Set by UpdateUserLocation and GetCurrentUserLocation; it may hold a real fix, the
        /// configured default location or the selected station's coordinates. SetCameraPosition
        /// does nothing while it is null.
        /// </summary>
        protected LatLngLocation CurrentUserLocation { get; private set; }

        /// <summary>
        /// True only when the last resolving update got no fix and no earlier location was known,
        /// so the configured default is in use.
        /// </summary>
        protected bool IsDefaultLocation { get; private set; }

        public override bool IsUserDismissable { get; }

        /// <summary>
        /// Each assignment, even of the same value, runs the virtual OnSelectedStation, which
        /// raises property changes, marks the active list entry and zooms the map.
        /// </summary>
        public StationModel SelectedStation
        {
            get => Get<StationModel>();
            set
            {
                Set(value);
                OnSelectedStation(value);
            }
        }

        public ITextResource GoogleMapsConsentText => Text.GOOGLE_MAPS_DATA_CONSENT_TITLE;

        public ITextResource GoogleMapsConsentLink => Text.GOOGLE_MAPS_DATA_CONSENT_LINK;

        public ITextResource GoogleMapsConsentButton => Text.GOOGLE_MAPS_DATA_CONSENT_BUTTON;

        public ICommand GoogleMapsConsentButtonCommand { get; }

        public ICommand GoogleMapsConsentLinkCommand { get; }

        public IColor GoogleMapsLinkColor => CommonColor.ButtonThirdActionContent;

        public ButtonColorsModel GoogleMapsConsentButtonColors => ButtonColorsModel.DEFAULT;

        public VisibilityState OpenSearchViewCommandVisibility
        {
            get => Get<VisibilityState>();
            protected set => Set(value);
        }

        public VisibilityState GoogleMapsConsentVisibility
        {
            get => Get<VisibilityState>();
            protected set => Set(value);
        }

        /// <summary>
        /// The location is always requested as Manual; withPermissionRequest only decides whether
        /// an imprecise fix leads to a permission request. Only a precise fix updates the location
        /// and selection. The found station is selected only when it lies in the parameter's zone
        /// list, otherwise the old selection stays; the map still zooms to the nearest station, or
        /// to the user's fix when none was found.
        /// </summary>
        public async Task GetCurrentUserLocation(bool withPermissionRequest)
        {
            if (!_isGetCurrentUserLocationInProgress)
            {
                _isGetCurrentUserLocationInProgress = true;

                var location =
                    await _locationProvider.GetUserLocationAsync(RequestState.Manual) as LatLngLocation;
                if (location != null)
                {
                    if (_locationProvider.IsPreciseLocation)
                    {
                        CurrentUserLocation = location;
                        var stationModel = await _searchLogic.GetNearestStationForLocation(
                            CurrentUserLocation,
                            Parameter,
                            FilterStations);

                        var foundStation = CheckStationForCorrectZone(stationModel);

                        SelectedStation = foundStation ?? SelectedStation;
                        if (stationModel != null)
                        {
                            ZoomToLocation?.Invoke(stationModel.Station != null
                                    ? new LatLngLocation(stationModel.Station.Latitude, stationModel.Station.Longitude)
                                    : location,
                                NoGpsVisibility != VisibilityState.Visible);
                        }
                        else
                        {
                            ZoomToLocation?.Invoke(location, NoGpsVisibility != VisibilityState.Visible);
                        }
                    }
                    else if (withPermissionRequest)
                    {
                        await _permissionHelper.GrantPermission(Permission.Location);
                    }
                }
                else if (Presenter.TopViewModel is ITariffPointSelectionViewModel)
                {
                    string errorString = string.Format(GetResString(Text.LOCATION_ERROR),
                        GetResString(Text.LOCATE_USER_NO_PERMISSION));
                    var vm = CoreApp.GetService<IInfoDialogViewModel>();
                    vm.Setup(errorString, errorString, UITestAutomation.LOCATE_USER_NO_PERMISSION);
                    await Presenter.PresentDialogAsync(vm);
                }

                _isGetCurrentUserLocationInProgress = false;
            }
        }

        /// <summary>
        /// Called by the view when the camera moves, and by OnNotifyPresentationCompletedAsync when
        /// the map is hidden. Being async void, callers cannot await it.
        /// </summary>
        public async void SetCameraPosition(LatLngLocation centerLatLng, int radiusInMeter)
        {
            if (CurrentUserLocation is null)
            {
                return;
            }

            List<StationModel> stations;

            // Zoomed out below the marker threshold on a visible map, no search is run and the
            // list keeps only the selected station, or becomes empty.
            if (CameraZoom < Config.HideMarkerZoomLevel && MapVisibility != VisibilityState.Hidden)
            {
                var tempStations = new List<StationModel>();
                if (SelectedStation != null)
                {
                    tempStations.Add(SelectedStation);
                }

                stations = tempStations;
            }
            else
            {
                // The search gets the selected station's coordinates as a reference point, or the
                // user's location when nothing is selected.
                LatLngLocation selectedStationLatLng = CurrentUserLocation;
                if (SelectedStation != null)
                {
                    selectedStationLatLng = new LatLngLocation(
                        SelectedStation.Station.Latitude, SelectedStation.Station.Longitude);
                }

                if (_useStartParameter)
                {
                    stations = await _searchLogic.SearchNearbyStations(
                        centerLatLng,
                        Parameter,
                        FilterStations,
                        CurrentUserLocation,
                        radiusInMeter,
                        selectedStationLatLng);
                }
                else
                {
                    stations = await _searchLogic.SearchNearbyStations(
                        centerLatLng,
                        Parameter,
                        FilterStations,
                        CurrentUserLocation,
                        radiusInMeter,
                        selectedStationLatLng);
                }
            }

            // The selected entry is swapped with the first one, not shifted. For example, [A, B,
            // C] with C selected becomes [C, B, A]. If the selection is not in the results, the
            // order stays as returned.
            if (SelectedStation != null)
            {
                int selectedStationIndex =
                    stations.FindIndex(x => x.Station?.Ident == SelectedStation?.Station?.Ident);

                if (selectedStationIndex != -1)
                {
                    // move selected station to first position
                    StationModel selectedStation = stations[selectedStationIndex];
                    stations[selectedStationIndex] = stations[0];
                    stations[0] = selectedStation;
                }
            }

            // The list is replaced before entries are marked active, so the IsActive flags land on
            // the new StationModel instances.
            TariffPointsList.ReplaceAll(stations);

            ActivateSelectedStation();
            OnPropertyChanged(nameof(TariffPoints));
            OnSetCameraPosition();
        }

        /// <summary>
        /// Marks entries whose station Ident equals the selected station's Ident. When nothing is
        /// selected, the right side is null, so only entries whose Ident is null, or that have no
        /// station, compare equal.
        /// </summary>
        protected void ActivateSelectedStation()
        {
            foreach (var stationModel in TariffPointsList)
            {
                stationModel.IsActive = stationModel.Station?.Ident == SelectedStation?.Station?.Ident;
            }
        }

        /// <inheritdoc />
        protected override Task<bool> OnNotifyDismissAsync()
        {
            // Leaving by back or by user dismissal reverts the selection to the station found by
            // location lookup, or to null if no lookup ran.
            if (!StationManuallySelected)
            {
                SelectedStation = StationWasAutomaticallyLocated ? AutomaticallyLocatedStation : null;
            }

            return base.OnNotifyDismissAsync();
        }

        /// <summary>
        /// Runs when the dialog has been shown, and again after consent is given in
        /// UpdateGoogleMapsConsent. Nothing happens while consent is required and missing, which
        /// leaves the consent banner as the only content.
        /// </summary>
        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            if (!_featureFlags.HasGoogleDataConsent || HasGoogleDataConsent())
            {
                LoadingIndicatorStationsNearBy = VisibilityState.Visible;

                // An automatic request shows no GPS message and asks for no permission.
                await UpdateUserLocation(RequestState.Automatic);

                var stationModel = await _searchLogic.GetNearestStationForLocation(
                    CurrentUserLocation,
                    Parameter,
                    FilterStations);

                var foundStation = CheckStationForCorrectZone(stationModel);

                // A station outside the parameter's zone list, or any station when the parameter
                // has no zone list, leaves the previous selection unchanged.
                SelectedStation = foundStation ?? SelectedStation;

                // With a selection present, OnSelectedStation has already zoomed the map, so the
                // zoom to the nearest station is done only when nothing is selected.
                if (SelectedStation == null)
                {
                    if (stationModel?.Station != null)
                    {
                        ZoomToLocation?.Invoke(
                            new LatLngLocation(stationModel.Station.Latitude, stationModel.Station.Longitude),
                            NoGpsVisibility != VisibilityState.Visible);
                    }
                }

                if (StationWasAutomaticallyLocated)
                {
                    AutomaticallyLocatedStation = SelectedStation;
                }

                // With the map hidden, the list is filled here from the current location and
                // Config.DefaultRadius. The call is not awaited, so the indicator below may be
                // hidden before the list arrives; OnSetCameraPosition hides it again once the list
                // is filled.
                if (MapVisibility == VisibilityState.Hidden)
                {
                    SetCameraPosition(CurrentUserLocation, Config.DefaultRadius);
                }

                LoadingIndicatorStationsNearBy = VisibilityState.Hidden;
            }
        }

        /// <summary>
        /// The select button is hidden only in full screen with no station; in every other case it
        /// is visible.
        /// </summary>
        protected virtual void OnSelectedStation(StationModel newStation)
        {
            OnManyPropertiesChanged(nameof(SelectedStation), nameof(SelectButtonEnabled));
            SelectButtonVisibility = IsMapFullScreen && newStation == null
                ? VisibilityState.Hidden
                : VisibilityState.Visible;
            ActivateSelectedStation();

            // The map zooms only to stations with coordinate data; clearing the selection leaves
            // the camera where it is.
            if (newStation?.Station != null)
            {
                LatLngLocation newPosition = new LatLngLocation(newStation.Station.Latitude, newStation.Station.Longitude);
                ZoomToLocation?.Invoke(newPosition, NoGpsVisibility != VisibilityState.Visible);
            }
        }

        protected virtual void OnSetCameraPosition()
        {
            LoadingIndicatorStationsNearBy = VisibilityState.Hidden;
        }

        /// <summary>
        /// Reads the CameraZoom property rather than the argument, which holds the same value
        /// because the setter stores the value first.
        /// </summary>
        protected virtual void OnSetCameraZoom(float cameraZoom)
        {
            NoStationsTextVisibility = CameraZoom < Config.HideMarkerZoomLevel
                ? VisibilityState.Visible
                : VisibilityState.Hidden;
        }

        /// <summary>
        /// Location use counts as allowed only with a precise fix. Without it, the no-GPS view is
        /// shown and the locate button is hidden.
        /// </summary>
        protected virtual void OnUpdateUserLocation(bool isLocationUsageAllowed)
        {
            NoGpsVisibility = isLocationUsageAllowed ? VisibilityState.Hidden : VisibilityState.Visible;
            MapLocationButtonVisibility = isLocationUsageAllowed ? VisibilityState.Visible : VisibilityState.Hidden;
        }

        /// <summary>
        /// A manual request checks GPS first. With GPS off, a message is shown and no permission is
        /// requested; with GPS on and only an imprecise location, location permission is requested.
        /// </summary>
        protected async Task UpdateUserLocation(RequestState state)
        {
            var location = await _locationProvider.GetUserLocationAsync(state) as LatLngLocation;

            // if we are in Auto mode (process start) no gps status message will be shown but locate us
            if (state == RequestState.Manual)
            {
                var result = await _locationProvider.GetGpsStatus();
                if (!result)
                {
                    await Presenter.ShowMessageAsync(GetResString(Text.LOCATE_USER_GPS_OFF),
                        GetResString(Text.ALERT),
                        UITestAutomation.LOCATE_USER_GPS_OFF,
                        new[] { GetResString(Text.OK) });
                    //if gps is off then dont request permissions

                }
                else
                {
                    if (!_locationProvider.IsPreciseLocation)
                    {
                        await _permissionHelper.GrantPermission(Permission.Location);
                    }
                }
            }

            // With no selection, or on a manual request, the location falls back from the new fix
            // to the previous location and then to Config.DefaultLocation. For example, a first
            // automatic call with no fix and no selection gives IsDefaultLocation true and centers
            // on the default location. An automatic call with a selection centers on the selected
            // station instead.
            if (SelectedStation == null || state == RequestState.Manual)
            {
                StationWasAutomaticallyLocated = true;
                IsDefaultLocation = (location == null) && (CurrentUserLocation == null);
                CurrentUserLocation = location ?? CurrentUserLocation ?? Config.DefaultLocation;
            }
            else
            {
                IsDefaultLocation = false;
                CurrentUserLocation = new LatLngLocation(
                    SelectedStation.Station.Latitude, SelectedStation.Station.Longitude);
            }

            OnUpdateUserLocation(location != null && _locationProvider.IsPreciseLocation);
        }

        /// <summary>
        /// Checks the passed station to see if it is part of any zones in the Filter,
        /// if so returns the station object else null
        /// </summary>
        /// <param name="station">Station provided by the StationFinder</param>
        /// <returns>Station or null</returns>
        private StationModel CheckStationForCorrectZone(StationModel station)
        {
            switch (Parameter)
            {
                case StartParameter sp when sp.StationsByZoneIdListRef != null && station?.Station != null
                                            && sp.StationsByZoneIdListRef.Contains(station.Station?.Zone):
                    return station;
                case DestParameter dp when dp.StationsByZoneIdListRef != null && station?.Station != null
                                           && dp.StationsByZoneIdListRef.Contains(station.Station?.Zone):
                    return station;
            }

            return null;
        }

        private async Task OpenDataProtection()
        {
            var vm = CoreApp.GetService<IGoogleMapsPrivacyPolicyLegalViewModel>();
            await Presenter.PresentDialogAsync(vm);
        }

        /// <summary>
        /// The storage key comes from configuration. A missing entry, or one whose IsUsed flag is
        /// false, means no consent.
        /// </summary>
        protected bool HasGoogleDataConsent()
        {
            var key = _configuration.GetValue<string>(CommonConfigValues.SettingsGoogleDataConsent);
            SettingDbEntry entry = _database.GetValue<SettingDbEntry>(key);
            return entry != null && entry.IsUsed;
        }

        /// <summary>
        /// The stored entry is written before the view changes. Granting consent hides the banner,
        /// shows the search button and starts the presentation logic that was skipped while consent
        /// was missing.
        /// </summary>
        private async Task UpdateGoogleMapsConsent(bool hasConsent)
        {
            var key = _configuration.GetValue<string>(CommonConfigValues.SettingsGoogleDataConsent);
            SettingDbEntry entry = new SettingDbEntry() { Id = key, IsUsed = hasConsent };
            await _database.SetValueAsync(key, entry);

            if (hasConsent)
            {
                GoogleMapsConsentVisibility = VisibilityState.Hidden;
                OpenSearchViewCommandVisibility = VisibilityState.Visible;
                await OnNotifyPresentationCompletedAsync();
            }
            else
            {
                GoogleMapsConsentVisibility = VisibilityState.Visible;
                OpenSearchViewCommandVisibility = VisibilityState.Hidden;
            }
        }

    }
}
