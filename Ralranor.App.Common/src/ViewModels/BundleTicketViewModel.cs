/*
 * Shows the user's remaining ticket bundles as a product presentation group and opens a product
 * dialog when one is selected. The constructor subscribes to the bundle store's change event.
 * OnNotifyDismissAsync removes that subscription. Each time presentation completes,
 * ReloadBundleTickets rebuilds the group list from ICommonProductService, keeping only the
 * remaining-bundle group. Later store changes go through BundleTicketsChanged, which matches the
 * group's visibility to whether any bundle tickets exist. Selecting an item opens either the
 * relational ticket shop or the product display dialog.
 */
using Ralranor.App.Common.ProductPresentation.ProductPresentation;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.Services;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.ViewModels.RelationalTicketShop;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using static Ralranor.App.UITest.Shared.UITestAutomation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.ProductPresentation.ProductDialog;

namespace Ralranor.App.Common.ViewModels
{
    public class BundleTicketViewModel : ViewModel, IBundleTicketViewModel, IViewModel
    {
        #region Variablen:

        /// <summary>
        /// Holds every group model, visible or not. GroupPresentationList holds only the visible
        /// subset, and that subset is what the view binds to.
        /// </summary>
        private readonly ObservableList<GroupModelWithSubGroups> _fullGroupPresentationList;

        private readonly IBundleTicketService _bundleTicketService;

        private readonly IBundleTicketStore _bundleTicketStore;

        private readonly ICommonProductService _productService;

        /// <summary>
        /// Stays null until ReloadBundleTickets has run. Until then, BundleTicketsChanged finds no
        /// group and does nothing.
        /// </summary>
        private List<ProductPresentationGroup> _productPresentationGroupList;

        #endregion

        #region Properties:

        public ObservableList<GroupModelWithSubGroups> GroupPresentationList { get; set; }

        public IDataSource<GroupModelWithSubGroups> GroupPresentations
        {
            get
            {
                return Get<IDataSource<GroupModelWithSubGroups>>();
            }
            set
            {
                Set(value);
            }
        }

        public string Header
        {
            get
            {
                return GetResString(Text.TICKET_ACQUISITION);
            } 
        }

        public ICommand SelectItemCommand { get; }

        #endregion

        #region Private Methode:

        /// <summary>
        /// Reacts to bundle store changes by updating the existing remaining-bundle group model in
        /// place rather than rebuilding it. It needs both the presentation group from the last
        /// reload and its matching model in the full list; if either is missing, nothing happens.
        /// </summary>
        private void BundleTicketsChanged(object sender, EventArgs e)
        {
            var bundleTicketList = _bundleTicketService?.GetBundleTickets();
            var remainingRideProductPresentationGroup = _productPresentationGroupList?.FirstOrDefault(ppg => ppg.Type == ProductPresentationGroupType.MyRemainingTicketBundlePresentationGroup);

            if (remainingRideProductPresentationGroup != null)
            {
                var remainingRideProductPresentationGroupModel = _fullGroupPresentationList?.FirstOrDefault(g => g.GroupType == ProductPresentationGroupType.MyRemainingTicketBundlePresentationGroup);

                if (remainingRideProductPresentationGroupModel != null)
                {
                    // Priority 2 gives a horizontal group (IsVertical false); any other priority,
                    // for example 1, gives a vertical one. ReloadBundleTickets applies the same
                    // rule.
                    remainingRideProductPresentationGroupModel.IsVertical = remainingRideProductPresentationGroup.Priority != 2;

                    // Visibility follows whether there is any bundle ticket. Example: a hidden
                    // group becomes visible once the service returns one ticket, and a visible
                    // group is hidden when the list becomes empty.
                    if (!remainingRideProductPresentationGroupModel.IsVisible && bundleTicketList.Any())
                    {
                        remainingRideProductPresentationGroupModel.IsVisible = true;
                    }
                    else if (!bundleTicketList.Any() && remainingRideProductPresentationGroupModel.IsVisible)
                    {
                        remainingRideProductPresentationGroupModel.IsVisible = false;
                    }

                    remainingRideProductPresentationGroupModel.ReloadGroup();
                    // The visible list is rebuilt from the full list, so a group hidden above
                    // drops out and a group shown above comes back.
                    GroupPresentationList.ReplaceAll(_fullGroupPresentationList.Where(g => g.IsVisible).ToList());
                    OnPropertyChanged(nameof(GroupPresentationList));
                }
            }
        }

        #endregion

        #region Methoden:

        /// <summary>
        /// The subscription to BundleTicketsChanged is made only here. A dismissed instance
        /// therefore stops reacting to store changes, even if it is presented again.
        /// </summary>
        public BundleTicketViewModel(ICoreApp coreApp, ICommonProductService commonProductService, IBundleTicketService bundleTicketService, IFeatureFlags featureFlags, IBundleTicketStore bundleTicketStore) : base(coreApp)
        {
            // The title uses the BUY_TICKETS text, while Header shows TICKET_ACQUISITION.
            Title = TitleTicketPurchase; 
            _productService = commonProductService;
            _bundleTicketService = bundleTicketService;
            _bundleTicketStore = bundleTicketStore;

            _bundleTicketStore.BundleTicketsChanged += BundleTicketsChanged;

            GroupPresentationList = new ObservableList<GroupModelWithSubGroups>();
            _fullGroupPresentationList = new ObservableList<GroupModelWithSubGroups>();
            // The data source wraps GroupPresentationList itself, so ReplaceAll and Clear on that
            // list are what the view sees.
            GroupPresentations = new InMemoryDataSource<GroupModelWithSubGroups>(GroupPresentationList);

            SelectItemCommand = new AsyncCommand(this, async (parameters) =>
            {
                // Only the first command parameter is considered. Anything other than a
                // ProductGroupTypeModel, or a model from a group type other than the default or
                // remaining-bundle group, is ignored.
                var product = parameters?.FirstOrDefault() as ProductGroupTypeModel;
                if (product != null && (product.GroupType == ProductPresentationGroupType.DefaultProductPresentationGroup
                                        || product.GroupType == ProductPresentationGroupType.MyRemainingTicketBundlePresentationGroup))
                {
                    // The relational shop is used only when the product has both a start and a
                    // destination tariff point and the feature flag is on. In every other case,
                    // control falls through to the product display dialog below.
                    if (product.ProductItem.GetParameter(ParamOnScreenTypeType.StartTariffPoint) is StartParameter startParameter)
                    {
                        if (product.ProductItem.GetParameter(ParamOnScreenTypeType.DestTariffPoint) is DestParameter destParameter && featureFlags.OpenRelationBundleTicketsInRelationViewModel)
                        {
                            // The item is copied so that removing its start and destination
                            // parameters below does not alter the product shown in this list.
                            var productItem = product.ProductItem.CreateCopy(CoreApp);
                            var relationTicketShopViewModelConfig = CoreApp.GetService<RelationTicketShopViewModelConfig>();
                            // The shared shop configuration is marked as coming from remaining
                            // bundle tickets before the shop view model is resolved and
                            // initialized.
                            relationTicketShopViewModelConfig.InitilizationType = RelationTicketShopInitializationType.FromRemainingBundleTickets;

                            var relationalTicketShopVm = CoreApp.GetService<IModalRelationalTicketShopViewModel>();
                            relationalTicketShopVm.IsTabEmbeddedRelationalTicketShopVm = false;
                            relationalTicketShopVm.EditVisibility = VisibilityState.Collapsed;
                            relationalTicketShopVm.BackButtonVisibility = VisibilityState.Visible;

                            RelationalTicketShopHelper.RemoveDestAndStartParameterFromProductItem(productItem);
                            // The start and destination are handed to the shop as tariff points,
                            // taken from the parameters that were just removed from the copy.
                            relationalTicketShopVm.InitializeTariffPoints(startParameter.Station, destParameter.Station, startParameter.TariffZone, destParameter.TariffZone);

                            await relationalTicketShopVm.DisplayProducts(new List<ProductItem>
                            {
                                productItem
                            });

                            relationalTicketShopVm.SwapButtonVisibility = VisibilityState.Visible;

                            await Presenter.PresentDialogAsync(relationalTicketShopVm);

                            // Returning here skips the product display dialog, so a selection
                            // opens exactly one dialog.
                            return;
                        }
                    }

                    var productDisplayVm = CoreApp.GetService<IProductDisplayViewModel>();
                    // Remaining-bundle products are opened with the Push visit type; products from
                    // the default group use Search.
                    productDisplayVm.Setup(product, product.ProductItem, true, false,
                        product.GroupType == ProductPresentationGroupType.MyRemainingTicketBundlePresentationGroup
                            ? ProductPageVisitType.Push
                            : ProductPageVisitType.Search);
                    await Presenter.PresentDialogAsync(productDisplayVm);
                }
            });

            BackCommand = new AsyncCommand(async () =>
            {
                await Presenter.DismissDialogAsync(this);
            });
        }

        protected override void OnNotifyPresentation()
        {
            base.OnNotifyPresentation();
        }

        /// <summary>
        /// The method does nothing asynchronous, so the reload runs synchronously every time the
        /// view finishes being presented.
        /// </summary>
        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            ReloadBundleTickets();
        }

        protected override Task<bool> OnNotifyDismissAsync()
        {
            // Detaches from the store so that later bundle changes no longer call into this
            // dismissed view model.
            _bundleTicketStore.BundleTicketsChanged -= BundleTicketsChanged;

            return base.OnNotifyDismissAsync();
        }

        /// <summary>
        /// Rebuilds both group lists from scratch, adding only the remaining-bundle group; if the
        /// product service returns no such group, both lists are left empty.
        /// </summary>
        private void ReloadBundleTickets()
        {
            var productGroupDatas = _productService.CreateProductPresentationGroups().ToList();
            // CreateProductPresentationGroups is called again here, and only the presentation
            // group part of each result is kept for BundleTicketsChanged to look up later.
            _productPresentationGroupList = _productService.CreateProductPresentationGroups().Select(g => g.productPresentationGroup).ToList();
            GroupPresentationList.Clear();
            _fullGroupPresentationList.Clear();

            // A default configuration is used when the service provides none.
            var productPresentationConfig = CoreApp.GetService<ProductPresentationConfig>() ??
                                            new ProductPresentationConfig();

            var remainingRideProductPresentationGroup =
                _productPresentationGroupList.FirstOrDefault(ppg =>
                    ppg.Type == ProductPresentationGroupType.MyRemainingTicketBundlePresentationGroup);
            if (remainingRideProductPresentationGroup != null)
            {
                // The group id is "Group_" followed by the group title, or just "Group_" when the
                // title is null.
                var remainingRideGroupModel = new GroupModelWithSubGroups(CoreApp, productPresentationConfig, remainingRideProductPresentationGroup, new Id($"Group_{remainingRideProductPresentationGroup.Title?.ToString()}"))
                {
                    IsVertical = remainingRideProductPresentationGroup.Priority != 2
                };

                _fullGroupPresentationList.Add(remainingRideGroupModel);
                // Only a group whose model starts out visible is put into the bound list. Later
                // visibility changes are handled by BundleTicketsChanged.
                GroupPresentationList.ReplaceAll(_fullGroupPresentationList.Where(g => g.IsVisible).ToList());
                OnPropertyChanged(nameof(GroupPresentationList));
            }
        }

        #region IBundleTicketViewModel

        public IImage BackImage { get; set; } = CommonImageRessource.ICON_NAV_BACK;

        public IImage ShoppingCartImage => CommonImageRessource.ICON_NAV_CART;

        public ICommand BackCommand { get; }

        public bool BackImageHidden { get; set; }

        #endregion

        public string TitleTicketPurchase
        {
            get
            {
                return GetResString(Text.BUY_TICKETS);
            }
        }

        #endregion
    }
}
