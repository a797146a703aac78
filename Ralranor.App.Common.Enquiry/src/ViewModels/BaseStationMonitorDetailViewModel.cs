/*
 * Drives a station monitor detail screen that lists departures or arrivals at one station. Setup
 * must run before the screen is used: it stores the station, the request parameters and a refresh
 * callback, and wraps the events in an observable list shown through StationEvents. After
 * presentation, the favourite service decides which favourite icon to show. AddToFavouriteCommand
 * toggles the station between favourite and not, and RefreshCommand reloads events from the
 * enquiry API for the current server time. StationFavouriteStateChanged links the toggle to
 * dismissal, where the stored callback is invoked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Ralranor.App.Common.Enquiry.Api.Contracts;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Common.Enquiry.Contracts.FavouriteService;
using Ralranor.App.Common.Enquiry.Database.KeyValueEntries;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.UITest.Shared;
using Ralranor.Api.Core.Contracts;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Common.Enquiry.ViewModels
{
    /// <summary>
    /// Supplies the paired active and inactive favourite images and hints; the view model switches
    /// between the two pairs as the station's favourite state changes.
    /// </summary>
    public class StationMonitorDetailViewModelConfig
    {
        public IImage FavouriteActiveImage { get; set; }
        public IImage FavouriteInactiveImage { get; set; }
        public ITextResource FavouriteActiveImageHint { get; set; }
        public ITextResource FavouriteInactiveImageHint { get; set; }
    }

    public class BaseStationMonitorDetailViewModel : ViewModel, IBaseStationMonitorDetailViewModel, IBackableViewModel
    {
        /// <summary>
        /// Zero-padded day and month and a four-digit year separated by dots, used by
        /// RequestDateTimeString.
        /// </summary>
        public const string RequestDateTimeStringFormat = "dd.MM.yyyy";

        /// <summary>
        /// Both stay null until Setup runs; StationText and StartImage allow for that, while
        /// RequestDateTimeString and RefreshTask use RequestParameters directly.
        /// </summary>
        protected TravelPoint Station;
        protected RequestParams RequestParameters;

        /// <summary>
        /// Set by every toggle and never cleared, so toggling on and then off still counts as a
        /// change and triggers the refresh callback on dismiss.
        /// </summary>
        protected bool StationFavouriteStateChanged = false;
        private RefreshFavouriteStationMonitorsDelegate _refreshFavouriteStationsDelegate;

        /// <summary>
        /// Backing list for StationEvents; RefreshTask replaces its contents in place, so
        /// StationEvents keeps the same data source instance.
        /// </summary>
        private ObservableList<StationEventModel> _stationEvents;
        private readonly ITimeService _timeService;
        private readonly ITravelEnquiryApi _enquiryApi;
        private readonly ITravelEnquiryHelper _enquiryHelper;

        /* Setup */

        public BaseStationMonitorDetailViewModel(ICoreApp coreApp, StationMonitorDetailViewModelConfig stationMonitorDetailViewModelConfig, IFavouriteStationMonitorService favouriteStationMonitorService, ITimeService timeService, ITravelEnquiryApi travelEnquiryApi, ITravelEnquiryHelper travelEnquiryHelper, IFeatureFlags featureFlags) : base(coreApp)
        {
            // Config is read right away, so it must not be null; the favourite icon starts hidden
            // with the inactive look until OnNotifyPresentationCompletedAsync checks the stored
            // favourites.
            Config = stationMonitorDetailViewModelConfig;

            FavouriteImageVisibility = VisibilityState.GONE;
            FavouriteImage = Config.FavouriteInactiveImage;
            FavouriteImageHint = Config.FavouriteInactiveImageHint;
            FavouriteImageColor = CommonColor.StationMonitorDetailFavouriteImageInactive;

            FavouriteStationMonitorService = favouriteStationMonitorService;
            _timeService = timeService;
            _enquiryApi = travelEnquiryApi;
            _enquiryHelper = travelEnquiryHelper;

            // Only OnNotifyPresentationCompletedAsync makes the favourite icon visible, and only
            // when this flag is true.
            ShowFavourites = featureFlags.HasStationMonitorFavourites;

            IsRefreshInProgress = VisibilityState.GONE;

            /* Commands */

            BackCommand = new AsyncCommand(async () => { await Presenter.DismissDialogAsync(this); });

            RefreshCommand = new AsyncCommand(async () => { await RefreshTask(); });

            // Acts only when the first parameter is a StationEventModel; anything else is silently
            // ignored.
            ShowInfoCommand = new AsyncCommand(async parameters =>
            {
                if (parameters.FirstOrDefault() is StationEventModel model)
                {
                    await OpenInfoViewModel(model);
                }
            });

            AddToFavouriteCommand = new AsyncCommand(async (sender, args) =>
            {
                // The lookup and any new favourite use a fresh TravelPoint built from Station
                // together with the current request parameters, starting with the inactive look.
                StationMonitorModel stationMonitorModel = new StationMonitorModel
                {
                    Station = new TravelPoint(Station),
                    RequestParams = RequestParameters,
                    ImageColor = CommonColor.StationMonitorDetailFavouriteImageInactive,
                    AdditionalImage = Config.FavouriteInactiveImage,
                    AdditionalImageHint = Config.FavouriteInactiveImageHint,
                    AdditionalImageVisibility = VisibilityState.VISIBLE
                };
                (bool, FavouriteStationMonitorDatabaseEntry) isFavouriteStation = await FavouriteStationMonitorService.CheckIfItemIsAlreadyFavourite(stationMonitorModel);

                // Item1 says whether a matching favourite exists and Item2 is that stored entry; a
                // missing favourite is added and the visuals switch to active, while an existing
                // one is deleted and the visuals switch back to inactive.
                if (!isFavouriteStation.Item1)
                {
                    await FavouriteStationMonitorService.AddToFavourite(stationMonitorModel);

                    stationMonitorModel.AdditionalImage = Config.FavouriteActiveImage;
                    stationMonitorModel.AdditionalImageHint = Config.FavouriteActiveImageHint;
                    stationMonitorModel.ImageColor = CommonColor.StationMonitorDetailFavouriteImageActive;
                    FavouriteImage = Config.FavouriteActiveImage;
                    FavouriteImageHint = Config.FavouriteActiveImageHint;
                    FavouriteImageColor = CommonColor.StationMonitorDetailFavouriteImageActive;

                    // Marks the change so that OnNotifyDismissAsync invokes the refresh callback.
                    StationFavouriteStateChanged = true;

                    string favoriteAddedText = GetResString(Text.ADDED_TO_FAVOURITES);

                    IInfoDialogViewModel infoDialogViewModel = CoreApp.GetService<IInfoDialogViewModel>();
                    // The same resource text serves as both of the first two Setup arguments; the
                    // dialog is presented only after the favourite has been stored.
                    infoDialogViewModel.Setup(favoriteAddedText, favoriteAddedText, UITestAutomation.ADDED_TO_FAVOURITES);
                    await Presenter.PresentDialogAsync(infoDialogViewModel);
                }
                else
                {
                    // Deletes the stored entry returned by the check, not the freshly built model.
                    await FavouriteStationMonitorService.DeleteFavouriteItem(isFavouriteStation.Item2);
                    List<FavouriteStationMonitorDatabaseEntry> favouriteStationMonitorDatabaseEntries = await FavouriteStationMonitorService.GetFavouriteItems();
                    await FavouriteStationMonitorService.DeleteFavouriteItem(isFavouriteStation.Item2);

                    stationMonitorModel.AdditionalImage = Config.FavouriteInactiveImage;
                    stationMonitorModel.AdditionalImageHint = Config.FavouriteInactiveImageHint;
                    stationMonitorModel.ImageColor = CommonColor.StationMonitorDetailFavouriteImageInactive;
                    FavouriteImage = Config.FavouriteInactiveImage;
                    FavouriteImageHint = Config.FavouriteInactiveImageHint;
                    FavouriteImageColor = CommonColor.StationMonitorDetailFavouriteImageInactive;

                    StationFavouriteStateChanged = true;

                    string favouriteRemoveText = GetResString(Text.REMOVED_FROM_FAVOURITES);

                    IInfoDialogViewModel infoDialogViewModel = CoreApp.GetService<IInfoDialogViewModel>();
                    infoDialogViewModel.Setup(favouriteRemoveText, favouriteRemoveText, UITestAutomation.REMOVED_FROM_FAVOURITES);
                    await Presenter.PresentDialogAsync(infoDialogViewModel);
                }
            });
        }

        /// <summary>
        /// A StopEventType of Departure gives the departure title and every other value gives the
        /// arrival title; reqParams must not be null because it is read first.
        /// </summary>
        public void Setup(IEnumerable<StationEventModel> stationEvents, TravelPoint station, RequestParams reqParams, RefreshFavouriteStationMonitorsDelegate refreshFavouriteStationsDelegate)
        {
            if (reqParams.StopEventType == StopEventTypeEnum.Departure)
            {
                Title = GetResString(Text.STATION_MONITOR_DETAIL_DEPARTURE_TITLE);
            }
            else
            {
                Title = GetResString(Text.STATION_MONITOR_DETAIL_ARRIVAL_TITLE);
            }

            Station = station;
            RequestParameters = reqParams;
            
            _refreshFavouriteStationsDelegate = refreshFavouriteStationsDelegate;

            // The events are copied into a new list once, so later changes to the caller's
            // sequence are not seen.
            _stationEvents = new ObservableList<StationEventModel>(stationEvents.ToList());
            // Any list change also refreshes StationText and RequestDateTimeString, so after
            // RefreshTask moves RequestedTime to the server time, the shown travel day follows.
            _stationEvents.ListChanged += (sender, args) =>
            {
                OnManyPropertiesChanged(nameof(StationEvents), nameof(StationText), nameof(RequestDateTimeString));
            };
            StationEvents = new InMemoryDataSource<StationEventModel>(_stationEvents);
        }

        /* Commands */

        public ICommand RefreshCommand { get; }
        public ICommand ShowInfoCommand { get; }
        /// <summary>
        /// The protected setter lets derived classes replace the favourite command.
        /// </summary>
        public ICommand AddToFavouriteCommand { get; protected set; }

        public bool ShowFavourites { get; }

        /* Properties */
        
        public IImage FavouriteImage { get => Get<IImage>(); set => Set(value); }
        public ITextResource FavouriteImageHint { get => Get<ITextResource>(); set => Set(value); }
        public IColor FavouriteImageColor { get => Get<IColor>(); set => Set(value); }
        public VisibilityState FavouriteImageVisibility { get => Get<VisibilityState>(); set => Set(value); }

        public IDataSource<StationEventModel> StationEvents { get; private set; }
        /// <summary>
        /// THe Station from the Request.
        /// </summary>
        public string StationText => Station?.Name ?? "";

        /// <summary>
        /// VISIBLE only while RefreshTask runs.
        /// </summary>
        public VisibilityState IsRefreshInProgress { get => Get<VisibilityState>(); private set => Set(value); }

        /// <summary>
        /// Joins the travel day resource text, a space and the requested date; reading it before
        /// Setup fails because RequestParameters is dereferenced.
        /// </summary>
        public string RequestDateTimeString => GetResString(Text.TRAVEL_DAY) + " " + RequestParameters.RequestedTime.ToString(RequestDateTimeStringFormat);

        public IImage BackImage { get; set; } = CommonImageRessource.ICON_NAV_BACK;
        public ICommand BackCommand { get; }
        public bool BackImageHidden { get; set; }

        /// <summary>
        /// Maps the station's TypedLocationTypeEnum value to an image through the registered
        /// ITypeConverter; yields null before Setup.
        /// </summary>
        public IImage StartImage => Station != null ? (IImage)CoreApp.GetService<ITypeConverter>().ConvertType(typeof(TypedLocationTypeEnum), typeof(IImage), Station.Type) : null;

        /// <summary>
        /// Virtual so that derived screens can override the theme colours.
        /// </summary>
        public virtual IColor TypedLocationImageColor => CommonColor.StationMonitorDetailTypedLocationImage;
        public virtual IColor DividerColor => CommonColor.StationMonitorDetailDivider;
        public virtual IColor TextColor => CommonColor.StationMonitorDetailText;
        public virtual IColor TextInfoColor => CommonColor.StationMonitorDetailTextInfo;

        public virtual IColor StationShadowColor => CommonColor.StationMonitorDetailShadow;
        public virtual IColor StationBackgroundColor => CommonColor.StationMonitorDetailBackground;
        public virtual IColor StationInfoBackgroundColor => CommonColor.StationMonitorDetailInfoBackground;

        public virtual IColor MoTImageColor => CommonColor.EnquiryStationEventModelMoTImage;
        public virtual IColor IndicatorColor => CommonColor.EnquiryStationEventModelIndicator;

        protected StationMonitorDetailViewModelConfig Config { get; }

        protected IFavouriteStationMonitorService FavouriteStationMonitorService { get; }

        /* Methodes */

        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            // The stored favourites are checked only when a station is set and favourites are
            // enabled; otherwise the icon stays hidden and inactive.
            if (Station != null && ShowFavourites)
            {
                StationMonitorModel stationMonitorModel = new StationMonitorModel
                {
                    Station = new TravelPoint(Station),
                    RequestParams = RequestParameters
                };
                var isFavouriteStation = await FavouriteStationMonitorService.CheckIfItemIsAlreadyFavourite(stationMonitorModel);

                FavouriteImage = isFavouriteStation.Item1 ? Config.FavouriteActiveImage : Config.FavouriteInactiveImage;
                FavouriteImageHint = isFavouriteStation.Item1 ? Config.FavouriteActiveImageHint : Config.FavouriteInactiveImageHint;
                FavouriteImageColor = isFavouriteStation.Item1 ? CommonColor.StationMonitorDetailFavouriteImageActive : CommonColor.StationMonitorDetailFavouriteImageInactive;
                FavouriteImageVisibility = VisibilityState.VISIBLE;
            }
        }

        /// <summary>
        /// Sets RequestedTime to the current server time before the request, so the reload is for
        /// now rather than the originally requested time; ReplaceAll then triggers ListChanged.
        /// </summary>
        protected virtual async Task RefreshTask()
        {
            IsRefreshInProgress = VisibilityState.VISIBLE;

            // Exceptions from the API or the converter reach the caller after the finally block
            // hides the indicator; the old events stay in the list, though RequestedTime has
            // already moved.
            try
            {
                RequestParameters.RequestedTime = _timeService.CurrentServerTime;

                List<StationEvent> stationEvents = await _enquiryApi.StationMonitorApi.GetStationMonitor(Station, RequestParameters, true);

                IEnumerable<StationEventModel> models = _enquiryHelper.Converter.StationEventToStationEventModel(Station, RequestParameters, stationEvents);
                _stationEvents.ReplaceAll(models);
            }
            finally
            {
                // The progress indicator is hidden once the refresh has finished, whether or not it succeeded.
                IsRefreshInProgress = VisibilityState.GONE;
            }
        }

        /// <summary>
        /// Presents the event's informations, together with the station and request parameters, in
        /// a separate dialog resolved from CoreApp.
        /// </summary>
        protected virtual async Task OpenInfoViewModel(StationEventModel model)
        {
            IBaseEnquiryTravelInformationsViewModel enquiryTravelInformationsViewModel = CoreApp.GetService<IBaseEnquiryTravelInformationsViewModel>();

            enquiryTravelInformationsViewModel.Setup(model.Informations, Station, RequestParameters);
            await Presenter.PresentDialogAsync(enquiryTravelInformationsViewModel);
        }

        protected override Task<bool> OnNotifyDismissAsync()
        {
            // The callback may be null; it runs only when the favourite was toggled at least once,
            // and the base result is returned unchanged.
            if(StationFavouriteStateChanged)
            {
                _refreshFavouriteStationsDelegate?.Invoke();
            }

            return base.OnNotifyDismissAsync();
        }
    }
}
