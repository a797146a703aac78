/*
 * Base view model for ticket shop screens: it exposes product group models through a bindable data
 * source, sends a tapped group to a product dialog, a relational search, a browser or an external
 * app, and shows a cart button. The constructor wires the events: cart changes refresh the
 * button's visibility, bundle ticket store changes go to the abstract BundleTicketsChanged, and
 * product service events run the abstract ReloadTicketShop. Each presentation attaches the product
 * service handlers again and replaces InitializationTcs, and each dismissal detaches them. This
 * class only creates InitializationTcs and never sets a result on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.ProductPresentation.ProductPresentation;
using Ralranor.App.Common.Services;
using Ralranor.App.Common.ShoppingCart;
using IShoppingCart = Ralranor.App.Common.ShoppingCart.IShoppingCart;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.ViewModels.RelationalTicketShop;
using Ralranor.App.Common.ViewModels.ShoppingCart;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Services;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Stations;
using Text = Ralranor.App.Module.Ticketing.Text;

namespace Ralranor.App.Common.ProductPresentation
{
    /// <summary>
    /// Base for ticket shop screens. It routes a tapped product group to the matching dialog and
    /// reloads when products change.
    /// </summary>
    public abstract class BaseTicketShopViewModel : ViewModel, IBaseTicketShopViewModel
    {
        #region Fields
        /// <summary>
        /// Backing list for GroupPresentations. Derived classes fill it, and the data source built
        /// over it in the constructor turns its changes into a property change notification.
        /// </summary>
        protected readonly ObservableList<GroupModelWithSubGroups> GroupPresentationList = new ObservableList<GroupModelWithSubGroups>();
        private readonly IPlatformService _platformService;
        private readonly IAppStoreHelper _appStoreHelper;
        private readonly IExternalBrowserService _externalBrowserService;
        protected readonly ICommonProductService ProductService;
        protected readonly IRecentTicketService RecentTicketService;
        protected readonly IBundleTicketService BundleTicketService;
        protected readonly IShoppingCart ShoppingCart;
        #endregion Fields

        #region Properties
        
        /// <summary>
        /// Kept in the ViewModel property bag through Get and Set. The private setter means only
        /// the constructor assigns it, so the handler attached there stays valid.
        /// </summary>
        public IDataSource<GroupModelWithSubGroups> GroupPresentations { get => Get<IDataSource<GroupModelWithSubGroups>>(); private set => Set(value); }
        /// <summary>
        /// Optional preset passed only to the default product dialog. The other routes ignore it.
        /// </summary>
        public Station Station { get; set; }
        /// <summary>
        /// Callers awaiting this should read it after presentation, because OnNotifyPresentation
        /// swaps in a new instance and a task taken earlier belongs to the old one.
        /// </summary>
        public TaskCompletionSource<bool> InitializationTcs { get; private set; }

        #endregion 

        #region Commands

        /// <summary>
        /// Reads only the first command parameter.
        /// </summary>
        public ICommand SelectItemCommand { get; protected set; }
        public ICommand ShoppingCartCommand { get; protected set; }

        #endregion

        #region ICartViewModel

        public IImage ShoppingCartImage => Theme.CommonImageRessource.ICON_NAV_CART;
        public IColor ShoppingCartImageColor => Theme.CommonColor.TicketShopPatternCartButtonContent;
        /// <summary>
        /// The cart button is shown only while the cart holds items. It refreshes through
        /// ItemsChanged.
        /// </summary>
        public VisibilityState ShoppingCartVisibility => ShoppingCart?.Count > 0 ? VisibilityState.Visible : VisibilityState.Collapsed;
        #endregion ICartViewModel

        #region Ctors
        protected BaseTicketShopViewModel(
            ICoreApp coreApp,
            IShoppingCart shoppingCart,
            ICommonProductService commonProductService,
            IRecentTicketService recentTicketService,
            IBundleTicketService bundleTicketService,
            IBundleTicketStore bundleTicketStore,
            IPlatformService platformService,
            IAppStoreHelper appStoreHelper,
            IExternalBrowserService externalBrowserService)
            : base(coreApp)
        {
            Title = GetResString(Text.BUY_TICKETS);

            ShoppingCart = shoppingCart;
            ProductService = commonProductService;
            RecentTicketService = recentTicketService;
            BundleTicketService = bundleTicketService;
            InitializationTcs = new TaskCompletionSource<bool>();

            GroupPresentations = new InMemoryDataSource<GroupModelWithSubGroups>(GroupPresentationList);
            // Bindings re-read GroupPresentations whenever the underlying list changes, not only
            // when the property is assigned.
            GroupPresentations.DataSourceChanged += (sender, args) => OnPropertyChanged(nameof(GroupPresentations));
            // These subscriptions to shared services are never removed in the code shown; the
            // product service handlers below are detached on dismissal.
            ShoppingCart.ItemsChanged += () => OnPropertyChanged(nameof(ShoppingCartVisibility));
            _platformService = platformService;
            _appStoreHelper = appStoreHelper;
            _externalBrowserService = externalBrowserService;

            // The store is not kept in a field. It is used only for this subscription, which the
            // abstract BundleTicketsChanged handles.
            bundleTicketStore.BundleTicketsChanged += BundleTicketsChanged;

            this.SelectItemCommand = new AsyncCommand(this, async (cmd, parameters) =>
            {
                // Null or empty parameters, or a first parameter that is not a
                // ProductGroupTypeModel, make the command do nothing.
                if (parameters?.FirstOrDefault() is ProductGroupTypeModel item)
                {
                    // LastUsed and OnceTickets are checked before special types, so those group
                    // types never reach the special-type checks.
                    if (item.GroupType == ProductPresentationGroupType.LastUsed)
                    {
                        await OpenRecentProductDisplayVm(item);
                        return;
                    }

                    if (item.GroupType == ProductPresentationGroupType.OnceTickets)
                    {
                        await OpenMultiTripProductDisplayVm(item);
                        return;
                    }

                    // Special types other than AboLight, ExternalApp and Relational fall through
                    // to the default product dialog.
                    if (item.ProductGroupRefType.SpecialTypeSpecified)
                    {
                        if (item.ProductGroupRefType.SpecialType == ProductGroupTypeSpecialType.AboLight)
                        {
                            await OpenAboLightSetup(item);
                            return;
                        }

                        if (item.ProductGroupRefType.SpecialType == ProductGroupTypeSpecialType.ExternalApp)
                        {
                            await OpenExternalApp(item);
                            return;
                        }

                        if (item.ProductGroupRefType.SpecialType == ProductGroupTypeSpecialType.Relational)
                        {
                            // The relational search gets the group's reference type together with
                            // its tariff id and version, rather than the model itself.
                            await SearchRelation(item.ProductGroupRefType, item.TariffId, item.TariffVersion);
                            return;
                        }
                    }

                    // Reached by normal groups and by special types that none of the branches
                    // above handle.
                    await OpenDefaultProductDisplayVm(item);
                }
            });
            this.ShoppingCartCommand = new AsyncCommand(async () =>
            {
                if (ShoppingCart.Count > 0)
                {
                    // show cart only if it contains items
                    var cartView = CoreApp.GetService<IShoppingCartViewModel>();
                    await Presenter.PresentDialogAsync(cartView);
                }
            });

            // The constructor attaches these handlers, so a freshly built view model reacts to
            // product events before it is first presented.
            ProductService.ProductsLoadedFromWebApi += ProductServiceProductsLoadedFromWebApi;
            ProductService.OnReloadTicketShop += ProductServiceOnReloadTicketShop;
        }

        private void ProductServiceOnReloadTicketShop(object sender, EventArgs e)
        {
            ReloadTicketShop();
        }

        private void ProductServiceProductsLoadedFromWebApi(object sender, EventArgs e)
        {
            // The load event may fire off the UI thread, so the reload is moved onto it. The other
            // reload event calls ReloadTicketShop directly and ignores the returned task.
            CoreApp.GetService<IUIThreadInvoker>().RunOnUIThreadAsync(async () =>
            {
                await ReloadTicketShop();
            });
        }

        #endregion Ctors

        #region Methods

        /// <summary>
        /// Only starts the load. The reload runs later, in the ProductsLoadedFromWebApi handler, if
        /// the service raises that event while the handler is attached.
        /// </summary>
        public void LoadProductsFromApi()
        {
            ProductService.LoadFilteredProductsFromWebApi();
        }
        public abstract Task ReloadTicketShop();
        protected abstract void BundleTicketsChanged(object sender, EventArgs e);

        #endregion Methods

        #region Overriding

        protected override void OnNotifyPresentation()
        {
            // A new completion source for every presentation, so waiters see the current load and
            // not an earlier one.
            InitializationTcs = new TaskCompletionSource<bool>();
            // Attached again once shown, as a dismissal detaches the product service handlers.
            ProductService.ProductsLoadedFromWebApi -= ProductServiceProductsLoadedFromWebApi;
            // Removing first keeps a single subscription. The constructor already attached these
            // handlers, and a second += without the -= would make each event run the handler
            // twice. Removing a handler that is not attached does nothing.
            ProductService.ProductsLoadedFromWebApi += ProductServiceProductsLoadedFromWebApi;
            ProductService.OnReloadTicketShop -= ProductServiceOnReloadTicketShop;
            ProductService.OnReloadTicketShop += ProductServiceOnReloadTicketShop;

            base.OnNotifyPresentation();
        }

        protected override Task<bool> OnNotifyDismissAsync()
        {
            // After dismissal, product service events no longer trigger ReloadTicketShop until the
            // view model is presented again.
            ProductService.ProductsLoadedFromWebApi -= ProductServiceProductsLoadedFromWebApi;
            ProductService.OnReloadTicketShop -= ProductServiceOnReloadTicketShop;
            return base.OnNotifyDismissAsync();
        }

        protected virtual async Task OpenExternalApp(ProductGroupTypeModel groupTypeModel)
        {
            // Android opens the link as it is. iOS wraps it in the app store link format.
            var namedRessourceName = _platformService.GetPlatform() == Platform.Android ? NamedRessourceName.ANDROIDEXTERNALNAME : NamedRessourceName.IOSEXTERNALNAME;
            // Takes the first named resource matching the platform name. A missing resource or a
            // missing value yields null, and null or whitespace skips the whole method.
            var appStoreLink = groupTypeModel.ProductGroupRefType.TextElements.NamedRessource.FirstOrDefault(res => res.Name == namedRessourceName)?.Res?.Value;
            if (!string.IsNullOrWhiteSpace(appStoreLink))
            {
                // The raw resource value is resolved through the resources cache for the group's
                // tariff id before use.
                var link = StaticCommonProductPresentationUtil.GetString(appStoreLink, ResourcesCacheService, groupTypeModel.TariffId);

                // On iOS, the resolved link is put into the first placeholder of the localized
                // format string.
                var linkToOpen = _platformService.GetPlatform() == Platform.Android ? link : string.Format(GetResString(Text.IOS_APP_STORE_LINK_FORMAT), link);

                // Checked again because resolving or formatting can still produce an empty link.
                if (!string.IsNullOrWhiteSpace(linkToOpen))
                {
                    await _appStoreHelper.OpenExternalAppOrStore(linkToOpen);
                }
            }
        }

        protected virtual async Task SearchRelation(ProductGroupType productGroupType, string tariffId, DateTime tariffVersion)
        {
            // If no relational shop view model is registered, nothing is shown.
            var v = CoreApp.GetService<IModalRelationalTicketShopViewModel>();
            if (v != null)
            {
                // The filter holds exactly one entry, so the relational shop is limited to this
                // one group and tariff version.
                v.ProductFilter = new List<(ProductGroupType ProductGroupType, string ProductGroupTariffId, DateTime ProductGroupTariffVersion)> { (productGroupType, tariffId, tariffVersion) };
                // Earlier results are cleared before presenting, so the shared view model does not
                // show products from a previous search.
                v.ClearProducts();
                // Presented as a modal dialog rather than inside a tab, so it is marked not
                // embedded and given a visible back button.
                v.IsTabEmbeddedRelationalTicketShopVm = false;
                v.BackButtonVisibility = VisibilityState.Visible;
                await Presenter.PresentDialogAsync(v);
            }
        }

        protected virtual async Task OpenDefaultProductDisplayVm(ProductGroupTypeModel item)
        {
            // default
            var productDisplayVm = CoreApp.GetService<IProductDisplayViewModel>();
            // This is the only route that passes Station on to the product dialog.
            productDisplayVm.Setup(item, ProductPageVisitType.None, Station);
            await Presenter.PresentDialogAsync(productDisplayVm);
            // The preset station applies to one dialog only, and is cleared once that dialog
            // returns.
            Station = null;
        }

        protected virtual async Task OpenAboLightSetup(ProductGroupTypeModel item)
        {
            // Looks up the external app link resource. The value is a link string, despite the
            // variable name.
            var aboLightVm = item.ProductGroupRefType.TextElements.NamedRessource.FirstOrDefault(res => res.Name == NamedRessourceName.EXTERNAL_APP_LINK)?.Res?.Value;
            // Nothing happens if there is no link or no browser service.
            if (!string.IsNullOrWhiteSpace(aboLightVm) && _externalBrowserService != default)
            {
                // Resolved through the resources cache for the tariff id in the same way as the
                // external app link.
                var aboLightUriString = StaticCommonProductPresentationUtil.GetString(aboLightVm, ResourcesCacheService, item.TariffId);
                await _externalBrowserService.ShowBrowser(aboLightUriString);
            }
        }

        protected virtual async Task OpenMultiTripProductDisplayVm(ProductGroupTypeModel item)
        {
            var productDisplayVm = CoreApp.GetService<IProductDisplayViewModel>();
            // Passes the group's own product item. It differs from the recent-ticket route only in
            // the visit type, None here.
            productDisplayVm.Setup(item, item.ProductItem, true, false, ProductPageVisitType.None);
            await Presenter.PresentDialogAsync(productDisplayVm);
        }

        protected virtual async Task OpenRecentProductDisplayVm(ProductGroupTypeModel item)
        {
            // for recent
            var productDisplayVm = CoreApp.GetService<IProductDisplayViewModel>();
            // The same setup as the multi-trip route, but tagged as a repeat purchase.
            productDisplayVm.Setup(item, item.ProductItem, true, false, ProductPageVisitType.RepeatPurchase);
            await Presenter.PresentDialogAsync(productDisplayVm);
        }

        #endregion Overriding
    }
}
