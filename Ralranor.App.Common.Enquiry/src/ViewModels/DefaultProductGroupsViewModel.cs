/*
 * Shows the product groups available for one connection and, when the user picks one, opens a
 * modal relational ticket shop for it. Setup must run first. It stores the connection, the via
 * point and the request time. It also builds ProductGroups as a spacing placeholder followed by
 * one RelationalGroupModel per presentation group. SelectProductGroup then reads the chosen group
 * or groups from its first parameter and asks the enquiry helper for the tariff start and
 * destination. If they are found, it configures, presents and fills the ticket shop; if not, it
 * shows an info message when the config flag allows it.
 */
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ProductPresentation.ProductPresentation;
using Ralranor.App.Common.Services;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.ViewModels.RelationalTicketShop;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.UITest.Shared;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralranor.App.Common.Enquiry.ViewModels
{
    public class DefaultProductGroupsViewModel : ViewModel, IDefaultProductGroupsViewModel
    {
        private readonly Ralranor.App.Common.Services.ICommonProductService _productService;
        /// <summary>
        /// Set only by Setup. StartPointName, DestinationPointName and the select command
        /// dereference it directly, so Setup must precede binding and selection.
        /// </summary>
        private ConnectionModel _connection;
        private TravelPoint _viaPoint;
        /// <summary>
        /// Null when no connection is set or it has no inner connection, which turns the matching
        /// image property into null.
        /// </summary>
        private TypedLocation DestinationLocation => _connection?.Connection?.Destination;
        private TypedLocation StartLocation => _connection?.Connection?.Start;
        public ICommand SelectProductGroup { get; }
        public IDataSource<object> ProductGroups { get; private set; }
        public Ralranor.App.Core.Contracts.UserInterface.Style.IImage BackImage { get; set; } = CommonImageRessource.ICON_NAV_BACK;
        /// <summary>
        /// Recomputed on every read. It is collapsed when there is no via point, which makes the
        /// image null, or when the via point's name is null or whitespace, for example "  ".
        /// </summary>
        public VisibilityState ViaVisibility
        {
            get
            {
                if (ViaPointImage == null || string.IsNullOrWhiteSpace(ViaPointName))
                {
                    return VisibilityState.Collapsed;
                }
                else
                {
                    return VisibilityState.Visible;
                }
            }
        }
        public ICommand BackCommand { get; }
        public bool BackImageHidden { get; set; }
        public string StartPointName => _connection.StartString ?? "";
        public string ViaPointName => _viaPoint?.Name ?? "";
        public string DestinationPointName => _connection.DestinationString ?? "";
        /// <summary>
        /// Each image maps the location's TypedLocationTypeEnum value to an image through the app's
        /// type converter, resolved on every read; a missing location yields null instead.
        /// </summary>
        public Ralranor.App.Core.Contracts.UserInterface.Style.IImage StartPointImage => StartLocation != null ? (Ralranor.App.Core.Contracts.UserInterface.Style.IImage)CoreApp.GetService<ITypeConverter>().ConvertType(typeof(TypedLocationTypeEnum), typeof(Ralranor.App.Core.Contracts.UserInterface.Style.IImage), StartLocation.Type) : null;
        public Ralranor.App.Core.Contracts.UserInterface.Style.IImage ViaPointImage => _viaPoint != null ? (Ralranor.App.Core.Contracts.UserInterface.Style.IImage)CoreApp.GetService<ITypeConverter>().ConvertType(typeof(TypedLocationTypeEnum), typeof(Ralranor.App.Core.Contracts.UserInterface.Style.IImage), _viaPoint.Type) : null;
        public Ralranor.App.Core.Contracts.UserInterface.Style.IImage DestinationPointImage => DestinationLocation != null ? (Ralranor.App.Core.Contracts.UserInterface.Style.IImage)CoreApp.GetService<ITypeConverter>().ConvertType(typeof(TypedLocationTypeEnum), typeof(Ralranor.App.Core.Contracts.UserInterface.Style.IImage), DestinationLocation.Type) : null;
        /// <summary>
        /// Stored as passed to Setup and not parsed here.
        /// </summary>
        public string RequestDateTimeString { get; private set; }
        public Ralranor.App.Core.Contracts.UserInterface.Style.IColor DividerColor => CommonColor.ProductGroupsDivider;
        public Ralranor.App.Core.Contracts.UserInterface.Style.IColor TypedLocationImageColor => CommonColor.ProductGroupsTypedLocationImage;
        public string ProductGroupsTestAutomationId => UITestAutomation.ProductGroupsView.ProductGroupsTestAutomationId;

        public DefaultProductGroupsViewModel(
            ICoreApp coreApp,
            ICommonProductService commonProductService,
            ITravelEnquiryHelper enquiryHelper,
            ICommonEnquiryInitializationConfig enquiryConfig,
            RelationTicketShopViewModelConfig relationTicketShopViewModelConfig) : base(coreApp)
        {
            _productService = commonProductService;

            Title = GetResString(Text.TICKET_ACQUISITION);

            BackCommand = new AsyncCommand(async () =>
            {
                await Presenter.DismissDialogAsync(this);
            });

            // param is the command's parameter sequence. Only its first element decides which
            // groups are used, while a bool anywhere in it asks for a product filter.
            SelectProductGroup = new AsyncCommand(async (s, param) =>
            {
                var allProducts = new List<PricedProduct>();
                GetStartAndDestinationResult startDest = null;

                var trav = _connection.Connection.Sections;
                // The scheduled departure of the first section that starts at a stop. It stays
                // null when there are no sections or none starts at a stop, and it is passed to
                // the ticket shop along with the products.
                var departureDate = trav?.FirstOrDefault(sec => sec?.Start?.Type == TypedLocationTypeEnum.Stop)?.Start?.Departure?.Scheduled;

                // Stays null, so no ProductFilter is set, unless the bool branch below finds a
                // Feed group.
                IEnumerable<(ProductGroupType type, string name, DateTime dateTime)> productGroupTypes = null;

                // Only the presence of a bool element is tested, not its value, so passing false
                // also builds the Feed filter.
                if (param.FirstOrDefault(p => p.GetType() == typeof(bool)) != null)
                {
                    var productGroup = _productService.ProductPresentation.Groups.FirstOrDefault(g => g.Type == ProductPresentationGroupType.Feed);
                    if (productGroup != null)
                    {
                        var productFilterList = await _productService.CreateProductPresentationProducts(productGroup);
                        productGroupTypes = productFilterList;
                    }
                }

                // check if it is a ProductGroups (it can be a Group and also a List of Groups)
                if (param.FirstOrDefault() is List<RelationalGroupModel> productGroups && productGroups.Count > 0)
                {
                    // Products of every group are merged into one list, but start and destination
                    // come from the first group only.
                    productGroups.ForEach(g =>
                    {
                        allProducts.AddRange(g.Products);
                    });
                    startDest = enquiryHelper.GetStartAndDestination(productGroups.FirstOrDefault(), _connection);
                }

                else if (param.FirstOrDefault() is IEnumerable<RelationalGroupModel> productGroupsAsIEnumerable && productGroupsAsIEnumerable.Any())
                {
                    // Same as the List branch, for any other non-empty sequence. An empty list or
                    // sequence matches no branch, so startDest stays null.
                    foreach (var pg in productGroupsAsIEnumerable)
                    {
                        allProducts.AddRange(pg.Products);
                    }

                    startDest = enquiryHelper.GetStartAndDestination(productGroupsAsIEnumerable.FirstOrDefault(), _connection);
                }
                else if (param.FirstOrDefault() is RelationalGroupModel productGroup)
                {
                    // A single group adds nothing to allProducts; it is shown later through
                    // DisplayProductGroup instead.
                    startDest = enquiryHelper.GetStartAndDestination(productGroup, _connection);
                }

                if (startDest != null)
                {
                    // Copies the injected config and adds start and destination images. Unlike the
                    // image properties, this reads StartLocation.Type and DestinationLocation.Type
                    // directly, so the connection must have both locations.
                    var sdConfig = new RelationTicketShopViewModelConfig(relationTicketShopViewModelConfig)
                    {
                        StartImage = (Ralranor.App.Core.Contracts.UserInterface.Style.IImage)CoreApp.GetService<ITypeConverter>().ConvertType(typeof(TypedLocationTypeEnum), typeof(Ralranor.App.Core.Contracts.UserInterface.Style.IImage), StartLocation.Type),
                        DestinationImage = (Ralranor.App.Core.Contracts.UserInterface.Style.IImage)CoreApp.GetService<ITypeConverter>().ConvertType(typeof(TypedLocationTypeEnum), typeof(Ralranor.App.Core.Contracts.UserInterface.Style.IImage), DestinationLocation.Type)
                    };
                    // The ticket shop is configured and its tariff points are set before it is
                    // presented; products are pushed only after the present call returns.
                    var relationalTicketShopVm = CoreApp.GetService<IModalRelationalTicketShopViewModel>();
                    relationalTicketShopVm.Config = sdConfig;
                    relationalTicketShopVm.IsTabEmbeddedRelationalTicketShopVm = false;
                    relationalTicketShopVm.EditVisibility = VisibilityState.Visible;
                    relationalTicketShopVm.BackButtonVisibility = VisibilityState.Visible;
                    relationalTicketShopVm.ProductFilter = productGroupTypes;
                    relationalTicketShopVm.InitializeTariffPoints(startDest.StartStation, startDest.DestinationStation, startDest.StartZone, startDest.DestinationZone);

                    await Presenter.PresentNonBlockingDialogAsync(relationalTicketShopVm);

                    // Lists and other sequences both display the merged products. These tests
                    // mirror the ones above, so the same parameter takes the same path.
                    if (param.FirstOrDefault() is List<RelationalGroupModel>)
                    {
                        await relationalTicketShopVm.DisplayProducts(allProducts, departureDate);
                    }
                    else if (param.FirstOrDefault() is IEnumerable<RelationalGroupModel>)
                    {
                        await relationalTicketShopVm.DisplayProducts(allProducts, departureDate);
                    }
                    else if (param.FirstOrDefault() is RelationalGroupModel productModel)
                    {
                        // A single group is shown with its presentation group and its own
                        // products.
                        await relationalTicketShopVm.DisplayProductGroup(productModel.ProductPresentationGroup, productModel.Products, departureDate);
                    }
                }
                else if (startDest == null && enquiryConfig.ShowInfoMessageProductGroupVm)
                {
                    var buttonText = GetResString(Text.OK);
                    var messageContent = GetResString(Text.ENQUIRY_PRODUCT_GROUP_INFO_MESSAGE);
                    var messageHeader = GetResString(Text.ENQUIRY_PRODUCT_GROUP_INFO_MESSAGE_HEADER);
                    await Presenter.ShowMessageAsync(messageContent, messageHeader, UITestAutomation.ENQUIRY_NO_PRODUCTS_INFO_MESSAGE, buttonText);
                }
            });
        }

        /// <summary>
        /// Each call replaces ProductGroups with a new data source instance built from the new
        /// connection, so anything still holding the old instance does not see the new groups.
        /// </summary>
        public void Setup(ConnectionModel connection, TravelPoint viaPoint, string requestDateTimeString)
        {
            _connection = connection;
            _viaPoint = viaPoint;
            RequestDateTimeString = requestDateTimeString;
            ProductGroups = new InMemoryDataSource<object>(CreateDataSource());
        }

        private Core.Collections.ObservableList<object> CreateDataSource()
        {
            var productGroupList = new List<object>();

            // A styled placeholder always comes first. Its spacing comes from the registered
            // PlaceholderConfig, or from the default constant when none is returned.
            productGroupList.Add(new StyledPlaceholderMenuItem(CoreApp)
            {
                Spacing = CoreApp.GetService<PlaceholderConfig>()?.SpacingProductGroups ?? PlaceholderConfig.SPACING_DEFAULT_PRODUCT_GROUPS
            });

            // Read from the registered enquiry config, falling back to false when none is
            // returned, and passed to every group model.
            var hasOverlay = CoreApp.GetService<ICommonEnquiryInitializationConfig>()?.ShowInfoMessageProductGroupVm ?? false;
            // Groups are sorted by Pos in ascending order, so Pos values 3, 1, 2 appear as 1, 2, 3
            // after the placeholder. Each group gets a test id built from its title; a title Day
            // gives Group_Day.
            productGroupList.AddRange(_productService.CreateProductPresentationGroups(_connection.Products, false, false, travelDate: _connection.ScheduledDepartureTime)
                .OrderBy(pg => pg.productPresentationGroup.Pos)
                .Select(pg => new RelationalGroupModel(CoreApp, pg.productPresentationGroup, pg.pricedProducts, new UITestAutomation.Id($"Group_{pg.productPresentationGroup.Title}"), hasOverlay)));

            return new Core.Collections.ObservableList<object>(productGroupList);
        }
    }
}
