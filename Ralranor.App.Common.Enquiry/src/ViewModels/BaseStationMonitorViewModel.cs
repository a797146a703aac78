/*
 * Drives a station departure monitor: the user picks a stop through a search dialog, their current
 * location or a row of the recent-searches list, optionally picks a time, and then runs a query
 * whose results open in a detail view. The selected stop lives in CurrentSelectedStation, and the
 * chosen time lives in SelectedDateTime; when no time is picked, requests use the current server
 * time. Each successful search is written to the history service and the list is rebuilt. Tapping
 * a row toggles its favourite state in the favourite service and triggers the same rebuild. When
 * the view has been presented, the user is located silently first and the list is refreshed
 * afterwards.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Common.Enquiry.Contracts.HistoryService;
using Ralranor.App.Common.Enquiry.Contracts.FavouriteService;
using Ralranor.App.Common.Enquiry.Database.KeyValueEntries;
using Ralranor.App.Common.Enquiry.Utilities;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.Theme;
using UITestShared = Ralranor.App.UITest.Shared.UITestAutomation;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.Enquiry.Api.Contracts;
using Ralranor.Api.Core;
using Ralranor.App.Module.Ticketing.Utilities;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;
using Ralranor.App.Common.Models;
using System.Collections.Generic;

namespace Ralranor.App.Common.Enquiry.ViewModels
{
    /// <summary>
    /// Base view model for the station monitor screen, exposing commands, hints, colours and the
    /// recent-searches data source to the view; most behaviour is virtual so derived screens can
    /// change station selection, location lookup, fetching and the detail view.
    /// </summary>
    public class BaseStationMonitorViewModel
        : BaseEnquiryAndStationMonitorViewModel, IBaseStationMonitorViewModel
    {
        /// <summary>
        /// Used for the default request parameters and also forced onto every request in
        /// SearchTask, including parameters taken from a history entry, so every query asks for at
        /// most 20 events.
        /// </summary>
        private const int MaxResults = 20;

        private readonly ITimeService _timeService;
        private readonly IStationMonitorStationHistoryService _historyService;
        private readonly IFavouriteStationMonitorService _favouriteStationMonitorService;

        private readonly ITravelEnquiryApi _enquiryApi;
        private readonly ITravelEnquiryHelper _travelEnquiryHelper;

        /// <summary>
        /// Wires the services, fixes the favourites visibility from the feature flag, and defines
        /// the commands as closures over the instance state.
        /// </summary>
        public BaseStationMonitorViewModel(
            ICoreApp coreApp,
            IFeatureFlags featureFlags,
            ITimeService timeService,
            IStationMonitorStationHistoryService stationMonitorStationHistoryService,
            IFavouriteStationMonitorService favouriteStationMonitorService,
            ITravelEnquiryApi travelEnquiryApi,
            ITravelEnquiryHelper travelEnquiryHelper,
            IRequestParamsStorage requestParamsStorage,
            ICommonEnquiryInitializationConfig commonEnquiryInitializationConfig)
                : base(coreApp, featureFlags, requestParamsStorage)
        {
            Title = GetResString(Module.Ticketing.Text.STATION_MONITOR_TITLE);
            _timeService = timeService;
            _historyService = stationMonitorStationHistoryService;
            _favouriteStationMonitorService = favouriteStationMonitorService;
            _enquiryApi = travelEnquiryApi;
            _travelEnquiryHelper = travelEnquiryHelper;
            EnquiryConfig = commonEnquiryInitializationConfig;

            // Read once here, so ShowFavourites and HideFavourites stay fixed for the life of the
            // view model and are always opposites.
            ShowFavourites = featureFlags.HasStationMonitorFavourites;
            HideFavourites = !ShowFavourites;

            StationName = null;
            SearchButtonVisibility = VisibilityState.Collapsed;
            StationHistoryList = new ObservableList<StationMonitorModel>();
            // The ObservableList is also kept in StationHistoryList, so later refreshes call
            // ReplaceAll on that same instance instead of assigning a new data source.
            LastStationSearches = new InMemoryDataSource<StationMonitorModel>(StationHistoryList);

            // If the search dialog closes without a pick, SearchForTravelPoint returns null and
            // the current station is left unchanged.
            SelectStationCommand = new AsyncCommand(async () =>
            {
                var newStartPoint = await SearchForTravelPoint();
                if (newStartPoint != null)
                    await SetStationAsync(newStartPoint);
            });

            // Takes the first command parameter as the tapped history row; other parameter types
            // are ignored. The row's stored RequestParams are changed in place so that a past
            // search is re-run for the selected time or for now, not for the time it was saved.
            SelectLastStation = new AsyncCommand(async (s, param) =>
            {
                var stationMonitorHistoryModel = param.FirstOrDefault() as StationMonitorModel;
                if (stationMonitorHistoryModel != null)
                {
                    await SetStationAsync(stationMonitorHistoryModel.Station);
                    stationMonitorHistoryModel.RequestParams.RequestedTime = SelectedDateTime.HasValue
                        ? SelectedDateTime.GetValueOrDefault()
                        : _timeService.CurrentServerTime;
                    await SearchTask(stationMonitorHistoryModel.RequestParams);
                }
            });

            // Toggles the favourite state of a tapped row and does nothing when the favourites
            // flag is off. The flag is read again on each click here, rather than using
            // ShowFavourites.
            StationClickCommand = new AsyncCommand(async (sender, args) =>
            {
                if (featureFlags.HasStationMonitorFavourites)
                {
                    var stationHistoryModel = args.FirstOrDefault() as StationMonitorModel;
                    if (stationHistoryModel != null)
                    {
                        // A row counts as a favourite-add click only when it currently shows the
                        // inactive favourite image.
                        var favouriteClick = stationHistoryModel.AdditionalImage == EnquiryConfig.FavouriteInactiveImage;

                        // Item1 tells whether a matching favourite is already stored, and Item2 is
                        // that stored entry, which the else branch hands to DeleteFavouriteItem.
                        var isSameFavouriteInList =
                            await _favouriteStationMonitorService.CheckIfItemIsAlreadyFavourite(stationHistoryModel);

                        // Adding needs all three conditions; every other case falls into removal.
                        // For example, a row showing the inactive image while a matching favourite
                        // already exists deletes that stored match.
                        if (favouriteClick && !isSameFavouriteInList.Item1 && ShowFavourites)
                        {
                            // The object produced by CreateCopy is what gets stored. The tapped
                            // row is restyled as well, so it looks active before the list is
                            // rebuilt below.
                            var favouriteStationMonitor = StationMonitorModel.CreateCopy(stationHistoryModel);
                            favouriteStationMonitor.AdditionalImage = EnquiryConfig.FavouriteActiveImage;
                            favouriteStationMonitor.AdditionalImageHint = EnquiryConfig.FavouriteActiveImageHint;
                            favouriteStationMonitor.ImageColor = CommonColor.EnquiryFavouriteImageActive;

                            stationHistoryModel.AdditionalImage = EnquiryConfig.FavouriteActiveImage;
                            stationHistoryModel.AdditionalImageHint = EnquiryConfig.FavouriteActiveImageHint;
                            stationHistoryModel.ImageColor = CommonColor.EnquiryFavouriteImageActive;

                            await _favouriteStationMonitorService.AddToFavourite(favouriteStationMonitor);

                            var favouriteStations = await _favouriteStationMonitorService
                                .GetFavouriteItems();

                            var resourceString = GetResString(Module.Ticketing.Text.ADDED_TO_FAVOURITES);
                            var info = coreApp.GetService<IInfoDialogViewModel>();

                            info.Setup(resourceString, resourceString,
                                UITestShared.ADDED_TO_FAVOURITES);
                            // The confirmation dialog is not awaited, so the favourites list is
                            // rebuilt while it is showing.
                            Presenter.PresentDialogAsync(info).DoNotWait(CoreApp.AppLog);
                        }
                        else
                        {
                            // Restyles the row as inactive right away; the rebuild below then
                            // places it among the plain history entries.
                            stationHistoryModel.AdditionalImage = EnquiryConfig.FavouriteInactiveImage;
                            stationHistoryModel.AdditionalImageHint = EnquiryConfig.FavouriteInactiveImageHint;
                            stationHistoryModel.ImageColor = CommonColor.EnquiryFavouriteImageInactive;

                            await _favouriteStationMonitorService.DeleteFavouriteItem(isSameFavouriteInList.Item2);

                            var resourceString = GetResString(Module.Ticketing.Text.REMOVED_FROM_FAVOURITES);
                            var info = coreApp.GetService<IInfoDialogViewModel>();
                            info.Setup(resourceString, resourceString,
                                UITestShared.REMOVED_FROM_FAVOURITES);
                            Presenter.PresentDialogAsync(info).DoNotWait(CoreApp.AppLog);
                        }

                        // Same rebuild as UpdateStationHistoryList. History entries whose stop
                        // matches a favourite on the country, municipal and stop parts of the
                        // IFOPT are dropped, so that no stop appears twice.
                        var favouriteStationsList = await _favouriteStationMonitorService
                            .GetFavouriteItems();

                        var history = await _historyService.LoadHistoryAsync();
                        var historyItems = history.Where(
                        h => !favouriteStationsList.Any(f =>
                                 IfoptHelper.CompareIfoptsByCountryMunicipalAndStop(((TypedLocation)h.Station).Ifopt, f.StationMonitor.Station.Ifopt)))
                            .ToList();

                        StationHistoryList.ReplaceAll(LoadFavouritesList(historyItems, favouriteStationsList));
                    }
                }
            });

            DepartureTimeCommand = new AsyncCommand(async () => await SetStartTime());

            LocateCommand = new AsyncCommand(async () => await LocateUser());

            SearchCommand = new AsyncCommand(async () => await SearchTask());
        }

        /// <summary>
        /// Default parameters for this screen: departures, limited to MaxResults events.
        /// </summary>
        protected override RequestParams CreateDefaultRequestParameters()
        {
            return new RequestParams
            {
                StopEventType = StopEventTypeEnum.Departure,
                MaxResults = MaxResults
            };
        }

        /// <summary>
        /// Null until a stop is chosen. SearchTask does nothing while it is null, and the fetch and
        /// the detail view both read it.
        /// </summary>
        protected TravelPoint CurrentSelectedStation { get; private set; }

        public ITextResource FromHint => Module.Ticketing.Text.ENQUIRY_FROM;
        public ITextResource LocationHint => Module.Ticketing.Text.ICON_LOCATE_USER_HINT;
        public ITextResource FilterHint => Module.Ticketing.Text.FILTER;
        public ITextResource DepartureTimeHint => Module.Ticketing.Text.ICON_DEPARTURE_TIME_HINT;

        public ICommand SearchCommand { get; }
        public ICommand SelectStationCommand { get; }
        public ICommand DepartureTimeCommand { get; }
        public ICommand LocateCommand { get; }
        public ICommand SelectLastStation { get; }

        public IImage LocateImage => CommonImageRessource.ICON_MAP_LOCATE;
        public ITextResource SearchButtonTitle => Module.Ticketing.Text.START_SEARCH;

        public ITextResource StationHint => Module.Ticketing.Text.ENQUIRY_FROM;
        public ITextResource LastSearchHeader => Module.Ticketing.Text.LAST_SEARCH;

        public IImage Logo { get; protected set; }
        public IImage DepartureTimeImage { get; protected set; }
        public IImage FilterImage { get; protected set; }
        public bool ShowFavourites { get; }
        public bool HideFavourites { get; }

        /// <summary>
        /// Visible only while a station is selected; SetStationAsync keeps it in step with
        /// CurrentSelectedStation.
        /// </summary>
        public VisibilityState SearchButtonVisibility
        {
            get => Get<VisibilityState>();
            private set => Set(value);
        }

        public IDataSource<StationMonitorModel> LastStationSearches
        {
            get => Get<IDataSource<StationMonitorModel>>();
            protected set => Set(value);
        }

        public string StationName
        {
            get => Get<string>();
            private set => Set(value);
        }

        public virtual IColor StationMonitorLocationImageColor => CommonColor.StationMonitorLocationImage;
        public virtual IColor StationMonitorFilterAndTimeBackgroundColor => CommonColor.StationMonitorFilterAndTimeBackground;
        public virtual IColor StationMonitorTimeImageColor => CommonColor.StationMonitorTimeImage;
        public virtual IColor StationMonitorTimeLabelColor => CommonColor.StationMonitorTimeLabel;
        public virtual IColor StationMonitorStopTypeColor => CommonColor.StationMonitorStopType;
        public virtual IColor StationMonitorLastSearchesColor => CommonColor.StationMonitorLastSearches;

        public ICommand StationClickCommand { get; protected set; }

        public virtual ButtonColorsModel SearchButtonColors => ButtonColorsModel.DEFAULT;
        public virtual TextInputStyleModel StationTextInputStyle => TextInputStyleModel.DEFAULT;
        public virtual SimpleTextInputColorsModel StationTextInputColors => SimpleTextInputColorsModel.ENQUIRY;

        /// <summary>
        /// Backing list of LastStationSearches, refreshed in place by UpdateStationHistoryList and
        /// by the favourite toggle.
        /// </summary>
        protected readonly ObservableList<StationMonitorModel> StationHistoryList;
        protected readonly ICommonEnquiryInitializationConfig EnquiryConfig;

        /// <summary>
        /// With favourites shown, the list holds the favourites first and then the history minus
        /// any stops already favourited. Example: history A, B, C with favourite B gives B
        /// (active), A, C (inactive). With favourites hidden, the full unfiltered history is shown
        /// as loaded. The detail view also receives this method as a refresh callback.
        /// </summary>
        protected async Task UpdateStationHistoryList()
        {
            var favouriteStationsList = await _favouriteStationMonitorService.GetFavouriteItems();

            var history = await _historyService.LoadHistoryAsync();
            var historyItems = history.Where(
                h => !favouriteStationsList.Any(f =>
                    IfoptHelper.CompareIfoptsByCountryMunicipalAndStop(((TypedLocation)h.Station).Ifopt, f.StationMonitor.Station.Ifopt)))
                .ToList();

            if (ShowFavourites)
            {
                StationHistoryList.ReplaceAll(LoadFavouritesList(historyItems, favouriteStationsList));
            }
            else
            {
                StationHistoryList.ReplaceAll(history);
            }
        }

        /// <summary>
        /// Restyles the passed history items in place as visible and inactive, builds active models
        /// from the stored favourites, and returns the favourites followed by the history items.
        /// With no favourites stored, the result is just the restyled history.
        /// </summary>
        private List<StationMonitorModel> LoadFavouritesList(List<StationMonitorModel> historyItems, List<FavouriteStationMonitorDatabaseEntry> favouriteItems)
        {
            var favourites = new List<StationMonitorModel>();

            foreach (var historyItem in historyItems)
            {
                historyItem.AdditionalImage = EnquiryConfig.FavouriteInactiveImage;
                historyItem.AdditionalImageHint = EnquiryConfig.FavouriteInactiveImageHint;
                historyItem.AdditionalImageVisibility = VisibilityState.Visible;
                historyItem.ImageColor = CommonColor.EnquiryFavouriteImageInactive;
            }

            favourites.AddRange(favouriteItems.Select(fav =>
            {
                // Favourite entries are stored database records, so each one is converted into a
                // fresh StationMonitorModel for display.
                var favItem = fav.StationMonitor.ToStationMonitorModel();
                favItem.AdditionalImage = EnquiryConfig.FavouriteActiveImage;
                favItem.AdditionalImageHint = EnquiryConfig.FavouriteActiveImageHint;
                favItem.AdditionalImageVisibility = VisibilityState.Visible;
                favItem.ImageColor = CommonColor.EnquiryFavouriteImageActive;
                return favItem;
            }));

            favourites.AddRange(historyItems);

            return favourites;
        }

        /// <summary>
        /// Locating runs in silent mode, so it neither asks for location permission nor warns when
        /// no stop is found; if a stop is found it is preselected before the list is loaded.
        /// </summary>
        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            await LocateUser(true);
            await UpdateStationHistoryList();
            await base.OnNotifyPresentationCompletedAsync();
        }

        /// <summary>
        /// Accepts null, which clears the station name and hides the search button. It completes
        /// synchronously but is virtual and task-returning so overrides can do asynchronous work.
        /// </summary>
        protected virtual Task SetStationAsync(TravelPoint newStartPoint)
        {
            CurrentSelectedStation = newStartPoint;
            StationName = ((TypedLocation)newStartPoint)?.Name;
            SearchButtonVisibility = CurrentSelectedStation != null ? VisibilityState.Visible : VisibilityState.Collapsed;
            return Task.CompletedTask;
        }

        /// <summary>
        /// The search is restricted to stops. The selection callback captures the chosen item, and
        /// the value is read only after the awaited dialog presentation finishes, so without a
        /// selection the result stays null.
        /// </summary>
        protected virtual async Task<TravelPoint> SearchForTravelPoint()
        {
            TravelPoint station = null;

            // The search dialog is also handed the station monitor search history service.
            var searchProvider = new DefaultEnquiryTravelPointSearchProvider(_enquiryApi, new List<TypedLocationTypeEnum>() { TypedLocationTypeEnum.Stop });
            var viewModel = CoreApp.GetService<IDefaultEnquirySearchViewModel>();
            viewModel.Setup(searchProvider, item => { station = new TravelPoint(item); }, CoreApp.GetService<IStationMonitorSearchHistoryService>(), true);

            await Presenter.PresentDialogAsync(viewModel);

            return station;
        }

        /// <summary>
        /// The flag picks the location request mode: the silent call from presentation does not ask
        /// for permission, while a user-triggered locate may. When no stop is found, the existing
        /// selection is kept, and a warning is shown only for user-triggered calls.
        /// </summary>
        protected virtual async Task LocateUser(bool isCalledByNotifyPresentation = false)
        {
            var coordinate = await _travelEnquiryHelper.GetUserLocation(
                isCalledByNotifyPresentation ? RequestState.ForegroundDontAskPermission : RequestState.Foreground);

            var userPoint = await _enquiryApi.LocationApi.GetStopPointForCoordinate(coordinate);

            if (userPoint != null)
            {
                await SetStationAsync(userPoint);
            }
            else if (!isCalledByNotifyPresentation)
            {
                var dialog = CoreApp.GetService<IInfoDialogViewModel>();
                dialog.Setup(
                    GetResString(Module.Ticketing.Text.WARNING),
                    GetResString(Module.Ticketing.Text.STATION_MONITOR_NO_STATIONS_NEAR),
                    UITestShared.STATION_MONITOR_NO_STATIONS_NEAR);
                await Presenter.PresentDialogAsync(dialog);
            }
        }

        /// <summary>
        /// Fetches events for CurrentSelectedStation and converts them into display models with the
        /// helper's converter, which also receives the station and parameters.
        /// </summary>
        protected virtual async Task<IEnumerable<StationEventModel>> GetStationEventsAsync(RequestParams rParams)
        {
            var events = await _enquiryApi.StationMonitorApi.GetStationMonitor(CurrentSelectedStation, rParams, true);

            return _travelEnquiryHelper.Converter.StationEventToStationEventModel(CurrentSelectedStation, rParams,
                events);
        }


        /// <summary>
        /// UpdateStationHistoryList is passed along so the detail view can make this screen refresh
        /// its list.
        /// </summary>
        protected virtual async Task OpenStationDetailViewModelAsync(IEnumerable<StationEventModel> stationEvent, RequestParams requestParams)
        {
            var vm = CoreApp.GetService<IBaseStationMonitorDetailViewModel>();
            vm.Setup(stationEvent, CurrentSelectedStation, requestParams, UpdateStationHistoryList);
            await Presenter.PresentDialogAsync(vm);
        }

        /// <summary>
        /// Opens the date and time picker starting at the selected time or the current server time.
        /// The neutral "now" button clears SelectedDateTime, so that searches fall back to the
        /// current server time. The result is then stored and the request parameters are saved.
        /// </summary>
        private async Task SetStartTime()
        {
            var dateAndTimePicker = CoreApp.GetService<ITimeAndDatePickerService>();

            var platformService = CoreApp.GetService<IPlatformService>();
            var positiveButton = GetResString(Module.Ticketing.Text.DATE_PICKER_POSITIVE_BUTTON_TEXT);

            // A lookup that returns the resource key itself means no localized text exists, so an
            // empty label is used instead; only iOS uses this value, and other platforms get the
            // OK text.
            if (positiveButton == Module.Ticketing.Text.DATE_PICKER_POSITIVE_BUTTON_TEXT.Key)
                positiveButton = "";

            var config = new DatePickerConfig
            {
                InitialDate = SelectedDateTime.HasValue
                    ? SelectedDateTime.GetValueOrDefault()
                    : _timeService.CurrentServerTime,
                NeutralButtonText = GetResString(Module.Ticketing.Text.NOW),
                NeutralButtonAction = () => { SelectedDateTime = null; },
                PositiveButtonText = platformService.GetPlatform() == Platform.Ios
                    ? positiveButton ?? ""
                    : GetResString(Module.Ticketing.Text.OK)
            };

            // show date dialog
            SelectedDateTime = await dateAndTimePicker.GetDateAndTime(config);
            // The displayed time is notified by name because the property assigned above is
            // SelectedDateTime, not SelectedTime.
            OnPropertyChangedExplicit("SelectedTime");
            SaveRequestParams();
        }

        /// <summary>
        /// Without explicit parameters, the shared RequestParameters are stamped with the selected
        /// or current server time and used. The fetch runs inside an AsyncCommand with a spinner,
        /// which marks it successful when a result came back. Three outcomes follow: events open
        /// the detail view, an empty result shows a warning, and a null result shows an error.
        /// </summary>
        private async Task SearchTask(RequestParams rParams = null)
        {
            if (rParams is null)
            {
                RequestParameters.RequestedTime = SelectedDateTime.HasValue
                    ? SelectedDateTime.GetValueOrDefault()
                    : _timeService.CurrentServerTime;
                rParams = RequestParameters;
            }

            rParams.MaxResults = MaxResults;

            IEnumerable<StationEventModel> stationEvents = null;
            if (CurrentSelectedStation != null)
            {
                var searchCommand = new AsyncCommand(async (cmd, param) =>
                {
                    stationEvents = await GetStationEventsAsync(rParams);
                    cmd.Successfull = stationEvents != null;
                });

                searchCommand.AddSpinner(CoreApp);

                await searchCommand.Execute();

                // Adding to history comes first so that the refresh shows the new search. The
                // detail view is opened last, after the list has been rebuilt.
                if (stationEvents != null && stationEvents.Any())
                {
                    // The new history row shows the favourite button only when the favourites flag
                    // is on, and it always starts in the inactive style.
                    var favButtonVisibility = VisibilityState.Collapsed;
                    if (FeatureFlags.HasStationMonitorFavourites)
                    {
                        favButtonVisibility = VisibilityState.Visible;
                    }
                    var historyModel = new StationMonitorModel
                    {
                        Station = CurrentSelectedStation,
                        RequestParams = rParams,
                        AdditionalImageVisibility = favButtonVisibility,
                        AdditionalImage = EnquiryConfig.FavouriteInactiveImage,
                        AdditionalImageHint = EnquiryConfig.FavouriteInactiveImageHint,
                        ImageColor = CommonColor.EnquiryFavouriteImageInactive
                    };

                    await _historyService.AddToHistoryAsync(historyModel);
                    await UpdateStationHistoryList();
                    await OpenStationDetailViewModelAsync(stationEvents, rParams);
                }
                else if (stationEvents != null && !stationEvents.Any())
                {
                    var dialog = CoreApp.GetService<IInfoDialogViewModel>();
                    dialog.Setup(GetResString(Module.Ticketing.Text.WARNING),
                        GetResString(Module.Ticketing.Text.STATION_MONITOR_NO_INFORMATIONS_ERROR),
                        UITestShared.STATION_MONITOR_NO_INFORMATIONS_ERROR);
                    await Presenter.PresentDialogAsync(dialog);
                }
                else
                {
                    var dialog = CoreApp.GetService<IInfoDialogViewModel>();
                    dialog.Setup(GetResString(Module.Ticketing.Text.ENQUIRY_ERROR),
                        GetResString(Module.Ticketing.Text.ENQUIRY_ERROR),
                        UITestShared.ENQUIRY_ERROR);
                    await Presenter.PresentDialogAsync(dialog);
                }
            }
        }
    }
}
