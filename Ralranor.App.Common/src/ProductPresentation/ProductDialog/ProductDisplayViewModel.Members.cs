/*
 * View model for the dialog that shows one product, lets the user set its parameters and then buy
 * it, activate it or add it to the cart. One of the Setup overloads records where the product came
 * from, and the first presentation fills the item's parameters once, then loads the pay method,
 * the favourite state and the discount line. Each parameter change goes through the product
 * service and back into ProductItem, whose setter moves the price listener to the new item and
 * refreshes every dependent label and button. Buying runs through a single command whose
 * InProgress flag locks the buy buttons and keeps the dialog open, and the cart subscription made
 * in the constructor is removed again on dismiss.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.ProductPresentation.Commands;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.ProductPresentation.ProductPresentation;
using Ralranor.App.Common.PurchaseLogic;
using Ralranor.App.Common.Services;
using Ralranor.App.Common.ShoppingCart;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Common.ViewModels.ShoppingCart;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Services.AuthenticationServices;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.UITest.Shared;
using IShoppingCart = Ralranor.App.Common.ShoppingCart.IShoppingCart;
using Text = Ralranor.App.Module.Ticketing.Text;

namespace Ralranor.App.Common.ProductPresentation.ProductDialog
{
    /// <summary>
    /// State, commands and setup of the product dialog; the flows behind the commands are in the
    /// other pieces of this class.
    /// </summary>
    public partial class ProductDisplayViewModel
    {
        /// <summary>
        /// May be null; every read goes through a null check or ?., and the button colours then
        /// fall back to the ButtonColorsModel defaults.
        /// </summary>
        private readonly ProductDisplayViewModelConfig _config;
        private readonly ICommonProductService _productService;
        private readonly IProductParameterCommands _productParameterCommands;
        private readonly IBundleTicketService _bundleTicketService;
        private readonly IPaymentHelper _paymentHelper;
        private readonly IFeatureFlags _featureFlags;
        private readonly IAccessControl _accessControl;
        private readonly DuplexPurchaseHelper _duplexPurchaseHelper;
        private readonly ITimeService _timeService;
        private readonly IShoppingCart _shoppingCart;
        private readonly ITicketingServiceApp _ticketingService;
        private readonly ILoginHelper _loginHelper;
        /// <summary>
        /// May be null, like _config; UpdateFavouriteStatus and FavouriteVisibility check both of
        /// them.
        /// </summary>
        private readonly IFavouriteTicketsService _favouriteTicketsService;
        /// <summary>
        /// Its InProgress flag feeds IsBuyingEnabled and BuyTicketCommandInProgress, and
        /// OnNotifyDismissAsync refuses to close while it is set.
        /// </summary>
        private readonly ICommand buyTicketCommand;
        /// <summary>
        /// Kept in a field so OnNotifyDismissAsync can remove the same delegate instance it added;
        /// a new lambda there would leave the handler attached.
        /// </summary>
        private readonly Action _cartChanged;

        /// <summary>
        /// Stays null when the dialog is opened from the cart; LoadProductParameters then passes
        /// the default group type and ProductImage has no group image to fall back to.
        /// </summary>
        private ProductGroupTypeModel _productGroupTypeModel;
        /// <summary>
        /// When null, LoadProductParameters, FillStartParameter and OnParametersChanged skip all
        /// group-based filling and option checks, and only validate the item.
        /// </summary>
        private ProductGroupType _productGroupType;
        private ProductPageVisitType _pageVisitType;
        /// <summary>
        /// Preset start station from the third Setup overload; when it is null, FillStartParameter
        /// asks for the user's location instead.
        /// </summary>
        private Station _station;
        /// <summary>
        /// False only in the cart Setup and wherever the second overload is called with false; when
        /// false, the start parameter keeps the item's own station.
        /// </summary>
        private bool _overrideStation;
        /// <summary>
        /// A favourite's options are not checked against the web API in OnParametersChanged.
        /// </summary>
        private bool _fromFavourite;
        /// <summary>
        /// Set only by the cart Setup; it turns off add-to-cart and the start-station fill.
        /// </summary>
        private bool _fromShoppingCart;
        /// <summary>
        /// True only for a bundle ticket that is already bought; together with a feature flag it
        /// keeps its options from being checked against the web API.
        /// </summary>
        private bool _fromActiveBundleTicket;
        /// <summary>
        /// Makes sure LoadProductParameters runs only on the first presentation, so presenting the
        /// dialog again does not add the parameters a second time or overwrite the user's choices.
        /// </summary>
        private bool _parametersLoaded;
        /// <summary>
        /// Backing field for KeepCurrentTimeUpToDate; the StartKeepCurrentTime loop reads it once a
        /// second and ends the first time it finds it false.
        /// </summary>
        private bool _keepCurrentTimeUpToDate;
        private ShoppingCartViewModel _shoppingCartViewModel;
        private EntitlementsUpdateResult bundleTicketUpdateResult;
        /// <summary>
        /// Set only when a purchase ends without an error, so a failed attempt leaves the earlier
        /// value in place.
        /// </summary>
        private PurchaseResult purchaseResult;
        private bool bundleTicketsActivation;

        public ProductDisplayViewModel(ICoreApp coreApp,
            ICommonProductService productService,
            IProductParameterCommands productParameterCommands,
            IBundleTicketService bundleTicketService,
            IPaymentHelper paymentHelper,
            IFeatureFlags featureFlags,
            IAccessControl accessControl,
            DuplexPurchaseHelper duplexPurchaseHelper,
            ITimeService timeService,
            IShoppingCart shoppingCart,
            ITicketingServiceApp ticketingService,
            ILoginHelper loginHelper)
            : base(coreApp)
        {
            _productService = productService;
            _productParameterCommands = productParameterCommands;
            _bundleTicketService = bundleTicketService;
            _paymentHelper = paymentHelper;
            _featureFlags = featureFlags;
            _accessControl = accessControl;
            _duplexPurchaseHelper = duplexPurchaseHelper;
            _timeService = timeService;
            _shoppingCart = shoppingCart;
            _ticketingService = ticketingService;
            _loginHelper = loginHelper;
            // The config and the favourites are optional: without them the favourite button does
            // nothing (see OnFavouriteButtonCommand).
            _config = coreApp.GetService<ProductDisplayViewModelConfig>();
            _favouriteTicketsService = coreApp.GetService<IFavouriteTicketsService>();

            // The ticket info starts closed, which matches the closed icon set just below, and the
            // discount line stays hidden until UpdateTicketDiscountInformation finds a text.
            TicketInfoVisibility = VisibilityState.Collapsed;
            CurrentTicketInfoImage = TicketInfoIconClosedId;
            TicketDiscountInformationVisibility = VisibilityState.Collapsed;
            TicketDiscountInformationImageVisibility = VisibilityState.Collapsed;
            TicketDiscountInformationTextColor = CommonColor.ProductDisplayTicketDiscountInformationContent;
            TicketDiscountInformationBackgroundColor = CommonColor.ProductDisplayTicketDiscountInformationBackground;
            // Without a config, the favourite image is null and the button is hidden through
            // FavouriteVisibility.
            CurrentFavouriteImage = _config?.FavouriteImage;
            CurrentFavouriteImageColor = CommonColor.ProductDisplayFavouriteImage;
            FavouriteHint = Text.ICON_ADD_FAVOURITE_HINT;

            BackImage = CommonImageRessource.ICON_NAV_CLOSE;
            // Closing only asks the presenter to dismiss this dialog; the decision to allow it is
            // made in OnNotifyDismissAsync.
            BackCommand = new AsyncCommand(this, async () => await Presenter.DismissDialogAsync(this));

            // The command parameter, which is the item from BuyTicket or the value the view binds,
            // is passed on unchanged to ExecuteBuyTicketAsync.
            buyTicketCommand = new AsyncCommand(this, async (command, param) => await ExecuteBuyTicketAsync(param));
            buyTicketCommand.HasTrackablePreCheckConditions = true;
            // Runs after every buy attempt, also after the early returns, so the buying state is
            // refreshed and a successful purchase or activation leads on to the ticket.
            buyTicketCommand.AfterExecuteTasks.Add(DismissOnProductSelectSync);

            // A copy goes into the cart, so later changes in the dialog leave the cart's entry as it was.
            AddItemToShoppingCartCommand = new AsyncCommand(this, async () => await AddItemToShoppingCart(ProductItem.CreateCopy(CoreApp)));
            ChangePayMethodCommand = new AsyncCommand(this, ChangePaymentMethodAsync);
            ParameterSelectionCommand = new AsyncCommand(this, async (command, param) => await SelectedParameterValueChanged(param));
            AdditionalParameterCommand = new AsyncCommand(this, async (command, param) => await FillStartParameterAsync(param));
            OpenTermsInfoCommand = new ActionCommand(this, OnTermsClicked);
            FavouriteCommand = new ActionCommand(this, OnFavouriteButtonCommand);
            ShoppingCartCommand = new AsyncCommand(this, OnShoppingCartButtonClicked);
            // The add and subtract commands change the count by one step each; ChangeEntitlements
            // keeps the result between 1 and the entitlements left.
            AddActivationCommand = new ActionCommand(this, () => ChangeEntitlements(1));
            SubtractActivationCommand = new ActionCommand(this, () => ChangeEntitlements(-1));
            // Each call flips the info panel and its icon; TicketInfoIconHint is computed from the
            // panel's visibility, so its change is raised by hand.
            SwitchInfoVisibility = new ActionCommand(this, () =>
            {
                // Any state other than Visible counts as closed, so a click then opens the panel.
                var open = TicketInfoVisibility != VisibilityState.Visible;
                TicketInfoVisibility = open ? VisibilityState.Visible : VisibilityState.Collapsed;
                CurrentTicketInfoImage = open ? TicketInfoIconOpenId : TicketInfoIconClosedId;
                OnPropertyChanged(nameof(TicketInfoIconHint));
            });

            // A change to the cart can show or hide the cart icon and turn add-to-cart on or off,
            // because both read from _shoppingCart.
            _cartChanged = () => OnManyPropertiesChanged(nameof(ShoppingCartVisibility), nameof(IsAddToCartEnabled));
            _shoppingCart.ItemsChanged += _cartChanged;
        }

        #region Setup

        /// <summary>
        /// Entry point for an item opened from the cart: the group type is looked up from the
        /// item's own ids, and the station is never overridden, so the parameters the cart entry
        /// holds are kept.
        /// </summary>
        public void Setup(ProductItem productItem, ShoppingCartViewModel shoppingCartVm)
        {
            _fromShoppingCart = true;
            _shoppingCartViewModel = shoppingCartVm;
            _overrideStation = false;
            // A null result leaves _productGroupType null, and the later loading then only
            // validates the item.
            _productGroupType = _productService.FindProductGroupType(productItem.ProductGroupId, productItem.TariffId, productItem.TariffVersion);
            // These are null unless the cart entry was found through a relation.
            WebApiProducts = productItem.ProductRelationContainer?.PricedProducts;
            ProductItem = productItem;
            Title = productItem.Title;
        }

        /// <summary>
        /// Entry point for a product group, optionally with an item that already exists; the flags
        /// set here decide later how LoadProductParameters and OnParametersChanged treat that item.
        /// </summary>
        public void Setup(ProductGroupTypeModel productGroupTypeModel, ProductItem productItem, bool overrideStation = true,
            bool fromFavourite = false, ProductPageVisitType pageVisitType = ProductPageVisitType.Default)
        {
            _productGroupTypeModel = productGroupTypeModel;
            _productGroupType = productGroupTypeModel.ProductGroupRefType;
            _overrideStation = overrideStation;
            _fromFavourite = fromFavourite;
            _pageVisitType = pageVisitType;
            // A bought bundle ticket with entitlements left is activated from here, not bought: a
            // bundle ticket is looked up among the bought ones (as a parameter change does).
            if (productItem?.IsBundleTicket == true)
            {
                productItem = _bundleTicketService.ReEvaluateBundleTicket(productItem);
            }

            // Uses the item as ReEvaluateBundleTicket returned it, so this flag reflects the
            // bought copy if one was found.
            _fromActiveBundleTicket = productItem?.IsBundleTicket == true && productItem.AlreadyBought;
            Title = productGroupTypeModel.ProductName;

            // The item exists right after Setup so callers can read and change it before the
            // dialog is shown; its parameters are filled when the presentation completes.
            ProductItem = productItem ?? new ProductItem(_productGroupType.Id,
                _productService.GetProductNameEnum(_productGroupType.Id, productGroupTypeModel.TariffId, productGroupTypeModel.TariffVersion),
                _productService.GetProductSmallImage(_productGroupType.Id, productGroupTypeModel.TariffId, productGroupTypeModel.TariffVersion))
            {
                TariffId = productGroupTypeModel.TariffId,
                TariffVersion = productGroupTypeModel.TariffVersion,
                Title = productGroupTypeModel.ProductName,
            };
        }

        /// <summary>
        /// Always overrides the station and never marks the item as a favourite; the station is
        /// stored after the delegated Setup and is only read when the presentation completes, so
        /// this order has no effect.
        /// </summary>
        public void Setup(ProductGroupTypeModel item, ProductPageVisitType pageVisitType = ProductPageVisitType.Default, Station station = null)
        {
            Setup(item, item.ProductItem, true, false, pageVisitType);
            _station = station;
        }

        /// <summary>
        /// Called on every presentation; only the parameter loading is limited to the first call,
        /// while the pay method, the favourite state and the discount line are refreshed each time.
        /// </summary>
        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            if (!_parametersLoaded)
            {
                _parametersLoaded = true;
                await LoadProductParameters();
            }

            // Clearing the pay method when there is no logged-in user stops
            // LoadSelectedPayMethodAsync from returning early with a pay method left from an
            // earlier session, so it loads again.
            if (_ticketingService.Session?.User == null)
            {
                CurrentPayMethod = null;
            }

            await LoadSelectedPayMethodAsync();
            await UpdateFavouriteStatus();
            UpdateTicketDiscountInformation();
            // The base call comes last, after all state shown by the dialog has been set.
            await base.OnNotifyPresentationCompletedAsync();
        }

        /// <summary>
        /// Returning false keeps the dialog open; the clean-up below only runs when the dialog is
        /// really closing.
        /// </summary>
        protected override Task<bool> OnNotifyDismissAsync()
        {
            // A running purchase keeps the dialog open.
            if (buyTicketCommand.InProgress)
            {
                return Task.FromResult(false);
            }

            // Setting this to false ends the begin-time loop within a second.
            KeepCurrentTimeUpToDate = false;
            // Removing the handler means the cart no longer holds a reference to this view model
            // after the dialog closes.
            _shoppingCart.ItemsChanged -= _cartChanged;
            return base.OnNotifyDismissAsync();
        }

        /// <summary>
        /// A new item gets its parameters from its product group; an item that already has some
        /// (from the cart, a favourite, the history or a bought bundle ticket, which hold what
        /// their sale names) keeps its choices and gets the group's others (such as the begin),
        /// filled on a copy. The start station is filled unless the caller keeps the item's own,
        /// then the options and the price are worked out.
        /// </summary>
        private async Task LoadProductParameters()
        {
            if (_productGroupType != null)
            {
                // Filling a copy leaves the item's own values untouched; only parameter types the
                // item lacks are taken from the copy. For example, if the item has Start and Zone
                // and the filler returns Start, Zone and Begin, only Begin is added.
                var filledItem = ProductItem.Parameters.Any() ? ProductItem.CreateCopy(CoreApp) : ProductItem;
                var parameters = await _productService.FillProductParameters(_productGroupType, filledItem,
                    _productGroupTypeModel?.GroupType ?? default, WebApiProducts);
                // A null result is treated as an empty list, so nothing is added.
                foreach (var parameter in (parameters ?? Enumerable.Empty<ProductParameterApp>()).Where(p => ProductItem.Parameters.All(own => own.Type != p.Type)))
                {
                    ProductItem.AddParameter(parameter);
                }

                // Assigning through the setter moves the price listener to whatever item
                // CheckForBundleTicket returns.
                ProductItem = _productService.CheckForBundleTicket(_productGroupType, ProductItem);
            }

            // A cart item keeps its start station even when overriding is asked for.
            if (_overrideStation && !_fromShoppingCart)
            {
                await FillStartParameter(RequestState.Implicit);
            }

            // Runs even when no group type was found, so the item is still validated and its
            // parameter list is built.
            await OnParametersChanged();
        }

        /// <summary>
        /// Puts the preset station, or else the station nearest to the user, into the start
        /// parameter.
        /// </summary>
        private async Task FillStartParameter(RequestState requestState)
        {
            // Without a start parameter or a group type there is nothing to fill, and the item
            // stays as it is.
            var startParameter = ProductItem?.Parameters.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.Start);
            if (startParameter == null || _productGroupType == null)
            {
                return;
            }

            ILocation location = null;
            // The user's location is asked for only when no station was preset; with a preset
            // station, its Ident, Name and Ifopt are passed instead and location stays null.
            if (_station == null)
            {
                var locationProvider = CoreApp.GetService<ILocationProvider>();
                // Without a location provider the service gets neither a location nor a station.
                if (locationProvider != null)
                {
                    location = await locationProvider.GetUserLocationAsync(requestState);
                }
            }

            var startValue = await _productService.CreateStationParameterAsync(_productGroupType, startParameter,
                ProductItem.TariffId, ProductItem.TariffVersion, location, _station?.Ident, null, _station?.Name,
                _station?.Ifopt, null, WebApiProducts);

            // A null value leaves the start parameter and the item unchanged and skips the
            // validation.
            if (startValue != null)
            {
                startParameter.SelectedValue = startValue;
                ProductItem.AddParameter(startParameter);
                // Validating again lets the price and the options reflect the new start station.
                ProductItem = await _productService.Validate(ProductItem, WebApiProducts);
            }
        }

        #endregion

        #region Product

        /// <summary>
        /// Raises the change for every dependent property on each assignment, even when the same
        /// item comes back, because the services change the item in place.
        /// </summary>
        public ProductItem ProductItem
        {
            get => Get<ProductItem>();
            // The services change the item in place and hand the same item back, so what the
            // dialog shows of it is told on every assignment, and when a choice made in a
            // parameter's own dialog prices the item again.
            private set
            {
                // The handler is removed from the old item before it is added to the new one, so
                // assigning the same item leaves exactly one handler, and a replaced item no
                // longer refreshes the buttons.
                if (Get<ProductItem>() is ProductItem previous)
                {
                    previous.PropertyChanged -= OnProductItemPriced;
                }

                if (value != null)
                {
                    value.PropertyChanged += OnProductItemPriced;
                }

                Set(value);
                OnManyPropertiesChanged(nameof(IsBuyingEnabled), nameof(IsAddToCartEnabled),
                    nameof(BuyTicketButtonLabel), nameof(IsTicketAddEnabled), nameof(IsTicketSubtractEnabled), nameof(ActivatedTickets),
                    nameof(TicketInfoHint), nameof(ProductImage), nameof(TermsInfoVisibility));
            }
        }

        /// <summary>
        /// Only a change in price or in whether the item can be bought or activated changes the
        /// buttons; other property changes on the item are ignored.
        /// </summary>
        private void OnProductItemPriced(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ProductItem.Price) || e.PropertyName == nameof(ProductItem.CanBeBoughtOrActivated))
            {
                OnManyPropertiesChanged(nameof(IsBuyingEnabled), nameof(IsAddToCartEnabled), nameof(BuyTicketButtonLabel));
            }
        }

        /// <summary>
        /// Passed on to every product-service call; when it is not null, AddItemToShoppingCart
        /// creates a relational cart entry that keeps these products.
        /// </summary>
        public IEnumerable<PricedProduct> WebApiProducts { get; set; }

        /// <summary>
        /// Replaced by a new data source on every OnParametersChanged instead of being updated in
        /// place.
        /// </summary>
        public IDataSource<IProductParameterApp> Parameters
        {
            get => Get<IDataSource<IProductParameterApp>>();
            set => Set(value);
        }

        /// <summary>
        /// Works out the allowed options and the price again and shows the item's parameters.
        /// </summary>
        public async Task OnParametersChanged()
        {
            // Does nothing until one of the Setup overloads has given an item.
            if (ProductItem == null)
            {
                return;
            }

            if (_productGroupType != null)
            {
                // Options of a favourite, or of an active bundle ticket whose options are locked,
                // are not checked against the web API.
                var useWebApi = !_fromFavourite && !(_fromActiveBundleTicket && _featureFlags.ProductParametersNotChangeableOnActiveBundleTicket);
                // Each service result goes back through the setter, so the listener and the
                // dependent properties follow the item that is returned.
                ProductItem = await _productService.EnableProductParameters(ProductItem, _productGroupType, useWebApi, WebApiProducts);
                ProductItem.TicketInfo = _productService.FindTicketInfo(_productGroupType, ProductItem);
            }

            // Validation runs even without a group type, so the price and the buyable state are
            // worked out for every item.
            ProductItem = await _productService.Validate(ProductItem, WebApiProducts);
            // A new list copied from the item's current parameters, so the view gets a fresh set
            // of rows.
            Parameters = new InMemoryDataSource<IProductParameterApp>(ProductItem.Parameters.Cast<IProductParameterApp>().ToList());

            // Starts the once-a-second time loop only when the begin parameter has "now" selected;
            // otherwise it stops the loop.
            KeepCurrentTimeUpToDate = ProductItem.GetParameter(ParamOnScreenTypeType.Begin) is BeginParameter begin && begin.DateTimeNowSelected;
            // Several of these were already raised by the setter; raising them again after
            // Parameters and the time flag are set keeps the buttons in line with the final state.
            OnManyPropertiesChanged(nameof(IsBuyingEnabled), nameof(IsAddToCartEnabled), nameof(BuyTicketButtonLabel),
                nameof(TicketInfoHint), nameof(IsTicketAddEnabled), nameof(IsTicketSubtractEnabled), nameof(ActivatedTickets));
        }

        /// <summary>
        /// Changes the number of entitlements to activate at once, within 1 and the entitlements
        /// left.
        /// </summary>
        private void ChangeEntitlements(int change)
        {
            // The change is applied only when the result stays between 1 and EntitlementsLeft:
            // with 3 left and 3 chosen, +1 gives 4 and is ignored; with 1 chosen, -1 gives 0 and
            // is ignored.
            var entitlements = ProductItem.Entitlements + change;
            if (entitlements >= 1 && entitlements <= ProductItem.EntitlementsLeft)
            {
                ProductItem.Entitlements = entitlements;
            }

            // Raised even when the count did not change, so the buttons always match the current
            // state.
            OnManyPropertiesChanged(nameof(ActivatedTickets), nameof(IsTicketAddEnabled), nameof(IsTicketSubtractEnabled));
        }

        /// <summary>
        /// Uses the same bounds as ChangeEntitlements, so the plus button is off exactly when a
        /// step up would be refused.
        /// </summary>
        public bool IsTicketAddEnabled => ProductItem != null && ProductItem.Entitlements < ProductItem.EntitlementsLeft;

        public bool IsTicketSubtractEnabled => ProductItem != null && ProductItem.Entitlements > 1;

        /// <summary>
        /// Empty when there is no item, so the label never shows null.
        /// </summary>
        public string ActivatedTickets => ProductItem?.Entitlements.ToString() ?? "";

        public string StripesTicketInfo
        {
            get => Get<string>();
            set => Set(value);
        }

        public bool KeepCurrentTimeUpToDate
        {
            get => _keepCurrentTimeUpToDate;
            set
            {
                // Only a change from false to true starts the loop, so setting true again does not
                // start a second loop.
                if (_keepCurrentTimeUpToDate != value)
                {
                    _keepCurrentTimeUpToDate = value;
                    if (value)
                    {
                        StartKeepCurrentTime();
                    }
                }
            }
        }

        /// <summary>
        /// While the dialog shows a begin date chosen as "now", a begin date that has passed moves
        /// on to the current server time once a second.
        /// </summary>
        private async void StartKeepCurrentTime()
        {
            while (_keepCurrentTimeUpToDate)
            {
                // The first check runs one second after the loop starts, not at once.
                await Task.Delay(1000);
                // A begin date is moved only when the parameter allows a selection (MaxCount above
                // 0) and the chosen date is already behind the server time.
                if (ProductItem?.GetParameter(ParamOnScreenTypeType.Begin) is BeginParameter begin
                    && begin.MaxCount > 0 && begin.SelectedDate < _timeService.CurrentServerTime)
                {
                    begin.SelectedDate = _timeService.CurrentServerTime;
                    // The moved date is marked as not chosen by the user.
                    begin.UserSelection = false;
                }
            }
        }

        #endregion

        #region Cart and buying

        public async Task AddItemToShoppingCart(ProductItem productItem)
        {
            // Items found through a relation keep the priced products they were found with.
            ShoppingCartItem cartItem = WebApiProducts != null
                ? new RelationalShoppingCartItem(Guid.NewGuid(), WebApiProducts)
                : new ShoppingCartItem(Guid.NewGuid());
            cartItem.ProductItem = productItem;
            _shoppingCart.AddItem(cartItem);

            // When the dialog was opened from the cart, the cart view is refilled so it shows the
            // new entry.
            if (_shoppingCartViewModel != null)
            {
                await _shoppingCartViewModel.FillShoppingCart();
            }

            // Raised here directly, as well as through the cart's change event, so the icon and
            // the button update after the add.
            OnManyPropertiesChanged(nameof(ShoppingCartVisibility), nameof(IsAddToCartEnabled));
        }

        /// <summary>
        /// Goes through the command so that InProgress, the button locking and AfterExecuteTasks
        /// apply just as they do for a button press.
        /// </summary>
        public Task BuyTicket(ProductItem productItem)
        {
            return buyTicketCommand.Execute(productItem);
        }

        /// <summary>
        /// Buys the product with the current pay method. Without a pay method one is created first
        /// and the user buys again; a purchase that failed on a bad connection is tried once more.
        /// </summary>
        private async Task BuyTicketAsync(object paymentData)
        {
            // With no pay method the user is sent to create one; passing true reloads it even
            // though an entry is already shown, and nothing is bought on this call.
            if (CurrentPayMethod?.WebApiPayMethod == null)
            {
                await _paymentHelper.CreateNewPayMethod(PayMethodsViewModelInitType.DismissAfterSelectPayMethodSync);
                await LoadSelectedPayMethodAsync(true);
                return;
            }

            // A fresh purchase command is taken for each attempt and set up with the current item
            // and pay method.
            var purchase = CoreApp.GetService<IPurchaseCommand>();
            purchase.Setup(ProductItem, CurrentPayMethod.WebApiPayMethod, false, paymentData);
            await purchase.Execute();

            // Only this one error leads to a single second attempt, whose third setup argument is
            // true; any other error, or a second failure, ends here.
            if (purchase.PurchaseResult.HasError && purchase.PurchaseResult.Error == PurchaseError.RetryWithBadInternetConnection)
            {
                purchase = CoreApp.GetService<IPurchaseCommand>();
                purchase.Setup(ProductItem, CurrentPayMethod.WebApiPayMethod, true, paymentData);
                await purchase.Execute();
            }

            // The result is kept only on success; a failed attempt does not overwrite
            // purchaseResult.
            if (!purchase.PurchaseResult.HasError)
            {
                purchaseResult = purchase.PurchaseResult;
            }
        }

        public ICommand BuyTicketCommand => buyTicketCommand;

        public ICommand AddItemToShoppingCartCommand { get; }

        public ICommand AddActivationCommand { get; }

        public ICommand SubtractActivationCommand { get; }

        public ICommand ChangePayMethodCommand { get; }

        public ICommand AdditionalParameterCommand { get; }

        public ICommand ParameterSelectionCommand { get; }

        public ICommand OpenTermsInfoCommand { get; }

        public ICommand FavouriteCommand { get; }

        public ICommand ShoppingCartCommand { get; }

        public ICommand SwitchInfoVisibility { get; }

        public ICommand BackCommand { get; }

        public IImage BackImage
        {
            get => Get<IImage>();
            set => Set(value);
        }

        public bool BackImageHidden
        {
            get => Get<bool>();
            set => Set(value);
        }

        /// <summary>
        /// False while no item is set or while a purchase is running, so a second buy cannot start
        /// during the first.
        /// </summary>
        public bool IsBuyingEnabled => ProductItem?.CanBeBoughtOrActivated == true && !buyTicketCommand.InProgress;

        /// <summary>
        /// The ProductItem reads after IsBuyingEnabled cannot be null, because that check is false
        /// for a null item and the &amp;&amp; stops there.
        /// </summary>
        public bool IsAddToCartEnabled => IsBuyingEnabled && ProductItem.AddToShoppingCartAvailable && !ProductItem.AlreadyBought
                                          && _shoppingCart.IsAddingEnabled && !_fromShoppingCart;

        public VisibilityState BuyTicketCommandInProgress => buyTicketCommand.InProgress ? VisibilityState.Visible : VisibilityState.Collapsed;

        /// <summary>
        /// Checked in order: an already bought bundle is only activated, a stripes ticket shows use
        /// or buy-and-use depending on its credit stock, and anything else shows the buy label.
        /// </summary>
        public string BuyTicketButtonLabel
        {
            get
            {
                if (ProductItem == null)
                {
                    return "";
                }

                if (ProductItem.IsBundleTicket && ProductItem.AlreadyBought)
                {
                    return GetResString(Text.BUNDLE_TICKETS_ACTIVATE);
                }

                if (ProductItem.IsStripesTicket)
                {
                    return GetResString(ProductItem.EnoughCreditStockAvailable ? Text.USE_STRIPES : Text.BUY_AND_USE_STRIPES);
                }

                // A bundle not bought yet is bought at its price, as any other product.
                var buyNow = GetResString(ProductItem.IsBundleTicket ? Text.BUNDLE_TICKETS_BUY_AND_ACTIVATE : Text.BUY_NOW_SINGLE_ITEM);
                // A price of 0 shows the bare label; any other price shows PriceString, a spaced
                // dash and then the label.
                return ProductItem.Price == 0 ? buyNow : ProductItem.PriceString + " - " + buyNow;
            }
        }

        public ITextResource CartLabel => Text.ADD_TO_CART;

        public ITextResource ActivationLabel => Text.ACTIVATION;

        public ITextResource ActivationDescriptionLabel => Text.BUNDLE_TICKETS_ACTIVATION_DESCRIPTION;

        public ITextResource TermsInfoText => Text.TERMS_BUYING_INFO;

        /// <summary>
        /// The buying terms are shown for everything except a product that is already bought,
        /// because that is only activated.
        /// </summary>
        public VisibilityState TermsInfoVisibility => ProductItem?.AlreadyBought == true ? VisibilityState.Collapsed : VisibilityState.Visible;

        /// <summary>
        /// These colour properties read from the config and fall back to the built-in
        /// ButtonColorsModel values when the config or its entry is null.
        /// </summary>
        public ButtonColorsModel BuyButtonColors => _config?.BuyButtonColors ?? ButtonColorsModel.BUY_ACTION;

        public ButtonColorsModel BuyButtonColorsRelational => _config?.BuyButtonColorsRelational ?? ButtonColorsModel.BUY_ACTION;

        public ButtonColorsModel CartButtonColors => _config?.CartButtonColors ?? ButtonColorsModel.ADD_TO_CART_ACTION;

        public ButtonColorsModel CartButtonColorsRelational => _config?.CartButtonColorsRelational ?? ButtonColorsModel.ADD_TO_CART_ACTION_RELATIONAL;

        public ButtonColorsModel TicketPlusColors => _config?.TicketPlusColors ?? ButtonColorsModel.BUY_ACTION;

        public ButtonColorsModel TicketMinusColors => _config?.TicketMinusColors ?? ButtonColorsModel.BUY_ACTION;

        /// <summary>
        /// Uses the item's own image first and the group's image second; from the cart with no item
        /// image it is null.
        /// </summary>
        public IImage ProductImage => ProductItem?.SmallImage ?? _productGroupTypeModel?.Image;

        public IImage AddCartButtonImg => CommonImageRessource.ICON_ADD_TO_CART;

        public IImage ShoppingCartIconId => CommonImageRessource.ICON_NAV_CART;

        public IImage ShoppingCartImage => CommonImageRessource.ICON_NAV_CART;

        public IImage TicketAmountMinusImage => CommonImageRessource.ICON_TICKET_AMOUNT_MINUS;

        public IImage TicketAmountPlusImage => CommonImageRessource.ICON_TICKET_AMOUNT_PLUS;

        public ITextResource TicketAmountMinusImageHint => Text.TICKET_AMOUNT_MINUS_BUNDLE_TICKET_HINT;

        public ITextResource TicketAmountPlusImageHint => Text.TICKET_AMOUNT_PLUS_BUNDLE_TICKET_HINT;

        public IColor ShoppingCartImageColor => CommonColor.ProductDisplayShoppingCartImage;

        public IColor BackButtonColor => CommonColor.ProductDisplayBackButton;

        /// <summary>
        /// The cart icon shows only while the cart holds at least one entry.
        /// </summary>
        public VisibilityState ShoppingCartVisibility => _shoppingCart.Count > 0 ? VisibilityState.Visible : VisibilityState.Collapsed;

        public string TicketAmountMinusButtonTestAutomationId => (string)UITestAutomation.ProductDisplayView.TicketAmountMinusButtonTestAutomationId;

        public string TicketAmountPlusButtonTestAutomationId => (string)UITestAutomation.ProductDisplayView.TicketAmountPlusButtonTestAutomationId;

        public string BuyButtonTestAutomationId => (string)UITestAutomation.ProductDisplayView.BuyButtonTestAutomationId;

        public string CloseButtonTestAutomationId => (string)UITestAutomation.ProductDisplayView.CloseButtonTestAutomationId;

        public string InfoWidgetTestAutomationId => (string)UITestAutomation.ProductDisplayView.InfoWidgetTestAutomationId;

        public string AddCartButtonTestAutomationId => (string)UITestAutomation.ProductDisplayView.AddCartButtonTestAutomationId;

        public string TicketDiscountInformationTestAutomationId => (string)UITestAutomation.ProductDisplayView.TicketDiscountInformationTestAutomationId;

        #endregion

        #region Pay method

        /// <summary>
        /// One assignment also refreshes the visibility, the label and the card-type text that are
        /// derived from it.
        /// </summary>
        public PayMethodModel CurrentPayMethod
        {
            get => Get<PayMethodModel>();
            set => SetAndNotifyMany(value, nameof(CurrentPayMethod), nameof(CurrentPayMethodVisibility),
                nameof(CurrentPayMethodLabel), nameof(ChargeCardTypeString));
        }

        // The row shows only a pay method the labels can name: the stored favourite of an account
        // without any (PaymentHelper keeps an empty entry once it is deleted) has no web API pay method.
        public VisibilityState CurrentPayMethodVisibility => CurrentPayMethod?.WebApiPayMethod != null ? VisibilityState.Visible : VisibilityState.Collapsed;

        /// <summary>
        /// The format text gets the card type's text and the holder as its two arguments; with no
        /// web API pay method the label is empty.
        /// </summary>
        public string CurrentPayMethodLabel => CurrentPayMethod?.WebApiPayMethod == null
            ? ""
            : string.Format(GetResString(Text.INCLUSIVE_SALES_TAX_PAY_WITH),
                GetResString(PaymentChargeCardTypeConverter.ConvertToText(CurrentPayMethod.WebApiPayMethod)),
                CurrentPayMethod.WebApiPayMethod.Holder);

        public string ChargeCardTypeString => CurrentPayMethod?.WebApiPayMethod == null
            ? ""
            : GetResString(PaymentChargeCardTypeConverter.ConvertToText(CurrentPayMethod.WebApiPayMethod));

        public ITextResource PaymentMethodDescription => Text.PAYMENT_METHOD;

        public IImage EditImage => CommonImageRessource.ICON_NAV_EDIT;

        public IColor PayMethodEditImageColor => CommonColor.ProductDisplayPaymentPayMethod;

        /// <summary>
        /// Shows the stored favourite pay method at once and then the one the server holds. A pay
        /// method already shown is kept unless ignorAlreadyLoaded is set.
        /// </summary>
        public async Task LoadSelectedPayMethodAsync(bool ignorAlreadyLoaded = false)
        {
            // A pay method already shown is kept unless the caller forces a reload, as
            // BuyTicketAsync does after a new one is created.
            if (CurrentPayMethod != null && !ignorAlreadyLoaded)
            {
                return;
            }

            // The stored pay method shows at once; whatever the server call returns then replaces
            // it, including null.
            CurrentPayMethod = await _paymentHelper.GetFavoritePayMethodOfflineAsync();
            CurrentPayMethod = await _paymentHelper.GetFavoritePayMethodAsync();
        }

        #endregion

        #region Favourite, ticket info and discount

        public IImage CurrentFavouriteImage
        {
            get => Get<IImage>();
            set => Set(value);
        }

        public IColor CurrentFavouriteImageColor
        {
            get => Get<IColor>();
            set => Set(value);
        }

        public ITextResource FavouriteHint
        {
            get => Get<ITextResource>();
            private set => Set(value);
        }

        /// <summary>
        /// The favourite button shows only when both the favourites service and the config are
        /// present, the same check UpdateFavouriteStatus makes.
        /// </summary>
        public VisibilityState FavouriteVisibility => _favouriteTicketsService != null && _config != null
            ? VisibilityState.Visible
            : VisibilityState.Collapsed;

        /// <summary>
        /// Shows whether the product is one of the favourites.
        /// </summary>
        public async Task UpdateFavouriteStatus()
        {
            // With no service, no config or no item, the image and hint keep their previous
            // values.
            if (_favouriteTicketsService == null || _config == null || ProductItem == null)
            {
                return;
            }

            // Only whether the product is a favourite is used; the second value of the result is
            // ignored.
            var (isFavourite, _) = await _favouriteTicketsService.CheckIfProductIsAlreadyFavourite(ProductItem);
            CurrentFavouriteImage = isFavourite ? _config.FavouriteImageActive : _config.FavouriteImage;
            CurrentFavouriteImageColor = isFavourite ? CommonColor.ProductDisplayFavouriteImageActive : CommonColor.ProductDisplayFavouriteImage;
            FavouriteHint = isFavourite ? Text.ICON_REMOVE_FAVOURITE_HINT : Text.ICON_ADD_FAVOURITE_HINT;
        }

        public IImage TicketInfoIconClosedId => CommonImageRessource.ICON_TICKETINFO_CLOSE;

        public IImage TicketInfoIconOpenId => CommonImageRessource.ICON_TICKETINFO_OPEN;

        public IImage CurrentTicketInfoImage
        {
            get => Get<IImage>();
            set => Set(value);
        }

        public IColor TicketInfoIconColor => CommonColor.ProductDisplayTicketInfoIcon;

        /// <summary>
        /// Computed from TicketInfoVisibility, so the toggle command raises its change by hand.
        /// </summary>
        public ITextResource TicketInfoIconHint => TicketInfoVisibility == VisibilityState.Visible ? Text.TICKETINFO_OPENED_HINT : Text.TICKETINFO_CLOSED_HINT;

        /// <summary>
        /// Filled in OnParametersChanged and refreshed through the ProductItem and
        /// OnParametersChanged notifications.
        /// </summary>
        public ITextResource TicketInfoHint => ProductItem?.TicketInfo;

        public ITextResource TicketInfoHeader => Text.TICKET_INFORMATION;

        public VisibilityState TicketInfoVisibility
        {
            get => Get<VisibilityState>();
            set => Set(value);
        }

        /// <summary>
        /// Setting this does not show or hide the line; UpdateTicketDiscountInformation has to be
        /// called after it.
        /// </summary>
        public string TicketDiscountInformation
        {
            get => Get<string>();
            set => Set(value);
        }

        public IImage TicketDiscountInformationImage => CommonImageRessource.ICON_PAYMENTS_GOOGLE_PAY;

        public VisibilityState TicketDiscountInformationVisibility
        {
            get => Get<VisibilityState>();
            set => Set(value);
        }

        public VisibilityState TicketDiscountInformationImageVisibility
        {
            get => Get<VisibilityState>();
            set => Set(value);
        }

        public IColor TicketDiscountInformationTextColor
        {
            get => Get<IColor>();
            set => Set(value);
        }

        public IColor TicketDiscountInformationBackgroundColor
        {
            get => Get<IColor>();
            set => Set(value);
        }

        /// <summary>
        /// The discount line shows only while a discount text is set.
        /// </summary>
        public void UpdateTicketDiscountInformation()
        {
            // Null, empty or whitespace-only text hides the line, and the text and its image
            // always share the same visibility.
            var visibility = string.IsNullOrWhiteSpace(TicketDiscountInformation) ? VisibilityState.Collapsed : VisibilityState.Visible;
            TicketDiscountInformationVisibility = visibility;
            TicketDiscountInformationImageVisibility = visibility;
        }

        #endregion
    }
}
