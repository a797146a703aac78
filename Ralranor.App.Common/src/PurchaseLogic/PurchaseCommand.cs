/*
 * Buys either a single product or a whole shopping cart and then shows the outcome to the user.
 * Setup stores the item, pay method and options, and it has to run before the command executes,
 * because execution reads those fields. OnExecute authenticates first. It then runs the local
 * Execute function, either inside its own progress command or inside a command the caller
 * supplied. Execute fills the PurchaseResult and ProductItem properties and some captured locals.
 * OnExecute then routes the result to the success handler (tracking, wallet, bundle tickets,
 * emptying the cart) or to one of several error dialogs, chosen by PurchaseResult.Error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.PurchaseLogic.Models;
using Ralranor.App.Common.Services;
using Ralranor.App.Common.ShoppingCart;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.Tickets;
using Ralranor.App.Common.UserTracker;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.Utilities.Interfaces;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Common.Wallet;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Services.AuthenticationServices;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.UITest.Shared;
using IShoppingCart = Ralranor.App.Common.ShoppingCart.IShoppingCart;
using WalletItem = Ralranor.App.Module.TicketingApp.WalletItem;

namespace Ralranor.App.Common.PurchaseLogic
{
    public class PurchaseCommand : Command, IPurchaseCommand
    {
        private readonly ICoreApp _coreApp;
        private readonly IAccessControl _accessControl;
        private readonly PurchaseCommandConfig _config;
        private readonly IPendingTransactionsHelper _pendingTransactionsHelper;
        private readonly IPurchaseService _purchaseService;
        private readonly ITicketStore _ticketStore;
        private readonly IUserTracker _userTracker;
        private readonly IWalletService _walletService;
        private readonly IBundleTicketService _bundleTicketService;
        private readonly IUserTrackerHelper _userTrackerHelper;
        private readonly IPrePurchaseHelper _prePurchaseHelper;
        private readonly ICommonProductService _productService;
        private readonly ITimeService _timeService;
        private readonly IPaymentHelper _paymentHelper;
        private readonly DuplexPurchaseHelper _duplexPurchaseHelper;
        private readonly IResourcesCacheService _resourcesCacheService;
        private readonly IPresenter _presenter;
        /// <summary>
        /// The fields from here down are written only by Setup and read on every execution, so one
        /// instance keeps its last Setup values until Setup is called again.
        /// </summary>
        private bool _ignoreBadInternetConnection;
        private object _paymentData;
        private bool _isReservation;
        private bool _doNotCreateTicketOnPurchase;
        private ICommand _command;
        private string _alternateCommandText;
        private object _item;
        private VasWebApiPayMethod _payMethod;

        /// <summary>
        /// The pre-purchase helper, user tracker and tracker helper are optional and may be null.
        /// Every use of them in this class is guarded by a null check or a null-conditional call.
        /// </summary>
        public PurchaseCommand(ICoreApp coreApp, IPresenter presenter,IResourcesCacheService resourcesCacheService, IPurchaseService purchaseService, 
            IAccessControl accessControl, IWalletService walletService, ITicketStore ticketStore, IBundleTicketService bundleTicketService,
            IPendingTransactionsHelper pendingTransactionsHelper, PurchaseCommandConfig purchaseCommandConfig, ICommonProductService commonProductService,
            ITimeService timeService, IPaymentHelper paymentHelper, DuplexPurchaseHelper duplexPurchaseHelper, IPrePurchaseHelper prePurchaseHelper = null, 
            IUserTracker userTracker = null, IUserTrackerHelper userTrackerHelper = null)
        {
            _coreApp = coreApp;
            _presenter = presenter;
            _resourcesCacheService = resourcesCacheService;
            _prePurchaseHelper = prePurchaseHelper;
            _purchaseService = purchaseService;
            _accessControl = accessControl;
            _walletService = walletService;
            _ticketStore = ticketStore;
            _bundleTicketService = bundleTicketService;
            _pendingTransactionsHelper = pendingTransactionsHelper;
            _config = purchaseCommandConfig;
            _productService = commonProductService;
            _timeService = timeService;
            _paymentHelper = paymentHelper;
            _duplexPurchaseHelper = duplexPurchaseHelper;
            _userTracker = userTracker;
            _userTrackerHelper = userTrackerHelper;
            // A result object exists from the start, so code that reads PurchaseResult before
            // execution, or on paths that never call the purchase service, does not get null.
            PurchaseResult = new PurchaseResult();
        }

        /// <summary>
        /// Only stores values and returns; nothing runs here. The item is expected to be a
        /// ProductItem or an IShoppingCart, because Execute handles no other type. Calling Setup
        /// again does not reset PurchaseResult or ProductItem.
        /// </summary>
        public void Setup(object item, VasWebApiPayMethod payMethod,
                          bool ignoreBadInternetConnection = false, object paymentData = null, bool isReservation = false, 
                          bool doNotCreateTicketOnPurchase = false, ICommand command = null, string alternateCommandText = null)
        {
            _item = item;
            _payMethod = payMethod;
            _ignoreBadInternetConnection = ignoreBadInternetConnection;
            _paymentData = paymentData;
            _isReservation = isReservation;
            _doNotCreateTicketOnPurchase = doNotCreateTicketOnPurchase;
            _command = command;
            _alternateCommandText = alternateCommandText;
        }

        public PurchaseResult PurchaseResult { get; private set; }
        public ProductItem ProductItem { get; private set; }

        protected String GetResString(ITextResource resEnum)
        {
            return _resourcesCacheService.GetResString(resEnum);
        }

        protected override async Task OnExecute(params object[] parameters)
        {
            // These three locals are captured by the local Execute function, which writes them
            // during the purchase; OnExecute reads them after execution to choose which dialog to
            // show.
            IViewModel onErrorNextViewModel = null;
            var isShoppingCart = false;
            var pendingTransactionTicketId = "";

            // This wrapper passes outerCommand = false, so Execute sets Successfull on the wrapper
            // itself. That is what tells the progress view how the command ended.
            var purchaseCommand = new AsyncCommand(async (cmd, param) => { await Execute(cmd, false); });
            
            var payMethodTypeType = WebApiModelsToTicketingServiceModelsConverter.ConvertChargeCardEnumType(_payMethod.ChargeCardType);
            // Only Visa and Master count as card payments here, and that flag is passed to
            // authentication. When authentication returns false, nothing else in this method runs
            // and PurchaseResult is left as it was.
            var isStripeCardPayment = payMethodTypeType == PayMethodType.Visa || payMethodTypeType == PayMethodType.Master;

            if (await _accessControl.AuthenticateAsync(isStripeCardPayment))
            {
                // When the caller supplied no command, the purchase runs under a progress view.
                // The view is given the command before it executes, so status changes made by
                // Execute appear there.
                if (_command == null)
                {
                    var commandProgressViewModel = _coreApp.GetService<ICommandProgressViewModel>();
                    commandProgressViewModel.Command = purchaseCommand;
                    commandProgressViewModel.RedirectExternal = true;
                    commandProgressViewModel.ShouldPlayHapticFeedback = true;
                    await purchaseCommand.Execute();
                }
                else
                {
                    // With a caller-supplied command, Execute only sets that command's status
                    // text. It leaves Successfull to the caller, because outerCommand is true.
                    await Execute(_command, true);
                }
                
                // A view model returned by the pre-purchase check takes priority over the standard
                // error dialogs. Only the pre-purchase branch of Execute sets that view model.
                if (!PurchaseResult.HasError)
                {
                    await OnPurchaseSuccessfull(PurchaseResult, isShoppingCart);
                }
                else
                {
                    if (onErrorNextViewModel != null)
                    {
                        await _presenter.PresentDialogAsync(onErrorNextViewModel);
                    }
                    else
                    {
                        await OnPurchaseError(PurchaseResult, isShoppingCart, pendingTransactionTicketId);
                    }
                }
            }

            async Task Execute(ICommand cmd, bool outerCommand)
            {
                // The default status is the single-ticket text. A non-blank alternate text
                // replaces it; for carts with more than one item, a StatusCode is set later as
                // well.
                var statusText = GetResString(Text.PURCHASE_TICKET_IN_PROGRESS);
                if (!string.IsNullOrWhiteSpace(_alternateCommandText))
                {
                    statusText = _alternateCommandText;
                }
                cmd.Status = statusText;

                if (_prePurchaseHelper != null)
                {
                    // Success is the default, so an item that is neither a ProductItem nor a cart
                    // passes the check without any helper call.
                    var prePurchaseResult = new PrePurchaseResult { Success = true };
                    if (_item is ProductItem prePurchaseProductItem)
                    {
                        prePurchaseResult = await _prePurchaseHelper.PrePurchaseCheck(prePurchaseProductItem);
                    }
                    else if (_item is IShoppingCart prePurchaseShoppingCart)
                    {
                        prePurchaseResult = await _prePurchaseHelper.PrePurchaseCheck(prePurchaseShoppingCart);
                    }

                    // When the check fails but returns neither an error text nor a next view
                    // model, HasError stays false. OnExecute then takes the success path, which
                    // does nothing because the result carries no order sales.
                    if (!prePurchaseResult.Success)
                    {
                        if (prePurchaseResult.ErrorText != null)
                        {
                            // The returned ErrorText is a text resource, so it is translated here
                            // before being stored on the result.
                            PurchaseResult.ErrorText = GetResString(prePurchaseResult.ErrorText);
                            PurchaseResult.HasError = true;
                            PurchaseResult.Error = PurchaseError.PrePurchaseInfoNotAccepted;
                        }
                        else if (prePurchaseResult.OnErrorNextViewModel != null)
                        {
                            PurchaseResult.HasError = true;
                            onErrorNextViewModel = prePurchaseResult.OnErrorNextViewModel;
                        }

                        if (!outerCommand)
                        {
                            cmd.Successfull = false;
                        }
                        // Returning here skips the pending-transaction check and the purchase, so
                        // a failed pre-check never reaches the purchase service.
                        return;
                    }
                }

                if (_item is ProductItem productItem)
                {
                    // ProductItem is set before the pending check. Even when the purchase is
                    // blocked, the property reflects the product, and later bundle handling can
                    // use it.
                    ProductItem = productItem;
                    // An unfinished earlier transaction blocks a new purchase. Its ticket id is
                    // kept so the pending-transactions dialog can take the user to that ticket.
                    var (hasPendingTransactions, ticketId) = await _pendingTransactionsHelper.CheckPendingTransactionsAsync();
                    if (hasPendingTransactions)
                    {
                        pendingTransactionTicketId = ticketId;
                        PurchaseResult.HasError = true;
                        PurchaseResult.Error = PurchaseError.PendingTransactionFound;
                        if (!outerCommand)
                        {
                            cmd.Successfull = false;
                        }
                    }
                    else
                    {
                        // Only the single-product parameters carry DoNotCreateTicketOnPurchase;
                        // the cart parameters further down leave it unset.
                        var purchaseParameters = new PurchaseParameters
                        {
                            ProductItem = productItem,
                            PayMethod = _payMethod,
                            IgnoreBadInternetConnection = _ignoreBadInternetConnection,
                            IsReservation = _isReservation,
                            PaymentData = _paymentData,
                            DoNotCreateTicketOnPurchase = _doNotCreateTicketOnPurchase
                        };
                        // This replaces the result object created in the constructor. From here
                        // on, PurchaseResult is whatever the purchase service returned.
                        PurchaseResult = await _purchaseService.Purchase(purchaseParameters);
                        if (!outerCommand)
                        {
                            cmd.Successfull = !PurchaseResult.HasError;
                        }
                    }
                }
                else if (_item is IShoppingCart shoppingCart)
                {
                    // ProductItem is cleared for carts. That keeps the bundle-ticket step in
                    // OnPurchaseSuccessfull from acting on an item left over from an earlier
                    // single purchase.
                    ProductItem = null;
                    // A cart with two or more items switches to the plural progress text; a cart
                    // with one item keeps the singular text set above.
                    if (shoppingCart.Count > 1)
                    {
                        cmd.StatusCode = Text.PURCHASE_TICKETS_IN_PROGRESS;
                    }

                    var (hasPendingTransactions, ticketId) = await _pendingTransactionsHelper.CheckPendingTransactionsAsync();
                    if (hasPendingTransactions)
                    {
                        pendingTransactionTicketId = ticketId;
                        PurchaseResult.HasError = true;
                        PurchaseResult.Error = PurchaseError.PendingTransactionFound;
                        if (!outerCommand)
                        {
                            cmd.Successfull = false;
                        }
                    }
                    else
                    {
                        var purchaseParameters = new PurchaseParameters
                        {
                            ShoppingCart = shoppingCart,
                            PayMethod = _payMethod,
                            IgnoreBadInternetConnection = _ignoreBadInternetConnection,
                            IsReservation = _isReservation,
                            PaymentData = _paymentData
                        };
                        PurchaseResult = await _purchaseService.Purchase(purchaseParameters);
                        if (!outerCommand)
                        {
                            cmd.Successfull = !PurchaseResult.HasError;
                        }
                    }

                    // The flag is set after both branches, including the pending-transaction case,
                    // so any error dialog for a cart uses the plural wording.
                    isShoppingCart = true;
                }
            }
        }

        /// <summary>
        /// Gives the user a yes/no choice about an unfinished transaction. Yes closes the dialog,
        /// opens the ticket wallet and jumps to the pending ticket; No only closes the dialog.
        /// </summary>
        private async Task ShowPendingTransactionsWindow(string ticketId)
        {
            var menuItems = new ObservableList<MenuItem>();

            var attentionText = GetResString(Text.PENDING_TRANSACTIONS_FOUND);

            var errorDialogVm = _coreApp.GetService<IErrorDialogViewModel>();
            errorDialogVm.Title = "";
            errorDialogVm.Description = attentionText;
            errorDialogVm.TestAutomationId = UITestAutomation.PENDING_TRANSACTIONS_FOUND;
            // The list is handed to the dialog while still empty; the buttons are added to that
            // same instance further down, before the dialog is presented.
            errorDialogVm.SetItems(menuItems);

            // Add buttons, because user can decide between yes/no

            var proceedBtn = new StyledButtonMenuItem(_coreApp)
            {
                TestAutomationId = errorDialogVm.ErrorDialogYesButtonAutomationId,
                Title = GetResString(Text.YES)
            };

            proceedBtn.ButtonCommand = new AsyncCommand(proceedBtn, async () =>
            {
                await _presenter.DismissDialogAsync(errorDialogVm);
                await _presenter.PresentTicketWallet();
                await _ticketStore.JumpToTicket(ticketId);
            });

            var cancelBtn = new StyledButtonMenuItem(_coreApp, ButtonColorsModel.CANCEL)
            {
                TestAutomationId = errorDialogVm.ErrorDialogNoButtonAutomationId,
                Title = GetResString(Text.NO)
            };

            cancelBtn.ButtonCommand = new AsyncCommand(cancelBtn, async () => { await _presenter.DismissDialogAsync(errorDialogVm); });

            menuItems.Add(proceedBtn);
            menuItems.Add(cancelBtn);

            await _presenter.PresentDialogAsync(errorDialogVm);
        }

        /// <summary>
        /// Sends a purchase event to the user tracker, with one entry for each sale that can be
        /// matched to a known product item. Nothing is sent when the feature flag is off.
        /// </summary>
        private void TrackPaymentType(Order order)
        {
            if (_coreApp.GetService<IFeatureFlags>().HasUserTracker)
            {
                var productList = new List<SingleProductDetails>();

                foreach (var sale in order.Sales)
                {
                    ProductItem productItem = null;
                    // For a cart, a sale matches the first cart item whose GattungId equals the
                    // sale's external product ident and whose PriceLevelId equals its price-level
                    // ident. Sales with no match are left out of the product list.
                    if (_item is IShoppingCart shoppingCart) 
                    {
                        productItem = shoppingCart.GetItems().ToList().FirstOrDefault(item => item.ProductItem?.GattungId == sale.Product?.IdentExternal && item.ProductItem?.PriceLevelId == sale.Product?.Price?.PriceLevelIdent)
                            ?.ProductItem;
                    }
                    else if (_item is ProductItem pItem)
                    {
                        productItem = pItem;
                    }
                    if (productItem != null)
                    {
                        // The product name comes from the product group, tariff and tariff
                        // version, and is looked up as a localized text resource.
                        var productName = _productService.GetProductNameEnum(productItem.ProductGroupId,
                            productItem.TariffId, productItem.TariffVersion);

                        var producutNameWithoutFanMeilenText = GetResString(productName);

                        // ItemId joins the external ident and the price level with a dash, so
                        // ident A with level B gives "A-B", and a missing price gives "A-".
                        // ItemName is the trimmed name with spaces turned into underscores and
                        // lowercased, so "Day Ticket" becomes "day_ticket". A missing amount is
                        // sent as price 0.
                        SingleProductDetails userTrackerProductDetails = new SingleProductDetails
                        {
                            ItemId = sale.Product.IdentExternal + "-" + sale.Product?.Price?.PriceLevelIdent,
                            ItemName = ProductPresentationUtil.TrimProductName(producutNameWithoutFanMeilenText)?
                                .Replace(" ", "_").ToLowerInvariant() ?? "",
                            Price = decimal.ToDouble(sale.Product?.Price?.Amount ?? 0)
                        };
                            
                        if (_userTrackerHelper != null)
                        {
                            // A category is added only when a tracker helper exists and the sale
                            // has a non-blank price-level ident; otherwise ItemCategory stays
                            // unset.
                            if (!string.IsNullOrWhiteSpace(sale.Product?.Price?.PriceLevelIdent))
                            {
                                userTrackerProductDetails.ItemCategory = _userTrackerHelper.GetUserTrackerPurchaseProductCategory(sale.Product.Price.PriceLevelIdent);
                            }
                        }
                        
                        productList.Add(userTrackerProductDetails);
                    }
                }

                // The pay method name stays null when there is no tracker helper or when the pay
                // method has no charge card type.
                string payMethod = null;
                if (_userTrackerHelper != null)
                {
                    if (_payMethod.ChargeCardType.HasValue)
                    {
                        payMethod = _userTrackerHelper.GetPayMethodName(_payMethod.ChargeCardType.Value);
                    }
                }
                
                // A missing order total is sent as 0, and the order number, turned into a string,
                // serves as the transaction id.
                var productDetails = new TrackingProductPurchaseDetails
                {
                    Products = productList,
                    TotalAmount = decimal.ToDouble(order.TotalAmount ?? 0),
                    TransactionId = order.OrderNumber.ToString(),
                    PayMethod = payMethod
                };
                
                _userTracker?.TrackProductPurchase(productDetails);
            }
        }

        /// <summary>
        /// Runs only when the order has a sales collection. Tracking, adding the order to the
        /// wallet, registering bundle tickets and emptying the cart all depend on that check.
        /// </summary>
        private async Task OnPurchaseSuccessfull(PurchaseResult purchaseResult, bool shoppingCart)
        {
            if (purchaseResult.Order?.Sales != null)
            {
                // track product purchase event via user tracker
                if (_userTracker != null)
                {
                    TrackPaymentType(purchaseResult.Order);
                }

                // The order is added to the wallet before the bundle and cart steps, and each step
                // is awaited in turn.
                await _walletService.AddToWalletAsync(new List<Order> {purchaseResult.Order});

                // Only single-product purchases can reach this step, because the cart path sets
                // ProductItem to null.
                if (ProductItem != null && ProductItem.IsBundleTicket)
                {
                    await _bundleTicketService.AddToBundleTicketsAsync(purchaseResult.Order);
                }

                // The cart is emptied only after a successful purchase that produced sales, so a
                // failed cart purchase keeps its items.
                if (shoppingCart)
                {
                    if (_item is IShoppingCart sc)
                    {
                        sc.RemoveAllItems();
                    }
                }
            }
        }

        /// <summary>
        /// Maps the error code to a localized reason, which ShowOtherError puts into its message.
        /// For ProductNotAvailable, the flag chooses between the plural and singular texts.
        /// </summary>
        private string GetPurchaseErrorReason(PurchaseResult purchaseResult, bool shoppingCart)
        {
            string error;
            switch (purchaseResult.Error)
            {
                case PurchaseError.NoInternetConnection:
                    error = GetResString(Text.CHECK_INTERNET_CONNECTION);
                    break;
                case PurchaseError.ProductNotAvailable:
                    error = shoppingCart ? GetResString(Text.PRODUCTS_UNAVAILABLE) : GetResString(Text.PRODUCT_UNAVAILABLE);
                    break;
                case PurchaseError.BundleTicketAlreadyBought:
                    error = GetResString(Text.BUNDLE_TICKET_ALREADY_BOUGHT);
                    break;
                case PurchaseError.ProductAlreadyBought:
                    error = GetResString(Text.MAX_NUM_PURCHASE_EXCEEDED);
                    break;
                case PurchaseError.StripesChargingProductNotBuyable:
                    error = GetResString(Text.STRIPES_CHARGING_PRODUCT_NOT_BUYABLE);
                    break;
                case PurchaseError.CreateTicketFailed:
                    error = GetResString(Text.CREATE_TICKET_FAILED);
                    break;
                case PurchaseError.StationNotFound:
                    error = GetResString(Text.STATION_NOT_FOUND);
                    break;
                case PurchaseError.CreditCardNotAuthorized:
                    error = GetResString(Text.CREDIT_CARD_NOT_AUTHORIZED);
                    // Besides choosing the text, this starts a refresh of the pay method models
                    // without awaiting it, passing the app log to the call.
                    _paymentHelper.GetPayMethodModelsAsync().DoNotWait(_coreApp.AppLog);
                    break;
                case PurchaseError.PayMethodBlocked:
                    error = GetResString(Text.PAY_METHOD_TEMPORARY_UNAVAILABLE);
                    break;
                case PurchaseError.DoubleTicketPurchaseInSpecifiedSpan:
                    // Remaining block time in seconds is the blockade length minus the seconds
                    // since the last purchase. A 300 second blockade with the last purchase 120
                    // seconds ago gives 180, which is rounded and put into the text.
                    var durationSinceTimed = _duplexPurchaseHelper.DuplexPurchaseBlockadeTimerInSeconds - (_timeService.CurrentServerTime - _duplexPurchaseHelper.LastTimeBought).TotalSeconds;
                    error = string.Format(GetResString(Text.DUPLEX_PURCHASE_OR_ACTIVATION_IN_SPECIFIED_TIME), Math.Round(durationSinceTimed));
                    break;
                default:
                    // Any other error uses the generic "not completed" text. A non-blank ErrorText
                    // from the result is appended after " - ".
                    error = string.IsNullOrWhiteSpace(purchaseResult.ErrorText)
                        ? GetResString(Text.BUYING_PROCESS_NOT_COMPLETED)
                        : GetResString(Text.BUYING_PROCESS_NOT_COMPLETED) + " - " + purchaseResult.ErrorText;
                    break;
            }
            return error;
        }

        /// <summary>
        /// Offers to buy anyway on a poor connection. The dialog text comes from the configuration
        /// rather than a fixed resource.
        /// </summary>
        private async Task ShowBadInternetConnectionError(PurchaseResult purchaseResult)
        {
            var menuItems = new ObservableList<MenuItem>();

            var errorDialogVm = _coreApp.GetService<IErrorDialogViewModel>();
            errorDialogVm.Title = "";
            errorDialogVm.Description = GetResString(_config.BadInternetConnectionErrorText);
            errorDialogVm.TestAutomationId = UITestAutomation.BAD_INTERNET_CONNECTION_ERROR;
            errorDialogVm.SetItems(menuItems);

            var buyTicketBtn = new StyledButtonMenuItem(_coreApp)
            {
                TestAutomationId = errorDialogVm.ErrorDialogAcceptButtonAutomationId,
                Title = GetResString(Text.BUY_TICKET_NOW)
            };

            buyTicketBtn.ButtonCommand = new AsyncCommand(buyTicketBtn, async () =>
            {
                    // Buy changes the error on the result object passed in, which is the same
                    // object PurchaseResult references. Code reading PurchaseResult afterwards
                    // sees RetryWithBadInternetConnection; Cancel leaves the original error in
                    // place.
                    purchaseResult.Error = PurchaseError.RetryWithBadInternetConnection;
                    await _presenter.DismissDialogAsync(errorDialogVm);
                });

            var cancelBtn = new StyledButtonMenuItem(_coreApp, ButtonColorsModel.CANCEL)
            {
                TestAutomationId = errorDialogVm.ErrorDialogCancelButtonAutomationId,
                Title = GetResString(Text.CANCEL)
            };

            cancelBtn.ButtonCommand = new AsyncCommand(cancelBtn, async () => { await _presenter.DismissDialogAsync(errorDialogVm); });

            menuItems.Add(buyTicketBtn);
            menuItems.Add(cancelBtn);

            //show bad internet connection popup with 2 options:
            await _presenter.PresentDialogAsync(errorDialogVm);
        }

        /// <summary>
        /// Handles ConnectionLoss and TimeOut. After a notice, it refreshes the wallet and looks
        /// for a ticket that appeared meanwhile, since the purchase may have gone through despite
        /// the failure.
        /// </summary>
        private async Task ShowConnectionLossError(PurchaseResult purchaseResult)
        {
            var menuItems = new ObservableList<MenuItem>();

            // ConnectionLoss gets its own text and test id; every other error reaching here, in
            // practice TimeOut, gets the timeout variants.
            var textResource = purchaseResult.Error == PurchaseError.ConnectionLoss
                ? Text.CONNECTION_LOSS_BUYING_TICKET : Text.TIMEOUT_BUYING_TICKET;
            var uiTestAutomationId = purchaseResult.Error == PurchaseError.ConnectionLoss
                ? UITestAutomation.INTERNET_CONNECTION_LOSS_ERROR : UITestAutomation.INTERNET_CONNECTION_TIMEOUT_ERROR;

            var errorDialogVm = _coreApp.GetService<IErrorDialogViewModel>();
            errorDialogVm.Title = "";
            errorDialogVm.Description = GetResString(textResource);
            errorDialogVm.TestAutomationId = uiTestAutomationId;
            errorDialogVm.SetItems(menuItems);

            var proceedBtn = new StyledButtonMenuItem(_coreApp)
            {
                TestAutomationId = errorDialogVm.ErrorDialogAcceptButtonAutomationId,
                Title = GetResString(Text.OK)
            };

            proceedBtn.ButtonCommand = new AsyncCommand(proceedBtn, async () => { await _presenter.DismissDialogAsync(errorDialogVm); });

            menuItems.Add(proceedBtn);

            await _presenter.PresentDialogAsync(errorDialogVm);

            var noNewTicketFound = false;
            var filterTickets = new AsyncCommand(async (cmd, cmdParams) =>
            {
                // The wallet is read before and after the update, so tickets that appeared during
                // the update can be told apart from those already there.
                var walletItemsBefore = _walletService.GetWalletDbItems();
                await _walletService.UpdateWalletAsync(false);
                var walletItemsAfter = _walletService.GetWalletDbItems();
                
                // A new item is one whose TicketId appears in no earlier item. With tickets T1 and
                // T2 before and T1, T2, T3 after, only T3 counts as new.
                var newWalletItems = walletItemsAfter.Where(p => walletItemsBefore.All(l => p.LayoutData.TicketId != l.LayoutData.TicketId));
                var newTicketCollection = newWalletItems as WalletItem[] ?? newWalletItems.ToArray();
                var newTicketId = "";
                if (newTicketCollection.Any())
                {
                    // Expired tickets are ignored, and the ticket with the latest purchase date is
                    // the one shown.
                    var notExpiredTickets = newTicketCollection.Where(t => !t.IsExpired);
                    var maxDate = notExpiredTickets.Max(w => w.LayoutData.PurchaseDate);
                    if (maxDate != null)
                    {
                        newTicketId = notExpiredTickets.FirstOrDefault(t => t.LayoutData.PurchaseDate == maxDate)?.LayoutData.TicketId;
                    }
                }
                
                // Successfull is set before the navigation below, whether or not a new ticket was
                // found.
                cmd.Successfull = true;
                if (!string.IsNullOrWhiteSpace(newTicketId))
                {
                    // When a new ticket is found, the wallet opens on it, and the app review
                    // service is told about the purchase and asked to show a rating prompt.
                    await _presenter.PresentTicketWallet();
                    await _ticketStore.JumpToTicket(newTicketId);

                    await _coreApp.GetService<IAppReviewService>()?.DidPurchaseTicket();
                    await _coreApp.GetService<IAppReviewService>()?.PresentRating();
                }
                else
                {
                    // The captured flag carries the outcome out of the command, so the
                    // manual-validation dialog is shown only after the progress command has
                    // finished.
                    noNewTicketFound = true;
                }
            });

            var commandProgressViewModel = _coreApp.GetService<ICommandProgressViewModel>();
            commandProgressViewModel.Command = filterTickets;
            commandProgressViewModel.Status = GetResString(Text.UPDATING_WALLET);
            commandProgressViewModel.ShouldPlayHapticFeedback = true;
            // The progress view gets the command and the status text before execution, so the
            // wallet update shows progress to the user.
            await filterTickets.Execute();

            // Shown only when no new, unexpired ticket with a purchase date turned up. It asks the
            // user to check the ticket manually.
            if (noNewTicketFound)
            {
                var menuItemsNoNewTicketFoundDialog = new ObservableList<MenuItem>();

                var attentionTextNoNewTicketFoundDialog = GetResString(Text.NO_NEW_WALLET_TICKETS_PLEASE_VALIDATE_MANUALLY);

                var noNewTicketsFoundErrorDialogVm = _coreApp.GetService<IErrorDialogViewModel>();
                noNewTicketsFoundErrorDialogVm.Title = "";
                noNewTicketsFoundErrorDialogVm.Description = attentionTextNoNewTicketFoundDialog;
                noNewTicketsFoundErrorDialogVm.TestAutomationId = UITestAutomation.NO_NEW_WALLET_TICKETS_PLEASE_VALIDATE_MANUALLY;
                noNewTicketsFoundErrorDialogVm.SetItems(menuItemsNoNewTicketFoundDialog);

                var proceedBtnNoNewTicketFoundDialog = new StyledButtonMenuItem(_coreApp)
                {
                    TestAutomationId = noNewTicketsFoundErrorDialogVm.ErrorDialogAcceptButtonAutomationId,
                    Title = GetResString(Text.OK)
                };

                proceedBtnNoNewTicketFoundDialog.ButtonCommand = new AsyncCommand(proceedBtnNoNewTicketFoundDialog, async () => 
                    { await _presenter.DismissDialogAsync(noNewTicketsFoundErrorDialogVm); });

                menuItemsNoNewTicketFoundDialog.Add(proceedBtnNoNewTicketFoundDialog);
                await _presenter.PresentDialogAsync(noNewTicketsFoundErrorDialogVm);
            }
        }

        /// <summary>
        /// Shows a single-button error dialog whose text wraps the reason from
        /// GetPurchaseErrorReason. Cart purchases use plural wording and a separate test id.
        /// </summary>
        private async Task ShowOtherError(PurchaseResult purchaseResult, bool shoppingCart)
        {
            var menuItems = new ObservableList<MenuItem>();

            var attentionText = string.Format(GetResString(shoppingCart ? Text.TICKETS_BUY_ERROR : Text.TICKET_BUY_ERROR),
                GetPurchaseErrorReason(purchaseResult, shoppingCart));
            var uiTestAutomationId = shoppingCart
                ? UITestAutomation.TICKETS_BUY_ERROR : UITestAutomation.TICKET_BUY_ERROR;

            var errorDialogVm = _coreApp.GetService<IErrorDialogViewModel>();
            errorDialogVm.Title = "";
            errorDialogVm.Description = attentionText;
            errorDialogVm.TestAutomationId = uiTestAutomationId;
            errorDialogVm.SetItems(menuItems);

            var continueBtn = new StyledButtonMenuItem(_coreApp)
            {
                TestAutomationId = errorDialogVm.ErrorDialogAcceptButtonAutomationId,
                Title = GetResString(Text.ACCEPT)
            };

            continueBtn.ButtonCommand = new AsyncCommand(continueBtn, async () =>
            {
                // For a bundle ticket the user already owns, Accept also refreshes the wallet and
                // re-evaluates ProductItem against it. The dialog is closed before the progress
                // command runs.
                if (purchaseResult.Error == PurchaseError.BundleTicketAlreadyBought)
                {
                    var updateBundleTicketsCommand = new AsyncCommand(async (cmdInner, cmdInnerParams) =>
                    {
                        await _walletService.UpdateWalletAsync(false);
                        // Replaces the ProductItem property with the re-evaluated item, so callers
                        // reading the property afterwards get the updated bundle state.
                        ProductItem = _bundleTicketService.ReEvaluateBundleTicket(ProductItem);
                        cmdInner.Successfull = true;
                    });
                    await _presenter.DismissDialogAsync(errorDialogVm);
                    var commandProgressViewModel = _coreApp.GetService<ICommandProgressViewModel>();
                    commandProgressViewModel.Command = updateBundleTicketsCommand;
                    commandProgressViewModel.Status = GetResString(Text.UPDATING_BUNDLE_TICKETS);
                    commandProgressViewModel.ShouldPlayHapticFeedback = true;
                    await updateBundleTicketsCommand.Execute();
                }
                else
                {
                    await _presenter.DismissDialogAsync(errorDialogVm);
                }
            });

            menuItems.Add(continueBtn);
            
            await _presenter.PresentDialogAsync(errorDialogVm);

            // After a card authorization failure, the pay methods dialog follows the error dialog
            // so the user can choose another way to pay.
            if (purchaseResult.Error == PurchaseError.CreditCardNotAuthorized)
            {
                var payMethodsViewModel = _paymentHelper.CreatePayMethodsViewModel(PayMethodsViewModelInitType.Default);
                await _presenter.PresentDialogAsync(payMethodsViewModel);
            }
        }

        /// <summary>
        /// Picks the dialog by error code. Pending transaction, bad connection, and timeout or
        /// connection loss each get their own dialog, and every other code goes to the generic
        /// error dialog.
        /// </summary>
        private async Task OnPurchaseError(PurchaseResult purchaseResult, bool shoppingCart, string pendingTransactionTicketId)
        {
            if (purchaseResult.HasError)
            {
                if (purchaseResult.Error == PurchaseError.PendingTransactionFound)
                {
                    await ShowPendingTransactionsWindow(pendingTransactionTicketId);
                }
                else if (purchaseResult.Error == PurchaseError.BadInternetConnection)
                {
                    await ShowBadInternetConnectionError(purchaseResult);
                }
                else if (purchaseResult.Error == PurchaseError.TimeOut || purchaseResult.Error == PurchaseError.ConnectionLoss)
                {
                    await ShowConnectionLossError(purchaseResult);
                }
                else
                {
                    await ShowOtherError(purchaseResult, shoppingCart);
                }
            }
        }
    }
}
