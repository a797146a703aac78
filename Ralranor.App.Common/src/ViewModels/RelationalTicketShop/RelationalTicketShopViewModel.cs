/*
 * Runs a relation-based ticket shop screen. It holds the chosen start and destination, as stations
 * or tariff zones, and searches the available products for them through
 * RelationalTicketShopHelper. Before listing each product in an observable list behind
 * AvailableProducts, it rewrites that product's start and destination parameters to the shop's own
 * ends. Selecting an end, swapping the ends or opening a deep link all go through
 * InitializeTariffPoints and then Search, which clears the list, shows a loading indicator and
 * repopulates through Show. Callers can instead hand in product items, priced products or a
 * product group to display directly. Per-product buttons forward to the commands of the product
 * passed in by the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Common.ProductPresentation.ProductDialog.TariffPointSelection;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.ProductPresentation.ProductPresentation;
using Ralranor.App.Common.Services;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.ViewModels.ShoppingCart;
using Ralranor.App.Common.ViewModels.TabViewModel;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.UITest.Shared;
using IShoppingCart = Ralranor.App.Common.ShoppingCart.IShoppingCart;
using Text = Ralranor.App.Module.Ticketing.Text;

namespace Ralranor.App.Common.ViewModels.RelationalTicketShop
{
    /// <summary>
    /// The ticket shop that searches the products for a start and a destination (stations or
    /// zones) and shows each as a product dialog model; its buy, cart and pay-method buttons run
    /// the product's own commands. As a tab it searches when shown with a relation and no
    /// products; as a dialog its caller fills it.
    /// </summary>
    public class RelationalTicketShopViewModel : ViewModel, IModalRelationalTicketShopViewModel, ITabViewModel
    {
        private readonly ICommonProductService _productService;
        private readonly IShoppingCart _shoppingCart;
        /// <summary>
        /// This is the only backing store of AvailableProducts. Clear and ReplaceAll on it change
        /// what the view shows.
        /// </summary>
        private readonly ObservableList<IProductDisplayViewModel> _products = new ObservableList<IProductDisplayViewModel>();

        public RelationalTicketShopViewModel(ICoreApp coreApp, ICommonProductService productService, IShoppingCart shoppingCart)
            : base(coreApp)
        {
            _productService = productService;
            _shoppingCart = shoppingCart;
            // A missing configuration service falls back to a default configuration, so Config is
            // never null after construction.
            Config = coreApp.GetService<RelationTicketShopViewModelConfig>() ?? new RelationTicketShopViewModelConfig();
            Title = GetResString(Text.BUY_TICKETS);
            TestAutomationId = UITestAutomation.RelationalTicketShopPresentationView.View;
            // The shop starts in tab mode, which makes OnNotifyPresentationCompletedAsync search
            // whenever it is shown with an empty list.
            IsTabEmbeddedRelationalTicketShopVm = true;
            BackButtonVisibility = VisibilityState.Collapsed;
            LoadingProductsIndicatorVisibility = VisibilityState.Collapsed;
            NoProductsVisibility = VisibilityState.Collapsed;
            NoProducts = GetResString(Text.NO_RELATIONS_FOUND);
            AvailableProducts = new InMemoryDataSource<IProductDisplayViewModel>(_products);
            // A cart change only raises the property change, because ShoppingCartVisibility is
            // computed from the cart count on each read.
            _shoppingCart.ItemsChanged += () => OnPropertyChanged(nameof(ShoppingCartVisibility));

            BackCommand = new AsyncCommand(async () => await Presenter.DismissDialogAsync(this));
            BuyTicketCommand = ProductCommand(product => product.BuyTicketCommand.Execute());
            AddItemToShoppingCartCommand = ProductCommand(product => product.AddItemToShoppingCartCommand.Execute());
            ChangePayMethodCommand = ProductCommand(product => product.ChangePayMethodCommand.Execute());
            // Editing presents the product view model itself as a dialog.
            EditCommand = ProductCommand(product => Presenter.PresentDialogAsync(product));
            OpenShoppingCartCommand = new AsyncCommand(async () =>
            {
                // An empty cart opens nothing.
                if (_shoppingCart.Count > 0)
                {
                    await Presenter.PresentDialogAsync(CoreApp.GetService<IShoppingCartViewModel>());
                }
            });
            SearchStartPointCommand = new AsyncCommand(this, async () => await SelectTariffPoint(true));
            SearchDestinationPointCommand = new AsyncCommand(this, async () => await SelectTariffPoint(false));
            SwapStartingAndDestinationStationCommand = new AsyncCommand(this, async () =>
            {
                // Both stations and both zones are swapped in one call, and the new relation is
                // searched and awaited rather than started in the background.
                InitializeTariffPoints(DestinationPoint, StartPoint, DestinationZone, StartZone);
                await Search();
            });
        }

        /// <summary>
        /// A button of a listed product: runs on the product that the view hands in.
        /// </summary>
        private ICommand ProductCommand(Func<IProductDisplayViewModel, Task> run) =>
            new AsyncCommand(this, async parameters =>
            {
                // The command does nothing when the first parameter is missing or is not a product
                // display view model.
                if (parameters?.FirstOrDefault() is IProductDisplayViewModel product)
                {
                    await run(product);
                }
            });

        #region Relation

        public RelationTicketShopViewModelConfig Config { get; set; }

        public Station StartPoint { get; private set; }

        public Station DestinationPoint { get; private set; }

        public TariffZone StartZone { get; private set; }

        public TariffZone DestinationZone { get; private set; }

        public IEnumerable<(ProductGroupType type, string key, DateTime date)> ProductFilter { get; set; }

        /// <summary>
        /// The station text properties are raised together with the ends because they are derived
        /// from them.
        /// </summary>
        public void InitializeTariffPoints(Station start, Station destination, TariffZone startZone, TariffZone destinationZone, bool startSearch = false)
        {
            StartPoint = start;
            DestinationPoint = destination;
            StartZone = startZone;
            DestinationZone = destinationZone;
            OnManyPropertiesChanged(nameof(StartPoint), nameof(DestinationPoint), nameof(StartZone), nameof(DestinationZone),
                nameof(StartStationText), nameof(DestinationStationText));
            if (startSearch)
            {
                // The search is not awaited. DoNotWait hands it to the app log, so the caller
                // returns before the products are loaded.
                Search().DoNotWait(CoreApp.AppLog);
            }
        }

        /// <summary>
        /// The deep link opens the shop on the relation that the brand's configuration names.
        /// </summary>
        public Task InitializeFromDeepLink()
        {
            // A deep link always sets station ends and clears both zones.
            InitializeTariffPoints(
                new Station { Ident = Config.DeepLinkStartStationId, Name = Config.DeepLinkStartStationName },
                new Station { Ident = Config.DeepLinkDestinationStationId, Name = Config.DeepLinkDestinationStationName },
                null, null);
            return Search();
        }

        /// <summary>
        /// Picks one end in the tariff point selection; at the first pick of a start the
        /// destination may take the same station. A new relation is searched at once.
        /// </summary>
        private async Task SelectTariffPoint(bool isStartPoint)
        {
            var tariffPointVm = isStartPoint
                ? (ITariffPointSelectionViewModel)CoreApp.GetService<IStartTariffPointSelectionViewModel>()
                : CoreApp.GetService<IDestinationTariffPointSelectionViewModel>();
            var current = isStartPoint ? StartPoint : DestinationPoint;
            // The current end is preselected only when the selection view model has no station
            // yet, so an existing selection there is left untouched.
            if (current != null && tariffPointVm.SelectedStation == null)
            {
                tariffPointVm.SelectedStation = StationModel.FromStation(current);
            }

            await Presenter.PresentDialogAsync(tariffPointVm);

            var station = tariffPointVm.SelectedStation?.Station;
            // Closing the selection without a station leaves the relation unchanged and starts no
            // search.
            if (station == null)
            {
                return;
            }

            if (isStartPoint)
            {
                // Example: the configuration flag is on and neither a destination station nor a
                // destination zone is set. Picking station A as the start then makes both ends A.
                var fillDestination = Config.FillDestinationWithStartStationAtFirstSelection && DestinationPoint == null && DestinationZone == null;
                // Picking a start station always clears the start zone. The destination zone is
                // kept.
                InitializeTariffPoints(station, fillDestination ? station : DestinationPoint, null, DestinationZone);
            }
            else
            {
                // Picking a destination station clears the destination zone and keeps both start
                // values.
                InitializeTariffPoints(StartPoint, station, StartZone, null);
            }

            await Search();
        }

        #endregion

        #region Products

        public IDataSource AvailableProducts { get; }

        /// <summary>
        /// The products of the relation, through the product service's relation search.
        /// </summary>
        private async Task Search()
        {
            // With no end at all, nothing is searched, and the currently listed products stay.
            if (StartPoint == null && StartZone == null && DestinationPoint == null && DestinationZone == null)
            {
                return;
            }

            // The list is cleared before the request, so old products never show beside the
            // loading indicator.
            ClearProducts();
            LoadingProductsIndicatorVisibility = VisibilityState.Visible;
            try
            {
                // Passing null as the product list lets the helper run the relation search itself.
                // ProductFilter narrows the result when it is set.
                await Show(await RelationalTicketShopHelper.GetAllAvailableProducts(CoreApp, StartPoint, DestinationPoint, StartZone, DestinationZone, null, ProductFilter));
            }
            finally
            {
                // The finally hides the indicator even when the search throws. The exception still
                // reaches the caller.
                LoadingProductsIndicatorVisibility = VisibilityState.Collapsed;
            }
        }

        /// <summary>
        /// Each shown product takes the shop's start and destination as its own, as the product
        /// dialog's favourite does (ProductDisplayViewModel), and is checked again with them, so
        /// buying it from its row needs no other pick.
        /// </summary>
        private async Task Show(IEnumerable<IProductDisplayViewModel> products)
        {
            // The sequence is materialised once, so the products modified below are the same
            // instances later put in the list.
            products = products.ToList();
            foreach (var product in products)
            {
                // The old start and destination parameters are removed first, so re-showing a
                // product does not stack a second pair.
                RelationalTicketShopHelper.RemoveDestAndStartParameterFromProductItem(product.ProductItem);
                RelationalTicketShopHelper.AddDestAndStartParameterToProductItem(CoreApp, product.ProductItem, StartPoint, StartZone, DestinationPoint, DestinationZone);
                // Each product is re-evaluated with its new parameters one after another before
                // the list is replaced.
                await product.OnParametersChanged();
            }

            _products.ReplaceAll(products);
            // The empty-state text shows only after a completed fill with no products.
            NoProductsVisibility = _products.Count == 0 ? VisibilityState.Visible : VisibilityState.Collapsed;
            OnPropertyChanged(nameof(AvailableProducts));
        }

        /// <summary>
        /// Items that already hold their parameters, e.g. a remaining bundle ticket; the shop keeps
        /// their start and destination.
        /// </summary>
        public async Task DisplayProducts(List<ProductItem> productItems)
        {
            var products = new List<IProductDisplayViewModel>();
            foreach (var productItem in productItems)
            {
                // The group type is looked up from the item's group id, tariff id and tariff
                // version.
                var groupType = _productService.FindProductGroupType(productItem.ProductGroupId, productItem.TariffId, productItem.TariffVersion);
                var product = CoreApp.GetService<IProductDisplayViewModel>();
                product.Setup(new ProductGroupTypeModel(CoreApp, groupType, productItem.TariffId, productItem.TariffVersion, 1, ProductPresentationGroupType.ProductGroupType, productItem),
                    productItem, false, false, ProductPageVisitType.OnProductOverview);
                // Presentation is notified and completed before Show, so each product is set up
                // before Show re-evaluates it with the shop's ends.
                product.NotifyPresentation();
                await product.NotifyPresentationCompletedAsync();
                products.Add(product);
            }

            // Show replaces each item's start and destination parameters with the shop's current
            // ends, like the other display paths.
            await Show(products);
        }

        public async Task DisplayProducts(List<PricedProduct> products, DateTime? departureDate = null)
        {
            // The given priced products go through the same helper as a search, using the shop's
            // current ends, the filter and an optional departure date.
            await Show(await RelationalTicketShopHelper.GetAllAvailableProducts(CoreApp, StartPoint, DestinationPoint, StartZone, DestinationZone, products, ProductFilter, departureDate));
        }

        public async Task DisplayProductGroup(ProductPresentationGroup groupProductPresentationGroup, IEnumerable<PricedProduct> groupProducts, DateTime? departureDate = null)
        {
            // The group's products are fetched without the shop's relation, but Show still applies
            // the shop's ends to each of them.
            await Show(await RelationalTicketShopHelper.GetProductsForProductGroup(CoreApp, groupProductPresentationGroup, groupProducts, departureDate));
        }

        public async Task UpdateProductItemsFavouriteStatus()
        {
            // A copy is iterated, so a change to the list during the awaits does not break the
            // loop.
            foreach (var product in _products.ToList())
            {
                await product.UpdateFavouriteStatus();
            }
        }

        public void ClearProducts()
        {
            _products.Clear();
            NoProductsVisibility = VisibilityState.Collapsed;
            // The data source reports a change so the view redraws the emptied list.
            OnPropertyChanged(nameof(AvailableProducts));
        }

        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            // Outside tab mode, and whenever products are already listed, showing the shop
            // triggers no search. Search itself still returns early when no end is set.
            if (IsTabEmbeddedRelationalTicketShopVm && _products.Count == 0)
            {
                await Search();
            }
        }

        #endregion

        #region Commands

        public ICommand BackCommand { get; }

        public ICommand AddItemToShoppingCartCommand { get; }

        public ICommand BuyTicketCommand { get; }

        public ICommand ChangePayMethodCommand { get; }

        public ICommand EditCommand { get; }

        public ICommand OpenShoppingCartCommand { get; }

        public ICommand SearchDestinationPointCommand { get; }

        public ICommand SearchStartPointCommand { get; }

        public ICommand SwapStartingAndDestinationStationCommand { get; }

        #endregion

        #region Display

        public bool IsTabEmbeddedRelationalTicketShopVm { get; set; }

        public IImage BackImage { get; set; } = CommonImageRessource.ICON_NAV_BACK;

        public bool BackImageHidden { get; set; }

        public VisibilityState BackButtonVisibility { get => Get<VisibilityState>(); set => Set(value); }

        public VisibilityState EditVisibility { get => Get<VisibilityState>(); set => Set(value); }

        public VisibilityState SwapButtonVisibility { get => Get<VisibilityState>(); set => Set(value); }

        public VisibilityState LoadingProductsIndicatorVisibility { get => Get<VisibilityState>(); set => Set(value); }

        public VisibilityState NoProductsVisibility { get => Get<VisibilityState>(); set => Set(value); }

        /// <summary>
        /// The cart button shows only while the cart holds items.
        /// </summary>
        public VisibilityState ShoppingCartVisibility => _shoppingCart.Count > 0 ? VisibilityState.Visible : VisibilityState.Collapsed;

        public string NoProducts { get => Get<string>(); set => Set(value); }

        public IImage BackgroundImage => CommonImageRessource.IMG_WALLET_EMPTY;

        public IImage DestinationImage => Config.DestinationImage;

        public IImage EditImage => CommonImageRessource.ICON_NAV_EDIT;

        public IImage ShoppingCartImage => CommonImageRessource.ICON_NAV_CART;

        public IImage StartImage => Config.StartImage;

        public IImage SwapImage => Config.SwapImage;

        public IImage TabIconResourceActive => Config.TabIconActiveImage;

        public IImage TabIconResourceInactive => Config.TabIconInactiveImage;

        public ITextResource TabText => Config.TabText;

        public ITextResource StartStationHeader => Config.StartStationHeaderText;

        public ITextResource DestinationStationHeader => Config.DestinationStationHeaderText;

        /// <summary>
        /// The chosen station or zone, else the configured hint.
        /// </summary>
        public string StartStationText => StartPoint?.Name ?? StartZone?.Name ?? NoInputText;

        /// <summary>
        /// This uses the same fallback as the start text: the station name, then the zone name,
        /// then the configured hint.
        /// </summary>
        public string DestinationStationText => DestinationPoint?.Name ?? DestinationZone?.Name ?? NoInputText;

        /// <summary>
        /// Without a configured hint text, both station texts are null when no end is chosen.
        /// </summary>
        private string NoInputText => Config.NoInputText != null ? GetResString(Config.NoInputText) : null;

        public string StartStationTestAutomationId => UITestAutomation.RelationalTicketShopView.FromTextFieldTestAutomationId;

        public string DestinationStationTestAutomationId => UITestAutomation.RelationalTicketShopView.DestinationTextFieldTestAutomationId;

        public IColor StartStationTextColor => CommonColor.RelationalTicketShopStartStationText;

        public IColor DestinationStationTextColor => CommonColor.RelationalTicketShopDestinationStationText;

        public IColor EditImageNavBarColor => CommonColor.NavigationbarContent;

        public IColor ShoppingCartImageColor => CommonColor.RelationalTicketShopShoppingCartImage;

        public IColor SwapImageColor => CommonColor.RelationalTicketShopSwapImage;

        public IColor TicketInfoIconColor => CommonColor.RelationalTicketShopTicketInfoIcon;

        public IColor TypedLocationImageColor => CommonColor.RelationalTicketShopTypedLocationImage;

        public IColor PayMethodEditImageColor => CommonColor.RelationalTicketShopPayMethodEditIcon;

        public SimpleTextInputColorsModel StartStationInputColors => SimpleTextInputColorsModel.DEFAULT;

        public SimpleTextInputColorsModel DestinationStationInputColors => SimpleTextInputColorsModel.DEFAULT;

        public bool ShowEmptyRelationImage => Config.ShowEmptyRelationImage;

        public InfoItemColorsModel InfoItemColors => InfoItemColorsModel.DEFAULT;

        #endregion
    }
}
