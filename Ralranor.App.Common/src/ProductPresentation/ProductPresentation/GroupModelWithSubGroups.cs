/*
 * Builds the menu items shown for one product presentation group and keeps them current. The
 * constructor resolves services from the core app and starts FillGroupWithProducts, which picks a
 * branch by group type: bundle tickets, recent check-ins, a relational-search entry, or the
 * products the product service creates for the group. The filled ProductList is wrapped in an
 * in-memory data source exposed as ProductGroupRefTypes. For relational search, a station input
 * item and a search button share the chosen start and destination stations; SelectNewStation fills
 * them and adds the button once both are set. ReloadGroup refills the same ProductList instance
 * with fresh bundle or recent-ticket entries.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Utilities;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Common.ProductPresentation.ProductDialog.TariffPointSelection;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.Services;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.RelationalTicketShop;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.UITest.Shared;
using Ticketing = Ralranor.App.Module.Ticketing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Ralranor.App.Common.ProductPresentation.ProductPresentation
{
    public class GroupModelWithSubGroups : GroupModelBase
    {
        private readonly ICoreApp _coreApp;
        private readonly IPresenter _presenter;
        private readonly ProductPresentationConfig _config;
        private readonly ProductPresentationGroup _productPresentationGroup;
        private readonly ICommonProductService _productService;
        private readonly IBundleTicketService _bundleTicketService;
        private readonly IRecentTicketService _recentTicketService;
        private readonly ILocationProvider _locationProvider;
        private readonly IResourcesCacheService _resourcesCacheService;

        /// <summary>
        /// Built only in the relational-search branch when RelationSearchFieldsInTicketShop is set,
        /// and null otherwise. The search button's command therefore reads it with null-conditional
        /// access, while SelectNewStation and the station commands use it directly because they
        /// exist only when this item was built.
        /// </summary>
        private RelationStationsMenuItem _stationsInputItem;
        /// <summary>
        /// Created for every relational-search group. Without station fields it is added to
        /// ProductList at once; with them, SelectNewStation adds it later. Its TestAutomationId is
        /// the key used to avoid adding it twice.
        /// </summary>
        private StyledButtonMenuItem _relationalSearchButton;

        /// <summary>
        /// ReloadGroup clears and refills this same instance rather than replacing it, so the
        /// instance wrapped by ProductGroupRefTypes stays the one that holds the items.
        /// </summary>
        public ObservableList<MenuItem> ProductList;

        private string GetResString(Api.Core.Contracts.ITextResource resEnum) =>
            _resourcesCacheService.GetResString(resEnum);

        public bool IsVertical
        {
            get => Get<bool>();
            set => Set(value);
        }

        public bool IsVisible
        {
            get => Get<bool>();
            set => Set(value);
        }

        /// <summary>
        /// Assigned only at the end of FillGroupWithProducts. Because that method can await the
        /// product service, this may still be unset when the constructor returns.
        /// </summary>
        public IDataSource<MenuItem> ProductGroupRefTypes
        {
            get => Get<IDataSource<MenuItem>>();
            set => Set(value);
        }

        /// <summary>
        /// Copied from the group's Type at the start of FillGroupWithProducts and passed to every
        /// ProductGroupTypeModel built here.
        /// </summary>
        public ProductPresentationGroupType GroupType { get; private set; }

        public GroupModelWithSubGroups(
            ICoreApp coreApp,
            ProductPresentationConfig config,
            ProductPresentationGroup productPresentationGroup,
            UITestAutomation.Id testAutomationId)
            : base(coreApp, productPresentationGroup, testAutomationId)
        {
            _coreApp = coreApp;
            _config = config;
            _productPresentationGroup = productPresentationGroup;
            // True only when the group's Priority equals 1; any other priority leaves it false.
            IsVertical = productPresentationGroup.Priority == 1;
            IsVisible = true;

            // The services are resolved before FillGroupWithProducts runs because each of its
            // branches reads at least one of them. The location provider is used later by
            // SelectNewStation.
            _presenter = CoreApp.GetService<IPresenter>();
            _productService = CoreApp.GetService<ICommonProductService>();
            _bundleTicketService = CoreApp.GetService<IBundleTicketService>();
            _recentTicketService = CoreApp.GetService<IRecentTicketService>();
            _locationProvider = CoreApp.GetService<ILocationProvider>();
            _resourcesCacheService = CoreApp.GetService<IResourcesCacheService>();

            // The method returns void and is not awaited. The constructor therefore returns when
            // the first await inside it yields, which can happen in the relational-search and
            // default branches, and those finish later.
            FillGroupWithProducts();
        }

        private async void FillGroupWithProducts()
        {
            // GroupType is set first so that every model created below receives it.
            GroupType = _productPresentationGroup.Type;
            // Items are collected here before ProductGroupRefTypes is assigned at the end of the
            // method.
            ProductList = new ObservableList<MenuItem>();

            if (_productPresentationGroup.Type == ProductPresentationGroupType.BUNDLETICKET)
            {
                // Each entry is a pair: Item1 is the model's data argument, and Item2.ProductItem
                // supplies the tariff id, the tariff version and the product item itself.
                var groupBundleTickets = _bundleTicketService.GetBundleTickets();
                if (groupBundleTickets != null)
                {
                    foreach (var bundleTicket in groupBundleTickets)
                    {
                        // Entries missing either part are skipped one by one. For example, three
                        // bundle tickets where one lacks a ProductItem yield two models.
                        if (bundleTicket.Item1 == null) continue;
                        if (bundleTicket.Item2?.ProductItem == null) continue;

                        ProductList.Add(new ProductGroupTypeModel(
                            CoreApp,
                            bundleTicket.Item1,
                            bundleTicket.Item2.ProductItem.TariffId,
                            bundleTicket.Item2.ProductItem.TariffVersion,
                            _productPresentationGroup.Priority,
                            GroupType,
                            bundleTicket.Item2.ProductItem));
                    }
                }
            }
            else if (_productPresentationGroup.Type == ProductPresentationGroupType.LASTCHECKIN)
            {
                // Recent tickets have the same pair shape as bundle tickets and are filtered the
                // same way.
                var recentTickets = _recentTicketService.GetRecentTickets();

                if (recentTickets != null)
                {
                    // Copies the recent tickets into a list before iterating; no limit is applied.
                    var recentTicketList = recentTickets.ToList();

                    foreach (var recentTicket in recentTicketList)
                    {
                        if (recentTicket.Item1 == null) continue;
                        if (recentTicket.Item2?.ProductItem == null) continue;

                        ProductList.Add(new ProductGroupTypeModel(
                            CoreApp,
                            recentTicket.Item1,
                            recentTicket.Item2.ProductItem.TariffId,
                            recentTicket.Item2.ProductItem.TariffVersion,
                            _productPresentationGroup.Priority,
                            GroupType,
                            recentTicket.Item2.ProductItem));
                    }
                }
            }
            else if (_productPresentationGroup.Type == ProductPresentationGroupType.RELATIONALSEARCH)
            {
                // Loaded here so the search button's command can pass this same product list to
                // the relational shop view model as its filter.
                var productList = await _productService
                    .CreateProductPresentationProducts(_productPresentationGroup);

                _relationalSearchButton = new StyledButtonMenuItem(CoreApp, null, null)
                    {
                        TestAutomationId = "RelationalSearchButton",
                        Title = _productPresentationGroup.TextElements?.NamedRessource != null ?
                        StaticCommonProductPresentationUtil.GetString(
                            _productPresentationGroup.TextElements.NamedRessource.FirstOrDefault(
                                    nr => nr.Name == NamedRessourceName.RELATIONALSEARCH)?.Res?.Value,
                            _resourcesCacheService,
                            ""
                        ) : "",
                        ButtonCommand = new AsyncCommand(async () =>
                        {
                            // The view model is fetched each time the command runs. If none is
                            // returned, the command does nothing.
                            var vm = CoreApp.GetService<IRelationalTicketShopViewModel>();
                            if (vm != null)
                            {
                                // The filter is assigned before ClearProducts and before any
                                // tariff points are set.
                                vm.ProductFilter = productList;
                                vm.ClearProducts();

                                // Tariff points are preset only when both stations are chosen.
                                // Without station fields, _stationsInputItem is null and the
                                // dialog opens with no preset points.
                                if (_stationsInputItem?.StartStation != null
                                    && _stationsInputItem?.DestinationStation != null)
                                {
                                    vm.InitializeTariffPoints(
                                        _stationsInputItem.StartStation,
                                        _stationsInputItem.DestinationStation,
                                        null,
                                        null);
                                }

                                await _presenter.PresentDialogAsync(vm);
                            }
                        })
                    };

                // This setting chooses between inline start/destination fields, with the button
                // added later once both are filled, and showing only the search button now.
                if (_config.RelationSearchFieldsInTicketShop)
                {
                    _stationsInputItem = new RelationStationsMenuItem()
                    {
                        StartStationHint = GetResString(Ticketing.Text.START_STATION),
                        DestinationStationHint = GetResString(Ticketing.Text.DESTINATION_STATION),
                        LocateImage = CommonImageRessource.ICON_MAP_LOCATE,
                        SwapImage = _config.SwapImage,
                        SwapButtonVisibility = VisibilityState.Collapsed
                    };

                    _stationsInputItem.LocateCommand = new AsyncCommand(
                        async () =>
                        {
                            // Builds a start-station parameter for the nearest-station search. The
                            // `as` cast leaves parameter null if SelectedValue is not a
                            // StartParameter.
                            var parameter = new ProductParameterApp(
                                ParamOnScreenTypeType.START,
                                0,
                                Ticketing.Text.START_STATION,
                                CommonImageRessource.ICON_PARAMTYPE_START)
                                .SelectedValue as StartParameter;

                            var locationProvider = CoreApp.GetService<ILocationProvider>();

                            // The location is requested as a user action. Any result that is not a
                            // LatLngLocation, including null, takes the error-dialog path.
                            if (await locationProvider
                                .GetUserLocationAsync(RequestState.IsUserAction)
                                is LatLngLocation location)
                            {
                                // An imprecise location sets no station and shows no dialog.
                                if (locationProvider.IsPreciseLocation)
                                {
                                    var searchStationsLogic = CoreApp
                                        .GetService<TariffPointSearchStationsLogic>();

                                    // Only a StationModel result replaces the start station; the
                                    // destination is never touched here.
                                    if (await searchStationsLogic
                                        .GetNearestStationForLocation(location, parameter, false)
                                        is StationModel startPoint)
                                    {
                                        _stationsInputItem.StartStation = startPoint.Station;
                                    }
                                }
                            }
                            else
                            {
                                // The no-permission text is formatted into the LOCATION_ERROR
                                // string. The same message is used as both the dialog title and
                                // its body.
                                var errorMessage = String.Format(
                                    GetResString(Ticketing.Text.LOCATION_ERROR),
                                    GetResString(Ticketing.Text.LOCATE_USER_NO_PERMISSION));

                                var infoDialogVm = CoreApp.GetService<IInfoDialogViewModel>();
                                infoDialogVm.Title = errorMessage;
                                infoDialogVm.Text = errorMessage;
                                infoDialogVm.TestAutomationId =
                                    UITestAutomation.LOCATE_USER_NO_PERMISSION;
                                infoDialogVm.YPosition = -1;

                                await _presenter
                                    .PresentDialogAsync(infoDialogVm);
                            }
                        }
                    );

                    _stationsInputItem.SwapCommand = new AsyncCommand(
                        async () =>
                        {
                            // Swapping needs both stations set; with either missing, the command
                            // does nothing.
                            if (_stationsInputItem.StartStation != null &&
                                _stationsInputItem.DestinationStation != null)
                            {
                                // Swap
                                var startStationTemp = _stationsInputItem.StartStation;
                                _stationsInputItem.StartStation = _stationsInputItem.DestinationStation;
                                _stationsInputItem.DestinationStation = startStationTemp;
                            }
                        }
                    );

                    _stationsInputItem.StartStationCommand = new AsyncCommand(
                        async () =>
                        {
                            // Both station fields share SelectNewStation; the flag picks the start
                            // or destination slot.
                            await SelectNewStation(true);
                        }
                    );

                    _stationsInputItem.DestinationStationCommand = new AsyncCommand(
                        async () =>
                        {
                            await SelectNewStation(false);
                        }
                    );

                    // Only the input item is added now. The search button is appended by
                    // SelectNewStation once both stations exist.
                    ProductList.Add(_stationsInputItem);
                }
                else
                {
                    ProductList.Add(_relationalSearchButton);
                }
            }
            else
            {
                // In the default branch each tuple's Item2 and Item3 go in the positions used for
                // tariff id and version above, and tuples with a null Item1 are skipped.
                var productList = await _productService
                    .CreateProductPresentationProducts(_productPresentationGroup);

                foreach (var product in productList)
                {
                    if (product.Item1 == null) continue;
                    ProductList.Add(new ProductGroupTypeModel(
                        CoreApp,
                        product.Item1,
                        product.Item2,
                        product.Item3,
                        _productPresentationGroup.Priority,
                        GroupType));
                }
            }

            // Built after the list is filled. Later additions, such as the search button, go into
            // the same list instance.
            ProductGroupRefTypes = new InMemoryDataSource<MenuItem>(ProductList);
        }

        /// <summary>
        /// Both services are queried whatever the group type. Entries are rebuilt only for
        /// BUNDLETICKET or LASTCHECKIN groups whose collection is non-empty. In every other case
        /// reloadProductList stays empty and ProductList ends up cleared.
        /// </summary>
        public void ReloadGroup()
        {
            var groupBundleTickets = _bundleTicketService.GetBundleTickets();
            var recentTickets = _recentTicketService.GetRecentTickets();

            var reloadProductList = new List<MenuItem>();

            if (_productPresentationGroup.Type == ProductPresentationGroupType.BUNDLETICKET
                && groupBundleTickets.Count > 0)
            {
                foreach (var bundleTicket in groupBundleTickets)
                {
                    if (bundleTicket.Item1 == null) continue;
                    reloadProductList.Add(new ProductGroupTypeModel(
                        CoreApp,
                        bundleTicket.Item1,
                        bundleTicket.Item2.ProductItem.TariffId,
                        bundleTicket.Item2.ProductItem.TariffVersion,
                        _productPresentationGroup.Priority,
                        GroupType,
                        bundleTicket.Item2.ProductItem));
                }
            }
            else if (_productPresentationGroup.Type == ProductPresentationGroupType.LASTCHECKIN
                && recentTickets.Count > 0)
            {
                foreach (var recentTicket in recentTickets)
                {
                    if (recentTicket.Item1 == null) continue;
                    reloadProductList.Add(new ProductGroupTypeModel(
                        CoreApp,
                        recentTicket.Item1,
                        recentTicket.Item2.ProductItem.TariffId,
                        recentTicket.Item2.ProductItem.TariffVersion,
                        _productPresentationGroup.Priority,
                        GroupType,
                        recentTicket.Item2.ProductItem));
                }
            }

            _coreApp.AppLog.Warning("********* ReloadGroup **********");

            // The items are swapped in the existing instance, so ProductGroupRefTypes is not
            // reassigned.
            ProductList.Clear();
            ProductList.AddRange(reloadProductList);

            _coreApp.AppLog.Warning("********* ReloadGroup finished **********");
        }

        /// <summary>
        /// Opens one of two station pickers depending on configuration and writes the picked
        /// station into the start or destination slot. Once both slots are filled, it reveals the
        /// swap button and adds the search button.
        /// </summary>
        private async Task SelectNewStation(bool isStartPoint)
        {
            if (_config.SkipTariffPointSelectionViewModel)
            {
                // The parameter type, label and icon follow isStartPoint: START with the
                // start-station text, or DEST with the destination text.
                var productParameter = isStartPoint ?
                    new ProductParameterApp(
                        ParamOnScreenTypeType.START,
                        0,
                        Ticketing.Text.START_STATION,
                        CommonImageRessource.ICON_PARAMTYPE_START)
                    :
                    new ProductParameterApp(
                        ParamOnScreenTypeType.DEST,
                        0,
                        Ticketing.Text.DESTINATION_STATION,
                        CommonImageRessource.ICON_PARAMTYPE_DEST);

                var station = isStartPoint ?
                    _stationsInputItem.StartStation :
                    _stationsInputItem.DestinationStation;

                // The current value of the slot being edited goes into the station parameter
                // together with the product parameter.
                var parameter = _productService.CreateStationParameter(
                    productParameter,
                    station);
                // Unlike the locate command, this requests the location with CurrentState. A
                // result that is not a LatLngLocation becomes null through the `as` cast below.
                var userLocation = await _locationProvider
                    .GetUserLocationAsync(RequestState.CurrentState);

                var searchVm = CoreApp.GetService<ITariffPointSelectionSearchViewModel>();
                searchVm.Param = parameter;
                searchVm.UserLocation = userLocation as LatLngLocation;
                searchVm.Title = productParameter.Type == ParamOnScreenTypeType.START ?
                    GetResString(Ticketing.Text.START_STATION) :
                    GetResString(Ticketing.Text.DESTINATION_STATION);
                // SelectedStation is read only after the dialog task completes. If it is null, the
                // slot keeps its previous station.
                await _presenter.PresentDialogAsync(searchVm);

                if (searchVm.SelectedStation != null)
                {
                    if (searchVm.SelectedStation.Station?.Ident != _stationsInputItem.StartStation?.Ident
                        || searchVm.SelectedStation.Station?.Ident != _stationsInputItem.DestinationStation?.Ident)
                    {
                        if (isStartPoint)
                        {
                            _stationsInputItem.StartStation = searchVm.SelectedStation.Station;
                        }
                        else
                        {
                            _stationsInputItem.DestinationStation = searchVm.SelectedStation.Station;
                        }
                    }
                }
            }
            else
            {
                // Each slot has its own view model service. The cast gives both branches of the
                // conditional a common type.
                var tariffPointVm = isStartPoint ?
                    (ITariffPointSelectionViewModel)CoreApp.GetService<IStartTariffPointSelectionViewModel>() :
                    CoreApp.GetService<IDestinationTariffPointSelectionViewModel>();

                // The slot's existing station is preselected only when the view model has no
                // selection yet. StationModel.FromStation may return null, in which case nothing
                // is preselected.
                if ((isStartPoint && _stationsInputItem.StartStation != null)
                    || !isStartPoint && _stationsInputItem.DestinationStation != null)
                {
                    if (tariffPointVm.SelectedStation == null)
                    {
                        var tempSelectedPoint = StationModel.FromStation(isStartPoint ?
                           _stationsInputItem.StartStation :
                           _stationsInputItem.DestinationStation);
                        if (tempSelectedPoint != null)
                        {
                            tariffPointVm.SelectedStation = tempSelectedPoint;
                        }
                    }
                }

                // As in the other branch, the selection is read after the dialog completes, and a
                // null selection leaves the slot unchanged.
                await _presenter.PresentDialogAsync(tariffPointVm);

                if (tariffPointVm.SelectedStation != null)
                {
                    if (tariffPointVm.SelectedStation.Station?.Ident != _stationsInputItem.StartStation?.Ident
                        || tariffPointVm.SelectedStation.Station?.Ident != _stationsInputItem.DestinationStation?.Ident)
                    {
                        if (isStartPoint)
                        {
                            _stationsInputItem.StartStation = tariffPointVm.SelectedStation.Station;
                        }
                        else
                        {
                            _stationsInputItem.DestinationStation = tariffPointVm.SelectedStation.Station;
                        }
                    }
                }
            }

            // This runs after either picker. For example: picking a start adds nothing; picking a
            // destination then reveals swap and adds the button; picking a start again finds the
            // button by its TestAutomationId and does not add it twice.
            if (_stationsInputItem.StartStation != null
                && _stationsInputItem.DestinationStation != null)
            {
                _stationsInputItem.SwapButtonVisibility = VisibilityState.Visible;

                if (ProductList.FirstOrDefault(s =>
                        s.TestAutomationId == _relationalSearchButton.TestAutomationId) == null)
                    ProductList.Add(_relationalSearchButton);
            }
        }
    }
}
