/*
 * View model for the ticket shop tab. It loads products from the local database and then the API,
 * builds group models filtered by a stored setting and a feature flag, and publishes the visible
 * ones to GroupPresentationList. CurrentFilteredProductsLoadingState drives which of the progress
 * bar, retry button and group list is shown. OnNotifyPresentationCompletedAsync starts loading
 * once until Deinit resets it, RetryCommand repeats the same load, and changes to recent or bundle
 * tickets rebuild only their own group through SpecialTicketsChanged. It also shows the first
 * ticket-shop user notification, refreshed when the app returns to the foreground and after one is
 * hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Common.ProductPresentation.ProductPresentation;
using Ralranor.App.Common.Services;
using Ralranor.App.Common.Settings;
using Ralranor.App.Common.ShoppingCart;
using IShoppingCart = Ralranor.App.Common.ShoppingCart.IShoppingCart;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.ShoppingCart;
using Ralranor.App.Common.ViewModels.TabViewModel;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Sqlite.KeyValueEntries;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.VasWebApi.Models.Information;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Xamarin.Essentials;

namespace Ralranor.App.Common.ProductPresentation
{
   public class TicketShopViewModel : BaseTicketShopViewModel, ITabViewModel, IRecentTicketStore, ITicketShopViewModel
   {
      /// <summary>
      /// Every group model built by the last reload, hidden ones included; GroupPresentationList
      /// only ever receives the visible subset of this list.
      /// </summary>
      private readonly List<GroupModelWithSubGroups> _fullGroupPresentationList = new List<GroupModelWithSubGroups>();
      private readonly IKeyValueDatabase _keyValueDatabase;
      private readonly string _settingShowRecentTicketsGroupKey;
      private readonly IFeatureFlags _featureFlags;
      protected readonly IUserNotificationService _userNotificationService;
      /// <summary>
      /// Set on the first presentation and cleared by Deinit, so only a presentation after Deinit
      /// loads products again.
      /// </summary>
      private bool _isInitalized;
      /// <summary>
      /// Filled by ReloadTicketShop; while it is null, SpecialTicketsChanged does nothing.
      /// </summary>
      private List<ProductPresentationGroup> _productPresentationGroupList;
      private ICustomerNotification _currentNotification;

      public UserNotificationModel UserNotification { get; set; } = new UserNotificationModel(null);

      public IImage TabIconResourceActive { get; set; } = CommonImageRessource.ICON_NAVBAR_SHOP_ACTIVE;

      public IImage TabIconResourceInactive { get; set; } = CommonImageRessource.ICON_NAVBAR_SHOP;

      public TicketShopViewModel(ICoreApp coreApp, IShoppingCart shoppingCart, ICommonProductService commonProductService,
         IRecentTicketService recentTicketService, IBundleTicketService bundleTicketService, IBundleTicketStore bundleTicketStore, IPlatformService platformService, IAppStoreHelper appStoreHelper, IExternalBrowserService externalBrowserService, IKeyValueDatabase keyValueDatabase, IFeatureFlags featureFlags, IUserNotificationService userNotificationService, IConfiguration configuration) :
         base(coreApp, shoppingCart, commonProductService, recentTicketService, bundleTicketService, bundleTicketStore, platformService, appStoreHelper, externalBrowserService)
      {
         _keyValueDatabase = keyValueDatabase;
         // The same key is used for both the obsolete and the current database entry read in
         // ReloadTicketShop.
         _settingShowRecentTicketsGroupKey = configuration.GetValue<string>(CommonConfigValues.SettingsShowRecentTicketsGroupDbKey);
         _featureFlags = featureFlags;
         _userNotificationService = userNotificationService;

         // Starting in Loading keeps the groups hidden and the progress bar visible until the
         // first load settles.
         CurrentFilteredProductsLoadingState = FilteredProductsState.Loading;

         ShoppingCartCommand = new AsyncCommand(async () =>
         {
            // Taps are ignored while loading or in error, and when the cart is empty.
            if (CurrentFilteredProductsLoadingState != FilteredProductsState.Finished || ShoppingCart.Count == 0)
            {
               return;
            }

            IShoppingCartViewModel shoppingCartViewModel = CoreApp.GetService<IShoppingCartViewModel>();
            await Presenter!.PresentDialogAsync(shoppingCartViewModel as IViewModel);
         });

         RetryCommand = new AsyncCommand(async () =>
         {
            CurrentFilteredProductsLoadingState = FilteredProductsState.Loading;
            await LoadProductsFromDb();
            // LoadProductsFromApi is only reached after the database load, and the reload it may
            // trigger, has completed.
            LoadProductsFromApi();
         });

         UserNotificationHideCommand = new AsyncCommand(async () =>
         {
            // The banner is hidden at once; the notification is then marked as displayed and a
            // fresh fetch is started, whose results arrive through TicketShopNotificationsLoaded.
            UserNotification.Visibility = VisibilityState.Collapsed;
            OnPropertyChanged(nameof(UserNotification));

            await _userNotificationService.SetNotificationsAlreadyDisplayedAsync(_currentNotification);
            await UpdateUserNotifications();
         });

         UserNotificationShowLinkCommand = new AsyncCommand(this, async () =>
         {
            if (_currentNotification == null)
            {
               return;
            }

            await Browser.OpenAsync(_currentNotification.Weblink);
         });

         // GetTicketShopNotificationsAsync returns no data here, so results are taken from this
         // event.
         _userNotificationService.TicketShopNotificationsLoaded += UserNotificationServiceTicketShopNotificationsLoaded;

         coreApp.GetService<IAppLifecycleService>().AppStateChanged += (sender, e) =>
         {
            if (e.CurrentAppState == AppState.Foreground)
            {
               // Not awaited; the app log is handed to DoNotWait along with the task.
               UpdateUserNotifications().DoNotWait(coreApp.AppLog);
            }
         };
      }

      private void UserNotificationServiceTicketShopNotificationsLoaded(object sender, EventArgs e)
      {
         if (e is UserNotificationsEventArgs eventArgs)
         {
            // Only the first notification is shown; an empty list gives null, which is passed to
            // UserNotification.Update unchanged.
            _currentNotification = eventArgs.Notifications.FirstOrDefault();
            // The bound model and its change notification are updated through the UI thread
            // invoker, and the returned task is not awaited.
            CoreApp.GetService<IUIThreadInvoker>().RunOnUIThreadAsync(() =>
            {
               UserNotification.Update(_currentNotification);
               OnPropertyChanged(nameof(UserNotification));
            });
         }
      }

      public ICommand UserNotificationHideCommand { get; set; }
      public ICommand UserNotificationShowLinkCommand { get; set; }

      public async Task UpdateUserNotifications()
      {
         await _userNotificationService.GetTicketShopNotificationsAsync();
      }

      public FilteredProductsState CurrentFilteredProductsLoadingState
      {
         get => Get<FilteredProductsState>();
         private set
         {
            Set<FilteredProductsState>(value);

            // Each state sets all three visibilities so that exactly one of progress bar, retry
            // button or group list is visible; TicketShopLoadingOrError is true for both Loading
            // and Error, and any other value throws.
            switch (value)
            {
               case FilteredProductsState.Loading:
                  RetryButtonVisiblity = VisibilityState.Collapsed;
                  ProductGroupsVisiblity = VisibilityState.Collapsed;
                  ProgressBarVisibility = VisibilityState.Visible;
                  TicketShopLoadingOrError = true;
                  break;
               case FilteredProductsState.Finished:
                  ProgressBarVisibility = VisibilityState.Collapsed;
                  RetryButtonVisiblity = VisibilityState.Collapsed;
                  ProductGroupsVisiblity = VisibilityState.Visible;
                  TicketShopLoadingOrError = false;
                  break;
               case FilteredProductsState.Error:
                  ProductGroupsVisiblity = VisibilityState.Collapsed;
                  ProgressBarVisibility = VisibilityState.Collapsed;
                  RetryButtonVisiblity = VisibilityState.Visible;
                  TicketShopLoadingOrError = true;
                  break;
               default:
                  throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
         }
      }

      public IImage UserNotificationCloseImage => CommonImageRessource.ICON_NAV_CLOSE;

      public ITextResource LoadingProductsErrorText => Module.Ticketing.Text.LOAD_PRODUCTS_ERROR;

      public VisibilityState ProductGroupsVisiblity
      {
         get => Get<VisibilityState>();
         private set => Set<VisibilityState>(value);
      }

      public VisibilityState ProgressBarVisibility
      {
         get => Get<VisibilityState>();
         private set => Set<VisibilityState>(value);
      }

      public ITextResource RetryButtonText => Module.Ticketing.Text.RETRY;

      public virtual Models.ButtonColorsModel RetryButtonColors => Models.ButtonColorsModel.DEFAULT;

      public VisibilityState RetryButtonVisiblity
      {
         get => Get<VisibilityState>();
         private set => Set<VisibilityState>(value);
      }

      public ICommand RetryCommand { get; }

      public bool TicketShopFinished => !TicketShopLoadingOrError;

      public bool TicketShopLoadingOrError
      {
         get => Get<bool>();
         private set
         {
            Set<bool>(value);
            // TicketShopFinished is derived from this value, so its change is raised here as well.
            OnPropertyChanged(nameof(TicketShopFinished));
         }
      }

      public async Task NotifyChangeRecentTicketStoreAsync()
      {
         // Fetches the current recent tickets and rebuilds the recent ticket group from them.
         var recentTick = await RecentTicketService.GetRecentTicketsAsync();
         SpecialTicketsChanged(ProductPresentationGroupType.RecentTicket, recentTick);
      }

      public ITextResource TabText => Module.Ticketing.Text.BUY_TICKETS;

      public void Deinit()
      {
         // Loaded data and groups are kept; only the next OnNotifyPresentationCompletedAsync loads
         // again.
         _isInitalized = false;
      }

      public override async Task ReloadTicketShop()
      {
         // Group building runs on a worker thread; publishing to GroupPresentationList and the
         // state change happen after the await.
         await Task.Run(async () =>
         {
            // Stays null when CreateProductPresentationGroups returns null, which skips the loop
            // below and leaves the full list empty.
            _productPresentationGroupList = ProductService.CreateProductPresentationGroups()
               ?.Select(g => g.productPresentationGroup).ToList();

            // The obsolete-format value wins when present, otherwise the BoolDatabaseEntry value
            // is used, and false when neither exists; for example, a fresh install with no entry
            // omits the recent ticket group.
            bool showRecentTickets = await _keyValueDatabase.GetObsoleteValueAsync<bool?>(_settingShowRecentTicketsGroupKey)
                                     ?? (await _keyValueDatabase.GetValueAsync<BoolDatabaseEntry>(_settingShowRecentTicketsGroupKey))?.Value ?? false;

            // An existing GroupedProductList model from the currently published list is reused
            // below instead of being built again.
            GroupModelWithSubGroups recentTicketGrp = GroupPresentationList.FirstOrDefault(grp => grp.GroupType == ProductPresentationGroupType.GroupedProductList);


            // The currently published list still holds the old models until ReplaceAll after the
            // worker task.
            _fullGroupPresentationList.Clear();

            // create Group Model
            ProductPresentationConfig ppc = CoreApp.GetService<ProductPresentationConfig>() ?? new ProductPresentationConfig();
            if (_productPresentationGroupList != null && _productPresentationGroupList.Count > 0)
            {
               foreach (ProductPresentationGroup productPresentation in _productPresentationGroupList)
               {
                  GroupModelWithSubGroups groupModel = null;
                  if (productPresentation.Type == ProductPresentationGroupType.GroupedProductList && recentTicketGrp != null)
                  {
                     groupModel = recentTicketGrp;
                  }

                  bool needsAdd = false;
                  if (groupModel == null)
                  {
                     groupModel = new GroupModelWithSubGroups(CoreApp, ppc, productPresentation, new UITest.Shared.UITestAutomation.Id("Group_" + productPresentation.Title))
                     {
                        IsVertical = productPresentation.Type is ProductPresentationGroupType.BundleTicket or ProductPresentationGroupType.GroupedProductList || productPresentation.Priority == 1
                     };
                  }

                  // RecentTicket groups are added only when the setting is on, bundle groups only
                  // when the feature flag is on, and all other types always; a RecentTicket group
                  // with the setting off falls to the last branch, which excludes it, so it is
                  // skipped.
                  if ((productPresentation.Type == ProductPresentationGroupType.RecentTicket) & showRecentTickets)
                  {
                     needsAdd = true;
                  }
                  else if (productPresentation.Type == ProductPresentationGroupType.BundleTicket)
                  {
                     if (_featureFlags.ShowAvailableBundleTicketsInTicketShop)
                     {
                        needsAdd = true;
                     }
                  }
                  else if (productPresentation.Type != ProductPresentationGroupType.RecentTicket)
                  {
                     needsAdd = true;
                  }

                  if (needsAdd)
                  {
                     _fullGroupPresentationList.Add(groupModel);
                  }
               }
            }

            // A group is hidden only when both lists exist and are empty; if either is null, its
            // comparison with 0 is false and the group stays visible.
            _fullGroupPresentationList.Where(group => group.ProductList?.Count == 0 && group.ProductGroupRefTypes?.Count == 0).ToList().ForEach(group => { group.IsVisible = false; });
         });

         GroupPresentationList.ReplaceAll(_fullGroupPresentationList.Where(g => g.IsVisible).ToList());
         OnPropertyChanged(nameof(GroupPresentationList));

         // Finished is set only after the new list is published, so the groups become visible with
         // their content already in place.
         CurrentFilteredProductsLoadingState = FilteredProductsState.Finished;
      }

      protected override void BundleTicketsChanged(object sender, EventArgs e)
      {
         // Bundle ticket changes rebuild only the bundle group, from the service's current ticket
         // list.
         var tickets = BundleTicketService.GetBundleTickets();
         SpecialTicketsChanged(ProductPresentationGroupType.BundleTicket, tickets);
      }

      protected override async Task OnNotifyPresentationCompletedAsync()
      {
         // Products are loaded once per initialization, while notifications are refreshed on every
         // presentation; TrySetResult lets repeated presentations run without throwing.
         if (!_isInitalized)
         {
            _isInitalized = true;
            CurrentFilteredProductsLoadingState = FilteredProductsState.Loading;

            await LoadProductsFromDb();
            LoadProductsFromApi();
         }

         await UpdateUserNotifications();
         InitializationTcs.TrySetResult(true);
      }

      private async Task LoadProductsFromDb()
      {
         var loadResult = false;

         await Task.Run(async () =>
         {
            loadResult = await ProductService.LoadFilteredProductsFromDb();
            await RecentTicketService.GetRecentTicketsAsync();
         });

         // A failed database load shows Error only when no groups are displayed yet; for example,
         // a failure with 3 groups already shown keeps Finished and leaves those groups in place.
         CurrentFilteredProductsLoadingState = loadResult
            ? FilteredProductsState.Finished
            : GroupPresentations.Count < 1
               ? FilteredProductsState.Error
               : FilteredProductsState.Finished;

         // Groups are only rebuilt after a successful database load.
         if (loadResult)
         {
            await ReloadTicketShop();
         }
      }

      private void SpecialTicketsChanged<T>(ProductPresentationGroupType groupType, IEnumerable<Tuple<ProductGroupType, T>> tickets) where T : ISpecialTicket
      {
         // Nothing happens if no reload has run yet, the type is not in the presentation groups,
         // or its model was left out of the full list by the setting or feature flag.
         var productGroup = _productPresentationGroupList?.FirstOrDefault(ppg => ppg.Type == groupType);
         if (productGroup != null)
         {
            GroupModelWithSubGroups groupModel = _fullGroupPresentationList?.FirstOrDefault(
               g => g.GroupType == groupType);
            if (groupModel != null)
            {
               if (groupType == ProductPresentationGroupType.BundleTicket)
               {
                  groupModel.IsVertical = true;
               }

               // For a visible group the second term is true, so it stays visible; a hidden group
               // becomes visible only when tickets is non-empty, so a hidden group with zero
               // tickets stays hidden.
               groupModel.IsVisible = !groupModel.IsVisible && tickets.Any()
                                      || ((tickets.Any() || groupModel.IsVisible) && groupModel.IsVisible);
               groupModel.ReloadGroup();

               // The whole visible list is republished so the view picks up the changed group and
               // its visibility.
               GroupPresentationList.ReplaceAll(_fullGroupPresentationList.Where(g => g.IsVisible).ToList());
               OnPropertyChanged(nameof(GroupPresentationList));
            }
         }
      }
   }
}
