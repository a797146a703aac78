/*
 * Backs a screen that lists travel connections grouped by day, with buttons for earlier and later
 * results. Setup stores the request parameters, via point and refresh delegate, and then assigns
 * the initial connections. That assignment rebuilds the observable list behind Connections.
 * Refresh, the previous and next buttons, and the row commands all read from or replace that one
 * list. Start and destination values come from the first connection currently in the list. Setup
 * must run before refresh, paging or section selection, because _dataSource and RefreshConnections
 * are only assigned through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.Enquiry.Api.Contracts;
using Ralranor.App.Common.Enquiry.Configs;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Common.Enquiry.EqualityComparer;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ProductPresentation.ProductPresentation;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.UITest.Shared;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Common.Enquiry.ViewModels
{
    public class BaseConnectionsViewModel : ViewModel, IBaseConnectionsViewModel
    {
        /// <summary>
        /// Created once in the constructor and added again by every CreateDatasource call, so the
        /// same two instances are the first and second-to-last list entries after each rebuild.
        /// </summary>
        private readonly StyledButtonMenuItem _previousButtonItem;
        private readonly StyledButtonMenuItem _nextButtonItem;

        /// <summary>
        /// Returns the first ConnectionModel in the list, skipping button, header and placeholder
        /// items. It is null when Connections is unset or holds no connection, and every
        /// start/destination text, image and location below falls back from this.
        /// </summary>
        protected ConnectionModel GetFirstConnection => this.Connections?.FirstOrDefault(obj => obj is ConnectionModel) as ConnectionModel;

        protected ITravelEnquiryApi TravelEnquiryApi { get; }
        
        protected ITravelEnquiryHelper TravelEnquiryHelper { get; }

        public TravelPoint ViaPoint { get; private set; }

        public RequestParams ReqParams { get; private set; }

        /// <summary>
        /// Assigned by Setup. RefreshConnection calls it with the current start, destination, via
        /// points and request params, and a null result leaves the list unchanged.
        /// </summary>
        public RefreshConnectionsDelegate RefreshConnections { get; private set; }

        private IEnumerable<ConnectionModel> _connectionsInit;
        public IEnumerable<ConnectionModel> ConnectionsInit
        {
            get => this._connectionsInit;
            // Every assignment creates a new backing list and a new InMemoryDataSource. The
            // ListChanged handler is attached only to the new list.
            private set
            {
                this._connectionsInit = value;
                
                var sources = new List<object>();
                sources.AddRange(CreateDatasource(this._connectionsInit));

                _dataSource = new ObservableList<object>(sources);
                // StartText and DestinationText depend on whichever connection is first, so each
                // ReplaceAll, Insert or Remove during refresh or paging re-raises them together
                // with Connections.
                _dataSource.ListChanged += (sender, args) =>
                {
                    this.OnManyPropertiesChanged(nameof(Connections), nameof(StartText), nameof(DestinationText));
                };

                this.Connections = new InMemoryDataSource<object>(_dataSource);
            }
        }
        
        
        /// <summary>
        /// A single instance is inserted before the last list item while the next page loads, and
        /// removed afterwards.
        /// </summary>
        private readonly LoadingIndicatorItem _loadingIndicator = new StyledLoadingIndicatorMenuItem(LoadingIndicatorItemColorsModel.CONNECTIONS);

        public IImage BackImage { get; set; } = CommonImageRessource.ICON_NAV_BACK;

        public BaseConnectionsViewModel(ICoreApp coreApp, ITravelEnquiryApi travelEnquiryApi, ITravelEnquiryHelper travelEnquiryHelper,
            IPlatformService platformService, ConnectionsConfig connectionsConfig = null) : base(coreApp)
        {
            this.Title = this.GetResString(Text.ENQUIRY_CONNECTIONS_VIEW_TITLE);

            this.TravelEnquiryApi = travelEnquiryApi;
            this.TravelEnquiryHelper = travelEnquiryHelper;
            
            // Without a config, the defaults of a new ConnectionsConfig decide the product-group
            // flow in BuyTicketCommand.
            _connectionsConfig = connectionsConfig ?? new ConnectionsConfig();

            _platformService = platformService;
            
            this._previousButtonItem = new StyledButtonMenuItem(CoreApp);
            this._nextButtonItem = new StyledButtonMenuItem(CoreApp);
            
            // Gives the two button items their titles, colors, fonts and paging commands before
            // any list is built from them.
            this.SetupDataSourceItems();

            this.IsRefreshInProgress = VisibilityState.Collapsed; 
            
            this.BackCommand = new AsyncCommand(async () =>
            {
                await Presenter.DismissDialogAsync(this);
            });

            this.RefreshCommand = new AsyncCommand(async () =>
            {
                await this.RefreshConnection();
            });

            // Reads the first command parameter. A ConnectionModel opens its detail directly. A
            // SectionModel is mapped back to the list entry whose Connection equals the section's
            // Connection, and nothing opens when no entry matches.
            this.SelectConnection = new AsyncCommand(async (s, param) =>
            {
                if (param.FirstOrDefault() is ConnectionModel model)
                {
                    await this.OpenConnectionDetailVmAsync(model);
                }
                else if (param.FirstOrDefault() is SectionModel section)
                {
                    var connection = this._dataSource.FirstOrDefault(c => c is ConnectionModel conModel && conModel.Connection.Equals(section.Connection)) as ConnectionModel;
                    if (connection != null)
                    {
                        await this.OpenConnectionDetailVmAsync(connection);
                    }
                }
            });

            // Acts only on a ConnectionModel parameter. Without products, it can at most show an
            // info message. With products, a precondition must pass before the product-group
            // dialog view model is set up.
            this.BuyTicketCommand = new AsyncCommand(async (s, param) =>
            {
                if (param.FirstOrDefault() is ConnectionModel _connectionModel)
                {
                    if (_connectionModel.ProductsAvailable)
                    {
                        // Subclasses can block the purchase by overriding BuyTicketPreCondition.
                        // The base version always returns true.
                        var preConditionsAreSatisfied = await this.BuyTicketPreCondition();
                        if ((preConditionsAreSatisfied))
                        {
                            var dialogViewModel = this.CoreApp.GetService<IDefaultProductGroupsViewModel>();
                            dialogViewModel.Setup(_connectionModel, this.ViaPoint, this.RequestDateTimeString);
                            
                            var groups = dialogViewModel.ProductGroups?.OfType<RelationalGroupModel>();
                            var availableProductGroups = groups?.ToList();
                            
                            // Decision order, for example: if skipping is configured, the whole
                            // group list is passed on at once, whatever its count. Two or more
                            // groups present the dialog. Exactly one group presents it only if the
                            // config asks for that, and otherwise selects that group directly.
                            // Zero groups or a null list do nothing.
                            if (this._connectionsConfig.SkipProductGroupsViewModel)
                            {
                                await dialogViewModel.SelectProductGroup.Execute(availableProductGroups, true);
                            }
                            else if (availableProductGroups?.Count > 1 || (availableProductGroups?.Count == 1 && this._connectionsConfig.ShowProductGroupsViewModelIfJustOneGroupExists))
                            {
                                await Presenter.PresentDialogAsync(dialogViewModel);
                            }
                            else if (availableProductGroups?.Count == 1)
                            {
                                await dialogViewModel.SelectProductGroup.Execute(availableProductGroups.FirstOrDefault());
                            }
                        }
                    }
                    else if (_connectionModel.Config.ShowInfoIfNoProductsAvailable)
                    {
                        var noProductsInfoText = this.GetResString(Text.ENQUIRY_NO_PRODUCTS_INFO);  
                        var titleText = this.GetResString(Text.ENQUIRY_PRODUCT_GROUP_INFO_MESSAGE_HEADER);
                        var buttonText = this.GetResString(Text.OK);
                        await Presenter.ShowMessageAsync(noProductsInfoText, titleText, UITestAutomation.ENQUIRY_NO_PRODUCTS_INFO_MESSAGE, buttonText);
                    }
                }
            });

            this.OpenConnectionInfo = new AsyncCommand(async (s, param) =>
            {
                if (param.FirstOrDefault() is ConnectionModel _connectionModel)
                {
                    var travelInformation = this.TravelEnquiryHelper.InformationHelper.GetAllInformationForConnection(_connectionModel.Connection);
                    // The info view opens only when the helper returns at least one item, and each
                    // item is wrapped in a TravelInformationModel.
                    if (travelInformation != null && travelInformation.Count > 0)
                    {
                        var enquiryModels = travelInformation.Select(information => new TravelInformationModel(CoreApp, information)).ToList();
                        await this.OpenTravelInformationVmAsync(enquiryModels);
                    }
                }
            });
        }

        /// <summary>
        /// ReqParams and ViaPoint are assigned before ConnectionsInit, because the ConnectionsInit
        /// setter builds day headers whose titles are computed from ReqParams.
        /// </summary>
        public virtual void Setup(IEnumerable<ConnectionModel> connections, TravelPoint viaPoint, RequestParams reqParams,
            RefreshConnectionsDelegate refreshDelegate)
        {
            this.ReqParams = reqParams;
            this.ViaPoint = viaPoint;
            this.ConnectionsInit = connections;
            this.RefreshConnections = refreshDelegate;
        }

        protected TypedLocation StartLocation => this.GetFirstConnection?.Connection?.Start;
        
        /// <summary>
        /// Like StartLocation, Connection is dereferenced with a null check here.
        /// </summary>
        protected TypedLocation DestinationLocation => this.GetFirstConnection?.Connection?.Destination;
        
        /// <summary>
        /// An empty string, not null, is returned when there is no first connection.
        /// </summary>
        public string StartText => this.GetFirstConnection?.StartString ?? "";
        
        public string ViaText => this.ViaPoint?.Name ?? "";
        
        public string DestinationText => this.GetFirstConnection?.DestinationString ?? "";
        
        /// <summary>
        /// The type converter maps the location's TypedLocationTypeEnum value to an icon. The
        /// result is null when the list has no connection with a start.
        /// </summary>
        public IImage StartImage => this.StartLocation is not null
            ? (IImage)this.CoreApp.GetService<ITypeConverter>().ConvertType(typeof(TypedLocationTypeEnum), typeof(IImage), this.StartLocation.Type)
            : null;

        
        public IImage ViaImage => this.ViaPoint is not null
            ? (IImage)this.CoreApp.GetService<ITypeConverter>().ConvertType(typeof(TypedLocationTypeEnum), typeof(IImage), this.ViaPoint.Type)
            : null;
        
        public IImage DestinationImage => this.DestinationLocation is not null
            ? (IImage)this.CoreApp.GetService<ITypeConverter>().ConvertType(typeof(TypedLocationTypeEnum), typeof(IImage), this.DestinationLocation.Type)
            : null;
        
        public ICommand RefreshCommand { get; }
        
        public ICommand SelectConnection { get; }
        
        public ICommand BuyTicketCommand { get; protected set; }
        
        public ICommand OpenConnectionInfo { get; }
        
        public virtual IColor TypedLocationImageColor => CommonColor.ConnectionsTypedLocationImage;

        public virtual IColor SectionsColor => CommonColor.ConnectionsSections;

        public virtual IColor TextInfoColor => CommonColor.ConnectionsTextInfo;

        public virtual IColor DividerColor => CommonColor.ConnectionsDivider;

        public virtual IColor TextColor => CommonColor.ConnectionsText;
        
        public virtual IColor StationsBackgroundColor => CommonColor.ConnectionsBackground;

        public virtual IColor TextInfoBackgroundColor => CommonColor.ConnectionsInfoBackground;
        
        /// <summary>
        /// Both an icon and a non-blank name are required. For example, a ViaPoint named " " gives
        /// Collapsed even when its type maps to an image.
        /// </summary>
        public VisibilityState ViaVisibility => this.ViaImage != null && !string.IsNullOrWhiteSpace(this.ViaText) ? VisibilityState.Visible : VisibilityState.Collapsed;
        
        private readonly ConnectionsConfig _connectionsConfig;
        
        private readonly IPlatformService _platformService;
        
        private ObservableList<object> _dataSource;
        
        /// <summary>
        /// Built from the request params given to Setup, and passed as the date text when the
        /// product-group dialog is set up.
        /// </summary>
        public virtual string RequestDateTimeString => TravelEnquiryHelper.Naming.GetConnectionRequestDateTimeString(this.ReqParams);
        
        public string ProgressBarTestAutomationId => UITestAutomation.ConnectionsView.ProgressBarTestAutomationId;
        
        public string BuyTicketButtonTestAutomationId => UITestAutomation.ConnectionsView.BuyButtonTestAutomationId;
        
        /// <summary>
        /// Used as a busy flag: Visible during a full refresh or while earlier connections load,
        /// and Collapsed otherwise.
        /// </summary>
        public VisibilityState IsRefreshInProgress { get => this.Get<VisibilityState>(); private set => this.Set(value); }
        
        public ICommand BackCommand { get; }
        
        public bool BackImageHidden { get; set; }
        
        public IDataSource<object> Connections { get; private set; }
        
        public string ConnectionsTestAutomationId => UITestAutomation.ConnectionsView.ConnectionsTestAutomationId;

        protected virtual async Task OpenConnectionDetailVmAsync(ConnectionModel model)
        {
            var vm = this.CoreApp.GetService<IBaseConnectionDetailViewModel>();
            // Passes the via point and request params along with the selected model, so the detail
            // screen uses the same query context.
            vm.Setup(model, this.ViaPoint, this.ReqParams, true);
            await this.Presenter.PresentDialogAsync(vm);
        }

        protected virtual async Task OpenTravelInformationVmAsync(List<TravelInformationModel> infoList)
        {
            var vm = this.CoreApp.GetService<IBaseEnquiryTravelInformationsViewModel>();
            // Wraps the first listed connection's start and destination in new TravelPoint
            // instances, alongside the original request params and via point.
            vm.Setup(infoList, new TravelPoint(this.StartLocation), this.ReqParams, this.ViaPoint,
                new TravelPoint(this.DestinationLocation));
            await this.Presenter.PresentDialogAsync(vm);
        }

        /// <summary>
        /// Override point for checks that must pass before the ticket flow opens any product
        /// dialog.
        /// </summary>
        protected virtual Task<bool> BuyTicketPreCondition()
        {
            return Task.FromResult(true);
        }
        
        private async Task RefreshConnection()
        {
            this.IsRefreshInProgress = VisibilityState.Visible;
            
            // The delegate always gets a list: empty without a via point, or holding just the one
            // via point.
            var viaPoints = new List<TravelPoint>();

            if (this.ViaPoint != null)
            {
                viaPoints.Add(this.ViaPoint);
            }

            // Start and destination come from the first connection now listed, so a refresh
            // repeats the route already on screen.
            var connections = await this.RefreshConnections(new TravelPoint(this.StartLocation), new TravelPoint(this.DestinationLocation), viaPoints, this.ReqParams);

            if (connections != null)
            {
                var sources = this.CreateDatasource(connections);
                // Keeps the same ObservableList instance, so bindings to Connections stay valid
                // and ListChanged fires.
                _dataSource.ReplaceAll(sources);
            }

            this.IsRefreshInProgress = VisibilityState.Collapsed;
        }

        /// <summary>
        /// With true, it loads later connections using the last listed connection that has a
        /// Reference. With false, it loads earlier ones using the first such connection. When no
        /// listed connection has a Reference, no request is made and only the indicators toggle.
        /// </summary>
        private async Task GetMoreConnections(bool isNextConnections = false)
        {
            if (isNextConnections)
            {
                // The list always ends with the next button and a trailing placeholder. With 10
                // items, the indicator goes to index 9, between those two.
                _dataSource.Insert(_dataSource.Count - 1, _loadingIndicator);
            }
            else
            {
                this.IsRefreshInProgress = VisibilityState.Visible;
            }

            var connection = isNextConnections
                ? this._dataSource.LastOrDefault(item => item is ConnectionModel _model && _model.Connection?.Reference != null) as ConnectionModel
                : this._dataSource.FirstOrDefault(item => item is ConnectionModel _model && _model.Connection?.Reference != null) as ConnectionModel;
            if (connection != null)
            {
                // The second argument is true on both branches. The results are then converted to
                // ConnectionModels by the helper's converter.
                var connectionsWithProductRequests =
                    isNextConnections ? await this.TravelEnquiryApi.ConnectionsApi.GetNextConnections(connection.Connection.Reference, true) : await this.TravelEnquiryApi.ConnectionsApi.GetPreviousConnections(connection.Connection.Reference, true);

                var newConnections = this.TravelEnquiryHelper.Converter.ConnectionsWithProductRequestsToConnectionModel(connectionsWithProductRequests);

                if (newConnections != null && newConnections.Any())
                {
                    // New connections are put ahead of the existing ones, and non-connection items
                    // such as the buttons, headers and the inserted indicator are filtered out.
                    // CreateDatasource then drops duplicates, keeping the first (new) occurrence,
                    // and re-sorts by departure time.
                    var allConnections =
                        newConnections.Concat(this._dataSource).Where(item => item is ConnectionModel).Cast<ConnectionModel>();
                    
                    var sources = this.CreateDatasource(allConnections);
                    
                    // An empty or null page keeps the current list as it is.
                    _dataSource.ReplaceAll(sources);
                }
            }

            if (isNextConnections)
            {
                _dataSource.Remove(this._loadingIndicator);
            }
            else
            {
                this.IsRefreshInProgress = VisibilityState.Collapsed;
            }
            
        }
        
        private void SetupDataSourceItems()
        {
            // Both buttons share one ButtonColors set, one style instance with 5-point vertical
            // insets, and the font from IFonts.
            var colors = new ButtonColors(CommonColor.ButtonNextPreviousConnectionsBackground, CommonColor.ButtonNextPreviousConnectionsContent, CommonColor.ButtonNextPreviousConnectionsBorder);
            var style = new ButtonStyleModel()
            {
                ContentInsetsVertical = 5f
            };
            var font = CoreApp.GetService<IFonts>().ConnectionsNextPrevButton;

            this._previousButtonItem.Title = this.GetResString(Text.PREVIOUS);
            this._previousButtonItem.Colors = new ButtonColorsModel(colors);
            // The previous button loads earlier connections and shows the view-wide busy
            // indicator. The next button below loads later ones and uses the inline loading item.
            this._previousButtonItem.ButtonCommand = new AsyncCommand(async () =>
            {
                await this.GetMoreConnections();
            });
            this._previousButtonItem.FitContent = true;
            this._previousButtonItem.TitleFont = font;
            this._previousButtonItem.Style = style;

            this._nextButtonItem.Title = this.GetResString(Text.NEXT);
            this._nextButtonItem.Colors = new ButtonColorsModel(colors);
            this._nextButtonItem.ButtonCommand = new AsyncCommand(async () =>
            {
                await this.GetMoreConnections(true);
            });
            this._nextButtonItem.FitContent = true;
            this._nextButtonItem.TitleFont = font;
            this._nextButtonItem.Style = style;
            
            // The indicator is made visible once here, so it shows whenever it is inserted into
            // the list.
            _loadingIndicator.IsVisible = VisibilityState.Visible;
        }
        
        /// <summary>
        /// Builds the flat list the view renders. For example, departures Mon 08:00, Mon 09:00 and
        /// Tue 07:00 give: previous button, spacer 7, Mon header, spacer 12, two connections,
        /// spacer 7, Tue header, spacer 12, one connection, next button, trailing placeholder.
        /// </summary>
        private IEnumerable<object> CreateDatasource(IEnumerable<ConnectionModel> connections)
        {
            var sources = new List<object>() { _previousButtonItem };

            var headerItemColorsModel = new HeaderItemColorsModel()
            {
                HeaderColor = CommonColor.ConnectionsTextInfo
            };
            
            // Duplicates are judged by ConnectionModelEqualityComparer, and connections without a
            // scheduled departure are dropped. Sorting happens before grouping, so days and the
            // connections inside each day come out in ascending order. Null input yields no
            // groups, leaving only the buttons and the trailing placeholder.
            var dayConnections = connections?.Distinct(new ConnectionModelEqualityComparer())?.Where(connection => connection.ScheduledDepartureTime.HasValue)?.OrderBy(connection => connection.ScheduledDepartureTime)?.GroupBy(connection => connection.ScheduledDepartureTime.Value.Date) ?? Enumerable.Empty<IGrouping<DateTime, ConnectionModel>>();

            foreach (IGrouping<DateTime, ConnectionModel> connectionList in dayConnections)
            {
                sources.Add(new StyledPlaceholderMenuItem(this.CoreApp)
                {
                    Spacing = 7,
                });

                // The header text comes from the first connection of that day. The size is 16 on
                // iOS and 14 on every other platform.
                sources.Add(new StyledHeaderMenuItem(headerItemColorsModel)
                {
                    Title = this.TravelEnquiryHelper.Naming.GetConnectionRequestDateTimeStringWithdDay(connectionList.First(), this.ReqParams, false),
                    TextSize = this._platformService.GetPlatform() == Platform.iOS ? 16f : 14f,
                    IsBold = true,
                });

                sources.Add(new StyledPlaceholderMenuItem(this.CoreApp)
                {
                    Spacing = 12,
                });
                
                sources.AddRange(connectionList.Select(connection => connection));
            }
            
            // These two entries always end the list, which the next-page path relies on when it
            // inserts at Count - 1.
            sources.Add(_nextButtonItem);
            sources.Add(new StyledPlaceholderMenuItem(this.CoreApp));
            
            return sources;
        }
    }
}
