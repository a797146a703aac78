using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Common.Enquiry.Api.Contracts;
using Ralranor.App.Common.Enquiry.Api.VasWebApi.Models;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Common.Enquiry.Contracts.HistoryService;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.UITest.Shared;
using Ralranor.TravelEnquiry.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Ralranor.App.Common.Enquiry.ViewModels
{
    /// <summary>
    /// Base view model for the connection search form. It keeps start, optional via and destination
    /// points together with their display texts, shows or hides the swap and search buttons, and
    /// stores each search that returns connections in the history list.
    /// </summary>
    public abstract class BaseEnquiryViewModel : BaseEnquiryAndStationMonitorViewModel, IBaseEnquiryViewModel
    {
        /// <summary>
        /// Passed as BackResults in the default request parameters.
        /// </summary>
        private const int MaxBackResults = 1;

        private readonly ITravelEnquiryConnectionHistoryService _connectionHistoryService;

        /// <summary>
        /// Service for accessing currentTime
        /// </summary>
        protected readonly ITimeService TimeService;

        /// <summary>
        /// Contains the Config for initializing the BaseEnquiryViewModel
        /// </summary>
        protected readonly ICommonEnquiryInitializationConfig EnquiryConfig;

        /// <summary>
        /// Api for doing personal travel enquiries like: search connection, autocompletion ...
        /// </summary>
        protected readonly ITravelEnquiryApi EnquiryApi;

        /// <summary>
        /// Helper class for things like user location or converting
        /// </summary>
        protected readonly ITravelEnquiryHelper EnquiryHelper;

        /// <summary>
        /// cached history list
        /// </summary>
        protected readonly ObservableList<TravelEnquirySavedConnectionModel> ConnectionHistoryList;

        /// <summary>
        /// Called after the start time has been selected
        /// </summary>
        protected abstract Task OnStartTimeSet();

        /// <summary>
        /// Called after the destination time has been selected
        /// </summary>
        protected abstract Task OnDestinationTimeSet();

        /// <summary>
        /// Lets the user search for a travel point
        /// </summary>
        protected abstract Task<TravelPoint> SearchForTravelPoint();

        /// <summary>
        /// Default location from the enquiry configuration
        /// </summary>
        public TravelPoint DefaultLocation { get; }

        /// <summary>
        /// Contructor for <see cref="BaseEnquiryViewModel" /> responsible to setup the default Properties like <see cref="From" />, <see cref="Destination" /> and <see cref="ViaVisibility" />
        /// </summary>
        /// <param name="coreApp">Map app system service</param>
        /// <param name="requestParamsStorage">Enquiry form storage with default parameters: <see cref="SelectedDateTime"/>, <see cref="RequestParameters"/></param>
        /// <param name="timeService">timeservice to get the currentDate/time from the server</param>
        /// <param name="commonEnquiryInitializationConfig">general configuration for enquiry screens, like the searchrange, startingPoint, destination,...</param>
        /// <param name="travelEnquiryApi"><see cref="TravelEnquiry.Api"/> so make QVS or local api requests</param>
        /// <param name="travelEnquiryHelper">helper to get userLocation and convert data for example</param>
        /// <param name="travelEnquiryConnectionHistoryService">Service for reading and writing the <see cref="TravelEnquirySavedConnectionModel" /> from the history</param>
        /// <param name="featureFlags">Feature flag to enable/disable features like vias, etc.</param>
        protected BaseEnquiryViewModel(ICoreApp coreApp, ITravelEnquiryConnectionHistoryService travelEnquiryConnectionHistoryService, IRequestParamsStorage requestParamsStorage, ITimeService timeService, ICommonEnquiryInitializationConfig commonEnquiryInitializationConfig, ITravelEnquiryApi travelEnquiryApi, ITravelEnquiryHelper travelEnquiryHelper, IFeatureFlags featureFlags)
            : base(coreApp, featureFlags, requestParamsStorage)
        {
            _connectionHistoryService = travelEnquiryConnectionHistoryService;
            TimeService = timeService;
            EnquiryConfig = commonEnquiryInitializationConfig;
            EnquiryApi = travelEnquiryApi;
            EnquiryHelper = travelEnquiryHelper;

            // Only stored here. The constructor never uses it as the starting point, so From stays
            // empty until the location lookup or the user sets a start.
            DefaultLocation = EnquiryConfig.DefaultLocation;

            // The form starts with no texts. StartingPoint, ViaPoint and DestinationPoint stay
            // null, so the swap and search buttons below stay hidden until a point is set.
            From = Via = Destination = null;
            SwapButtonVisibility = VisibilityState.Hidden;
            SearchButtonVisibility = VisibilityState.Hidden;
            ViaVisibility = VisibilityState.Hidden;
            ConnectionHistoryList = new ObservableList<TravelEnquirySavedConnectionModel>();
            // The data source wraps the same list instance. ConnectionHistoryList must therefore
            // be refreshed in place with ReplaceAll and never reassigned, or the view would keep
            // showing the old list.
            LastConnectionSearches = new InMemoryDataSource<TravelEnquirySavedConnectionModel>(ConnectionHistoryList);

            SelectStartCommand = new AsyncCommand(async () =>
            {
                // A null result means the user cancelled the search. The current point is then
                // left unchanged.
                if (await SearchForTravelPoint() is TravelPoint travelPoint)
                {
                    await SetStartingPointAsync(travelPoint);
                }
            });

            SelectViaCommand = new AsyncCommand(async () =>
            {
                if (await SearchForTravelPoint() is TravelPoint travelPoint)
                {
                    await SetViaPointAsync(travelPoint);
                }
            });

            SelectDestinationCommand = new AsyncCommand(async () =>
            {
                if (await SearchForTravelPoint() is TravelPoint travelPoint)
                {
                    await SetDestinationPointAsync(travelPoint);
                }
            });

            SelectLastConnection = new AsyncCommand(async (s, param) =>
            {
                // The command parameter is the tapped history entry. Any other parameter type does
                // nothing.
                if (param.FirstOrDefault() is TravelEnquirySavedConnectionModel connection)
                {
                    // These setters complete synchronously, so StartingPoint and DestinationPoint
                    // are already updated when SearchConnection reads them below, even though
                    // nothing waits for them.
                    SetStartingPointAsync(connection.From).DoNotWait(CoreApp.AppLog);
                    SetDestinationPointAsync(connection.To).DoNotWait(CoreApp.AppLog);

                    // A stored entry gets the time currently chosen on the form, or the server's
                    // current time if none is chosen, instead of the time it was saved with. This
                    // changes the RequestParams object held by the history entry itself.
                    connection.RequestParams.RequestedTime = SelectedDateTime ?? TimeService.CurrentServerTime;
                    // The entry's own via list and parameters are passed in, so the via field and
                    // the form's request parameters do not affect a repeated search.
                    await SearchConnection(connection.ViaList, connection.RequestParams);
                }
            });

            ChangeViaVisibilityCommand = new AsyncCommand(async () =>
             {
                 ViaVisibility = ViaVisibility == VisibilityState.Visible ? VisibilityState.Hidden : VisibilityState.Visible;

                 // Hiding the via field also clears the via point, so a hidden via can never be
                 // sent with a later search.
                 if (ViaVisibility != VisibilityState.Visible)
                 {
                     await SetViaPointAsync(null);
                 }
             });

            // A locate started by the user uses SinglePriority. The automatic locate when the view
            // opens uses SinglePriorityOnly.
            LocateCommand = new AsyncCommand(async () => await LocateUser(RequestState.SinglePriority));
            SwapStartAndDestinationPoint = new AsyncCommand(async () => await SwapStartAndDestination());
            DepartureTimeCommand = new AsyncCommand(async () => await SetStartTime());
            SearchCommand = new AsyncCommand(async () => await SearchConnection());
        }

        /// <inheritdoc />
        protected override RequestParams CreateDefaultRequestParameters() => new RequestParams
        {
            BackResults = MaxBackResults,
            StopEventType = TravelEnquiry.Definitions.StopEventTypeEnum.Departure
        };

        /// <inheritdoc />
        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            // The history is reloaded each time the view is presented, so entries added elsewhere
            // show up.
            var connectionHistory = await _connectionHistoryService.LoadHistoryAsync();
            ConnectionHistoryList.ReplaceAll(connectionHistory);

            // try to load user location on opening the view
            await LocateUser(RequestState.SinglePriorityOnly);
        }

        #region IBaseEnquiryViewModel implementation

        /// <summary>
        /// destination text
        /// </summary>
        public string Destination
        {
            get => Get<string>();
            private set => Set(value);
        }

        /// <summary>
        /// hint for destination text input
        /// </summary>
        public ITextResource DestinationHint => Text.ENQUIRY_TO;

        /// <summary>
        /// For command parameter
        /// </summary>
        public TravelPoint DestinationPoint { get; private set; }

        /// <summary>
        /// start text
        /// </summary>
        public string From
        {
            get => Get<string>();
            private set => Set(value);
        }

        /// <summary>
        /// hint for start text input
        /// </summary>
        public ITextResource FromHint => Text.ENQUIRY_FROM;

        /// <summary>
        /// hint for swap
        /// </summary>
        public ITextResource SwapHint => Text.ICON_SWAP_HINT;

        /// <summary>
        /// hint for location (geolocation)
        /// </summary>
        public ITextResource LocationHint => Text.ICON_LOCATE_USER_HINT;

        /// <summary>
        /// hint for filter
        /// </summary>
        public ITextResource FilterHint => Text.FILTER;

        /// <summary>
        /// hint for departure time/datepicker
        /// </summary>
        public ITextResource DepartureTimeHint => Text.ICON_DEPARTURE_TIME_HINT;

        /// <summary>
        /// locate icon
        /// </summary>
        public IImage LocateImage => CommonImageRessource.ICON_MAP_LOCATE;

        /// <summary>
        /// searchbutton colors
        /// </summary>
        public virtual ButtonColorsModel SearchButtonColors => ButtonColorsModel.DEFAULT;

        /// <summary>
        /// visibility of button
        /// </summary>
        public VisibilityState SearchButtonVisibility
        {
            get => Get<VisibilityState>();
            private set => Set(value);
        }

        public virtual SimpleTextInputColorsModel StartInputColors => SimpleTextInputColorsModel.ENQUIRY;

        public virtual SimpleTextInputColorsModel ViaInputColors => SimpleTextInputColorsModel.ENQUIRY;

        public virtual SimpleTextInputColorsModel DestinationInputColors => SimpleTextInputColorsModel.ENQUIRY;

        public string FromTestAutomationId => (string)UITestAutomation.EnquiryView.FromTextFieldTestAutomationId;

        public string DestinationTestAutomationId => (string)UITestAutomation.EnquiryView.DestinationTextFieldTestAutomationId;

        public string SearchRelationButtonTestAutomationId => (string)UITestAutomation.EnquiryView.SearchRelationButtonTestAutomationId;

        /// <summary>
        /// command for the geolocate
        /// </summary>
        public ICommand LocateCommand { get; }

        /// <summary>
        /// search the connection on <see cref="From"/> and <see cref="Destination"/>
        /// </summary>
        public ICommand SearchCommand { get; }

        /// <summary>
        /// Opens possibility to select destination
        /// </summary>
        public ICommand SelectDestinationCommand { get; }

        /// <summary>
        /// Opens possibility to select start location
        /// </summary>
        public ICommand SelectStartCommand { get; }

        /// <summary>
        /// Opens possibility to select via location
        /// </summary>
        public ICommand SelectViaCommand { get; }

        /// <summary>
        /// Increase the start time to search for trips
        /// </summary>
        public ICommand DepartureTimeCommand { get; }

        /// <summary>
        /// Show/Hide via connection
        /// </summary>
        public ICommand ChangeViaVisibilityCommand { get; }

        public virtual IColor StartImageColor => CommonColor.ConnectionsTypedLocationImage;

        public virtual IColor ViaImageColor => CommonColor.ConnectionsTypedLocationImage;

        public virtual IColor DestinationImageColor => CommonColor.ConnectionsTypedLocationImage;

        public virtual IColor SavedConnectionStartImageColor => CommonColor.TravelEnquiryConnectionModelImage;

        public virtual IColor SavedConnectionViaImageColor => CommonColor.TravelEnquiryConnectionModelImage;

        public virtual IColor SavedConnectionDestinationImageColor => CommonColor.TravelEnquiryConnectionModelImage;

        /// <summary>
        /// command to select the last search
        /// </summary>
        public ICommand SelectLastConnection { get; set; }

        /// <summary>
        /// The last connections done
        /// </summary>
        public IDataSource<TravelEnquirySavedConnectionModel> LastConnectionSearches
        {
            get => Get<IDataSource<TravelEnquirySavedConnectionModel>>();
            protected set => Set(value);
        }

        /// <summary>
        /// For command parameter
        /// </summary>
        public TravelPoint StartingPoint { get; private set; }

        /// <summary>
        /// visibility of swap button (start, destination swap)
        /// </summary>
        public VisibilityState SwapButtonVisibility
        {
            get => Get<VisibilityState>();
            private set => Set(value);
        }

        /// <summary>
        /// command to swap start and destination point
        /// </summary>
        public ICommand SwapStartAndDestinationPoint { get; }

        /// <summary>
        /// Via text
        /// </summary>
        public string Via
        {
            get => Get<string>();
            private set => Set(value);
        }

        /// <summary>
        /// hint for via text input field
        /// </summary>
        public ITextResource ViaHint => Text.ENQUIRY_VIA;

        /// <summary>
        /// For command parameter
        /// </summary>
        public TravelPoint ViaPoint { get; private set; }

        /// <summary>
        /// visibility of via option
        /// </summary>
        public VisibilityState ViaVisibility { get => Get<VisibilityState>(); protected set => Set(value); }

        #endregion

        /// <summary>
        /// Fetches connections and converts them to view models. It is also handed to the results
        /// view, which can request more results with the same call.
        /// </summary>
        protected virtual async Task<IEnumerable<ConnectionModel>> GetConnectionsAsync(
            TravelPoint start, TravelPoint destiantion, IEnumerable<TravelPoint> viaList, RequestParams rParams, bool checkNetworkConnection = true)
        {
            var connections = await EnquiryApi.ConnectionsApi.GetConnectionsWithProductRequests(start, destiantion, viaList, rParams, checkNetworkConnection);
            return EnquiryHelper.Converter.ConnectionsWithProductRequestsToConnectionModel(connections);
        }

        /// <summary>
        /// Open <see cref="ConnectionResultsView"/> with <see cref="ConnectionModel"/> connections
        /// </summary>
        /// <param name="connections">Connections to show</param>
        /// <param name="requestParams">Search config</param>
        protected virtual async Task OpenConnectionsViewModelAsync(IEnumerable<ConnectionModel> connections, RequestParams requestParams)
        {
            // The via point goes to the results view only while the via field is visible, which
            // matches the rule used when the via list is built.
            var viaPoint = ViaVisibility == VisibilityState.Visible ? ViaPoint : null;
            var connectionViewModel = CoreApp.GetService<IBaseConnectionsViewModel>();
            connectionViewModel.Setup(connections, viaPoint, requestParams, GetConnectionsAsync);
            await Presenter.PresentDialogAsync(connectionViewModel);
        }

        /// <summary>
        /// sets the destination point and notifies all subscribers „UIDestinationPoint“ an the parent viewmodel <see cref="IBaseEnquiryViewModel" />
        /// </summary>
        /// <param name="newDestinationPoint"><see cref="TypedLocation"/></param>
        protected virtual Task SetDestinationPointAsync(TravelPoint newDestinationPoint)
        {
            DestinationPoint = newDestinationPoint;

            // The cast throws if a TravelPoint that is not a TypedLocation is passed in. A null
            // point gives a null text.
            Destination = ((TypedLocation)DestinationPoint)?.Name;

            // Swap only needs one end to be set. Searching needs both ends and a non-blank name
            // for each, because a point whose name is blank cannot be searched.
            SwapButtonVisibility = (DestinationPoint != null || StartingPoint != null) ? VisibilityState.Visible : VisibilityState.Hidden;
            SearchButtonVisibility = (DestinationPoint != null && StartingPoint != null && !string.IsNullOrWhiteSpace(From) && !string.IsNullOrWhiteSpace(Destination)) ? VisibilityState.Visible : VisibilityState.Hidden;

            return Task.CompletedTask;
        }

        /// <summary>
        /// sets the start point and notifies all subscribers „UIStartingPoint“ an the parent viewmodel <see cref="IBaseEnquiryViewModel" />
        /// </summary>
        /// <param name="newStartPoint"><see cref="TypedLocation"/></param>
        public virtual Task SetStartingPointAsync(TravelPoint newStartPoint)
        {
            StartingPoint = newStartPoint;

            // The cast throws if a TravelPoint that is not a TypedLocation is passed in. A null
            // point clears the text.
            From = ((TypedLocation)StartingPoint)?.Name;

            // Mirrors the rules in SetDestinationPointAsync, so either setter leaves both buttons
            // in the same state.
            SwapButtonVisibility = (StartingPoint != null || DestinationPoint != null) ? VisibilityState.Visible : VisibilityState.Hidden;
            SearchButtonVisibility = (StartingPoint != null && DestinationPoint != null && !string.IsNullOrWhiteSpace(From) && !string.IsNullOrWhiteSpace(Destination)) ? VisibilityState.Visible : VisibilityState.Hidden;

            return Task.CompletedTask;
        }

        protected virtual Task SetViaPointAsync(TravelPoint newViaPoint)
        {
            ViaPoint = newViaPoint;

            Via = ((TypedLocation)newViaPoint)?.Name;

            return Task.CompletedTask;
        }

        /// <summary>
        /// Do the actual connection search request
        /// </summary>
        /// <param name="viaList">Possibles ways to add via, leave null to consider <see cref="ViaVisibility"/> setting</param>
        /// <param name="rParams">Search params, Leave null to consider internal Enquirystate</param>
        private async Task SearchConnection(List<TravelPoint> viaList = null, RequestParams rParams = null)
        {
            if (rParams == null)
            {
                // When no parameters are passed in, the form's own parameters are used and their
                // requested time is refreshed first.
                RequestParameters.RequestedTime = SelectedDateTime ?? TimeService.CurrentServerTime;
                rParams = RequestParameters;
            }

            IEnumerable<ConnectionModel> connections = null;
            // Without both ends the search does nothing and shows no dialog.
            if (StartingPoint != null && DestinationPoint != null)
            {
                if (viaList == null)
                {
                    viaList = new List<TravelPoint>();
                    // A via point that was entered while the via field is hidden is ignored.
                    if (ViaPoint != null && ViaVisibility == VisibilityState.Visible)
                    {
                        viaList.Add(ViaPoint);
                    }
                }

                var searchCommand = new AsyncCommand(
                      async (cmd, param) =>
                      {
                          connections = await GetConnectionsAsync(StartingPoint, DestinationPoint, viaList, rParams);
                          // A null result marks the command as unsuccessful. Null then leads to
                          // the error dialog below, while an empty list leads to the "no relation
                          // found" dialog.
                          cmd.Successfull = connections != null;
                      });
                searchCommand.AddSpinner(CoreApp);
                await searchCommand.Execute();

                // Only searches that return at least one connection are saved to the history.
                if (connections is not null && connections.Any())
                {
                    TravelEnquirySavedConnectionModel connectionModel = new TravelEnquirySavedConnectionModel
                    {
                        From = StartingPoint,
                        To = DestinationPoint,
                        ViaList = viaList,
                        RequestParams = rParams
                    };
                    // The history is reloaded after saving instead of inserting the entry locally.
                    // The service's stored version, including its order and whatever it keeps, is
                    // what gets displayed.
                    await _connectionHistoryService.AddToHistoryAsync(connectionModel);
                    var connectionHistory = await _connectionHistoryService.LoadHistoryAsync();
                    ConnectionHistoryList.ReplaceAll(connectionHistory);

                    await OpenConnectionsViewModelAsync(connections, rParams);
                }
                else if (connections is not null && !connections.Any())
                {
                    var infoDialog = CoreApp.GetService<IInfoDialogViewModel>();
                    infoDialog.Setup(GetResString(Text.ENQUIRY_NO_RELATION_FOUND), GetResString(Text.ENQUIRY_NO_RELATION_FOUND), UITestAutomation.ENQUIRY_NO_RELATION_FOUND);
                    await Presenter.PresentDialogAsync(infoDialog);
                }
                else
                {
                    var infoDialog = CoreApp.GetService<IInfoDialogViewModel>();
                    infoDialog.Setup(GetResString(Text.ENQUIRY_ERROR), GetResString(Text.ENQUIRY_ERROR), UITestAutomation.ENQUIRY_ERROR);
                    await Presenter.PresentDialogAsync(infoDialog);
                }
            }
        }

        /// <summary>
        /// Opens the <see cref="TimeAndDatePickerView"/> to select departure time
        /// </summary>
        protected virtual async Task SetStartTime()
        {
            var timeAndDatePicker = CoreApp.GetService<ITimeAndDatePickerService>();
            var platformService = CoreApp.GetService<IPlatformService>();
            var positiveButtonText = GetResString(Text.DATE_PICKER_POSITIVE_BUTTON_TEXT);
            // GetResString evidently returns the key itself when no text exists for it. In that
            // case the Android button gets an empty label instead of showing the raw key.
            if (positiveButtonText == Text.DATE_PICKER_POSITIVE_BUTTON_TEXT.Key)
            {
                positiveButtonText = "";
            }
            DatePickerConfig config = new DatePickerConfig
            {
                InitialDate = SelectedDateTime ?? TimeService.CurrentServerTime,
                NeutralButtonText = GetResString(Text.NOW),
                NeutralButtonAction = () => SelectedDateTime = null,
                PositiveButtonText = platformService.GetPlatform() == Platform.Android ? positiveButtonText ?? "" : GetResString(Text.OK)
            };

            // The picker's result replaces the chosen time directly, whatever value it returns.
            SelectedDateTime = await timeAndDatePicker.GetDateAndTime(config);
            //this should happen before saving, so the navigating back in the hardware navbutton isn´t your date back
            await OnStartTimeSet();
            // The parameters are saved only after OnStartTimeSet has run.
            SaveRequestParams();
        }

        private async Task SwapStartAndDestination()
        {
            // The destination is kept in a local first, because setting the destination overwrites
            // DestinationPoint before the start is assigned.
            TravelPoint destPoint = DestinationPoint;
            await SetDestinationPointAsync(StartingPoint);
            await SetStartingPointAsync(destPoint);
        }

        protected async Task LocateUser(RequestState requestState)
        {
            var location = await EnquiryHelper.GetUserLocation(requestState);
            // If no travel point is found for the coordinate, the current start is kept.
            var point = await EnquiryApi.LocationApi.GetTravelPointForCoordinate(location);
            if (point != null)
            {
                await SetStartingPointAsync(point);
            }
        }
    }
}
