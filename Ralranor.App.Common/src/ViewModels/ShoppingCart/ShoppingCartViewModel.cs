/*
 * Shows the shopping cart as a list of rows, one per cart-item Id, and lets the user change
 * amounts, delete rows, open a row's product and buy. On presentation it loads the favourite pay
 * method, builds the rows from the cart, takes a snapshot of the cart's entries and validates
 * prices. On dismissal it can restore that snapshot. The buy command runs an optional check-out
 * step, an optional confirmation dialog, the OnBuyNow hook and a price check, then either creates
 * a pay method or runs a purchase command; a follow-up task shows the wallet and jumps to a
 * ticket. While a row's begin parameter is set to "now", a one-second loop keeps past begin dates
 * at server time, switched by the app lifecycle state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.ProductPresentation;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.PurchaseLogic;
using Ralranor.App.Common.Services;
using Ralranor.App.Common.ShoppingCart;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingServiceContracts;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingService;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.BaseTypes;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Module.Ticketing;
using IShoppingCart = Ralranor.App.Common.ShoppingCart.IShoppingCart;
using IShoppingCartItem = Ralranor.App.Common.ShoppingCart.IShoppingCartItem;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.UITest.Shared;
using Ralranor.App.Core.Utilities;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Common.MenuItems;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.VasWebApi.Models;
using System.Reflection;


namespace Ralranor.App.Common.ViewModels.ShoppingCart
{
    /// <summary>
    /// The rows are SingleTicketModel instances kept in _shoppingCartItems and exposed through
    /// MenuItems, while ShoppingCart holds one entry per unit. Every amount change therefore
    /// updates both the row's Amount and the cart, so that a row's Amount equals the number of cart
    /// entries sharing its Id. Derived classes can override the price, labels, button colours, the
    /// OnBuyNow hook and the change check.
    /// </summary>
    public class ShoppingCartViewModel : MenuViewModel, IShoppingCartViewModel
    {
        /// <summary>
        /// The cart store that the rows mirror; add, subtract and delete all write to it alongside
        /// the row.
        /// </summary>
        protected readonly IShoppingCart ShoppingCart;

        protected readonly IPaymentHelper PaymentHelper;

        protected readonly ITicketingServiceApp TicketingService;

        private readonly ICommonProductService _productService;

        /// <summary>
        /// Backing list of the MenuItems data source. FillShoppingCart replaces its contents in
        /// place, so the data source keeps working on the same list instance.
        /// </summary>
        private readonly ObservableList<MenuItem> _shoppingCartItems;

        private readonly ITimeService _timeService;

        /// <summary>
        /// While true, CheckForChanges may ask whether to keep the edits. DeleteItemTask sets it
        /// back to true, and the buy path sets it to false once a purchase or pay-method creation
        /// begins.
        /// </summary>
        protected bool _displaySavingInfo;

        /// <summary>
        /// Cart entries captured in FillShoppingCart. CheckForChanges compares the current row
        /// count with the number of distinct Ids in it and, if the user answers No, writes it back
        /// into the cart.
        /// </summary>
        private List<IShoppingCartItem> _initialShoppingCartItems;

        /// <summary>
        /// Controls the StartKeepCurrentTime loop, which only stops when it reads false at the
        /// start of a pass.
        /// </summary>
        private bool _keepCurrentTimeUpToDate;

        /// <summary>
        /// Backing field; assign through CurrentPayMethod so that OnSetCurrentPayMethod runs.
        /// </summary>
        private PayMethodModel _currentPayMethod;


        public ShoppingCartViewModel(ICoreApp coreApp, ITicketingServiceApp ticketingServiceApp, ITimeService timeService, ICommonProductService commonProductService, IShoppingCart shoppingCart, IPaymentHelper paymentHelper)
            : base(coreApp)
        {

            Title = GetResString(Text.BUY_TICKETS);

            Price = 0.0m;

            TicketingService = ticketingServiceApp;

            _timeService = timeService;

            _productService = commonProductService;

            ShoppingCart = shoppingCart;

            PaymentHelper = paymentHelper;

            _initialShoppingCartItems = new List<IShoppingCartItem>();

            _displaySavingInfo = true;

            _shoppingCartItems = new ObservableList<MenuItem>();

            // Deletions coming from the data source go through DeleteItemTask. An item that is not
            // a SingleTicketModel arrives as null, and DeleteItemTask answers null with an error
            // dialog.
            var cartItems = new InMemoryDataSource<MenuItem>(_shoppingCartItems)
            {
                DeleteItemTask = item => DeleteItemTask(item as SingleTicketModel)
            };
            MenuItems = cartItems;

            BackImage = CommonImageRessource.ICON_NAV_BACK;
            BackCommand = new AsyncCommand(async () => await Presenter.DismissDialogAsync(this));

            // Raises the row's Amount and adds one more cart entry for the same item. Every row's
            // add button is then refreshed, because the cart may have reached its limit.
            AddTicketCommand = new ActionCommand((s, param) =>
            {
                if (param.FirstOrDefault() is SingleTicketModel menuItem)
                {
                    menuItem.Amount++;
                    ShoppingCart.AddItem(menuItem.CartItem);
                    CheckMaxCount();
                }
            });

            // Never goes below an amount of 1; the last unit of a row can only be removed with
            // delete.
            SubtractTicketCommand = new ActionCommand((s, param) =>
            {
                if (param.FirstOrDefault() is SingleTicketModel menuItem && menuItem.Amount > 1)
                {
                    menuItem.Amount--;
                    ShoppingCart.RemoveItem(menuItem.CartItem);
                    CheckMaxCount();
                }
            });

            // Removes the row and all of its cart entries, then recomputes the total.
            // DeleteItemTask already dismisses the view when no rows remain.
            DeleteTicketCommand = new AsyncCommand(async(s, param) =>
            {
                if (param.FirstOrDefault() is SingleTicketModel menuItem)
                {
                    await DeleteItemTask(menuItem);
                    CalculateShoppingCartSum();
                }
            });

            SelectTicketCommand = new AsyncCommand(async (s, param) =>
            {
                if (param?.FirstOrDefault() is SingleTicketModel menuItem)
                {
                    // If the view directly below is already showing this row's product, the cart
                    // is dismissed to return to it, instead of stacking a second product display.
                    if (Presenter.BelowTopViewModel is ProductDisplayViewModel presentation && presentation.ProductItem.Equals(menuItem.CartItem.ProductItem))
                    {
                        await Presenter.DismissDialogAsync(this);
                    }
                    else
                    {
                        var productDislayVM = CoreApp.GetService<IProductDisplayViewModel>();
                        productDislayVM.Setup(menuItem.CartItem.ProductItem, this);
                        await Presenter.PresentDialogAsync(productDislayVM);
                    }
                }
            });
            
            // Shared by BuyNowCommand and its after-execute task. It is reset at the start of each
            // run and only set when the first purchase attempt succeeds; only then does the wallet
            // step run.
            PurchaseResult purchaseResult = null;
            BuyNowCommand = new AsyncCommand(async (param) =>
            {
                // Disables the buy button and makes the progress indicator read the command's
                // InProgress state.
                IsBuyingEnabled = false;
                OnPropertyChanged(nameof(BuyTicketCommandInProgress));

                // The check-out helper is optional. Without it, no error is possible and neither
                // pre-flag is set, so the flow skips the confirmation dialog and goes straight to
                // buying.
                var _checkOutHelper = CoreApp.GetService<ICheckOutHelper>();
                bool preSelectPayMethod = false;
                bool preCreatePayMethod = false;
                object paymentData = null;

                var askForFirstUpdate = true;
                purchaseResult = null;
                if (_checkOutHelper != null)
                {
                    var prePurchaseResult = await _checkOutHelper.CheckOut(ShoppingCart);

                    // The favourite pay method is reloaded after check-out, since check-out may
                    // have selected or created one.
                    CurrentPayMethod = await PaymentHelper.GetFavoritePayMethodOfflineAsync();
                    OnManyPropertiesChanged(nameof(CurrentPayMethodVisibility), nameof(CurrentPayMethodLabel));

                    // A check-out error ends the run: an info dialog is shown if there is error
                    // text, and askForFirstUpdate stays false, so nothing is bought.
                    if (prePurchaseResult.Error != CheckOutPrePurchaseResultError.NoError)
                    {
                        askForFirstUpdate = false;

                        var errorInfo = _checkOutHelper.ErrorInfoFromResult(prePurchaseResult);
                        if (!string.IsNullOrWhiteSpace(errorInfo.ErrorText))
                        {
                            var viewModel = CoreApp.GetService<IInfoDialogViewModel>();
                            viewModel.Setup(errorInfo.ErrorText, errorInfo.ErrorText, errorInfo.TestAutomationId, -1);
                            await Presenter.PresentDialogAsync(viewModel);
                        }
                    }
                    else
                    {
                        paymentData = prePurchaseResult.PaymentData;
                        // Only PaymentSelected and NewPayMethodCreated lead to the confirmation
                        // dialog; any other success type buys without asking.
                        if (prePurchaseResult.Success == CheckOutPrePurchaseResultType.PaymentSelected)
                        {
                            preSelectPayMethod = true;
                        }
                        else if (prePurchaseResult.Success == CheckOutPrePurchaseResultType.NewPayMethodCreated)
                        {
                            preCreatePayMethod = true;
                        }
                    }
                }

                // Captured by the two dialog buttons. It is read after PresentDialogAsync returns
                // and holds whichever button last set it; if neither button has run by then, it
                // stays true.
                bool buyTicket = true;
                if (askForFirstUpdate)
                {
                    if (preSelectPayMethod || preCreatePayMethod)
                    {
                        var errordialogVm = CoreApp.GetService<IErrorDialogViewModel>();                        
                        var errorActions = new ObservableList<MenuItem>();
                        // The title is empty and the message gets the formatted total, for example
                        // 12.5 becomes "12.50 €" in an en-US culture.
                        errordialogVm.Setup(
                            "", 
                            string.Format(GetResString(Text.GUEST_CHECKOUT_BUY_TICKETS), PriceString), 
                            UITestAutomation.GUEST_CHECKOUT_BUY_TICKETS, 
                            errorActions);
                        
                        var cancelButton = new StyledButtonMenuItem(CoreApp, colors: ButtonColorsModel.CANCEL)
                        {
                            TestAutomationId = errordialogVm.ErrorDialogCancelButtonAutomationId,
                            Title = GetResString(Text.CANCEL)
                        };
                        cancelButton.ButtonCommand = new AsyncCommand(cancelButton, async () =>
                        {
                            buyTicket = false;
                            await Presenter.DismissDialogAsync(errordialogVm);
                        });
                        var acceptButton = new StyledButtonMenuItem(CoreApp)
                        {
                            TestAutomationId = errordialogVm.ErrorDialogAcceptButtonAutomationId,
                            Title = GetResString(Text.BUY_NOW_SINGLE_ITEM)
                        };
                        acceptButton.ButtonCommand = new AsyncCommand(acceptButton, async () =>
                        {
                            buyTicket = true;
                            await Presenter.DismissDialogAsync(errordialogVm);
                        });
                        // The accept button is added before the cancel button, which sets their
                        // order in the dialog.
                        errorActions.Add(acceptButton);
                        errorActions.Add(cancelButton);
                        await Presenter.PresentDialogAsync(errordialogVm);
                    }

                    if (buyTicket)
                    {
                        // A derived OnBuyNow returning false stops the purchase before any price
                        // check or payment.
                        if (await OnBuyNow() == false)
                        {
                            return;
                        }
                        // Prices are checked again at this point because they may have changed
                        // since the cart was presented; any row priced at zero stops the purchase.
                        if (await ValidateTickets() == false)
                        {
                            return;
                        }                       


                        _displaySavingInfo = false;
                        // With no web pay method, the user is sent to create one and the favourite
                        // is reloaded, but nothing is bought in this run; the user has to press
                        // buy again.
                        if (CurrentPayMethod?.WebApiPayMethod == null)
                        {
                            await PaymentHelper.CreateNewPayMethod(PayMethodsViewModelInitType.DismissAfterSelectPayMethodSync);                            
                            await LoadSelectedPayMethod();
                        }
                        else
                        {
                            var purchase = CoreApp.GetService<IPurchaseCommand>();
                            // The third argument is false on the first attempt and true on the
                            // single retry below.
                            purchase.Setup(ShoppingCart, CurrentPayMethod.WebApiPayMethod, false, paymentData, false, false);
                            await purchase.Execute();

                            // A retry happens only for RetryWithBadInternetConnection, and only
                            // once, with a fresh purchase command.
                            if (purchase.PurchaseResult.HasError &&
                                purchase.PurchaseResult.Error == PurchaseError.RetryWithBadInternetConnection)
                            {
                                purchase = CoreApp.GetService<IPurchaseCommand>();
                                purchase.Setup(ShoppingCart, CurrentPayMethod.WebApiPayMethod, true, paymentData, false, false);
                                await purchase.Execute();
                            }
                            else if (!purchase.PurchaseResult.HasError)
                            {
                                purchaseResult = purchase.PurchaseResult;
                            }
                        }
                    }
                }
            })
            {
            };           

            // Runs after the buy command: buying is re-enabled and the progress indicator is
            // refreshed. Only when a purchase result was stored does it present the wallet, choose
            // a ticket and notify the review service.
            BuyNowCommand.AfterExecuteTasks.Add(async () =>
            {
                IsBuyingEnabled = true;
                OnPropertyChanged(nameof(BuyTicketCommandInProgress));

                if (purchaseResult != null)
                {
                    await Utilities.ViewModelExtensions.PresentTicketWallet(Presenter);

                    // DateTime.MaxValue serves as the starting point, so the first ticket with a
                    // ValidFrom always replaces it.
                    var showTicket = DateTime.MaxValue;
                    string ticketId = "";
                    if (purchaseResult != null)
                    {
                        // With exactly one sale, the last online ticket's id is used. Otherwise
                        // the ticket with the earliest ValidFrom across all sales wins, and ties
                        // keep the first one seen because the comparison is strict. For example,
                        // tickets valid from 10:00 and 09:00 pick the 09:00 one.
                        if (purchaseResult.Order.Sales.Count() == 1 && 
                            purchaseResult.Order.Sales.FirstOrDefault()?.OnlineTickets?.LastOrDefault() is Module.VasWebApi.Models.ProductSearch.OnlineTicketDomainModel onlineTicket)
                        {
                            ticketId = purchaseResult.Order.Sales.FirstOrDefault()?.OnlineTickets?.LastOrDefault()?.CommonLayoutData?.TicketId;
                        } 
                        else
                        {
                            foreach (var sale in purchaseResult.Order.Sales)
                            {
                                foreach (var t in sale.OnlineTickets)
                                {
                                    var start = t.CommonLayoutData?.ValidFrom;
                                    if (start != null && showTicket > start)
                                    {
                                        showTicket = start.Value;
                                        ticketId = t.CommonLayoutData.TicketId;
                                    }
                                }
                            }
                        }
                    }
              
                    // Jumps to a ticket only if one with an id was found.
                    if (!string.IsNullOrWhiteSpace(ticketId))
                    {
                        var ticketStore = CoreApp.GetService<ITicketStore>();
                        await ticketStore.JumpToTicket(ticketId, false);
                    }

                    // The purchase is reported to the review service before a rating prompt is
                    // requested.
                    await (CoreApp.GetService<IAppReviewService>()?.DidPurchaseTicket());
                    await (CoreApp.GetService<IAppReviewService>()?.PresentRating());
                }
            });
        }

        public IColor BuyButtonAdditionalLabelColor
        {
            get
            {
                return CommonColor.ProductDisplayPaymentPayMethod;
            }
        }

        /// <summary>
        /// Empty when there is no web pay method; otherwise the resource text is filled with the
        /// card type's text and the holder name.
        /// </summary>
        public string CurrentPayMethodLabel
        {
            get
            {
                if (CurrentPayMethod?.WebApiPayMethod == null)
                {
                    return "";
                }
                else
                {
                    var text = GetResString(Text.INCLUSIVE_SALES_TAX_PAY_WITH);
                    return string.Format(text, GetResString(PaymentChargeCardTypeConverter.ConvertToText(CurrentPayMethod?.WebApiPayMethod)), CurrentPayMethod?.WebApiPayMethod.Holder);
                }
            }
        }

        /// <summary>
        /// Visible whenever a pay method model exists, even one without a web pay method; in that
        /// case the label is empty.
        /// </summary>
        public VisibilityState CurrentPayMethodVisibility
        {
            get
            {
                if (CurrentPayMethod != null)
                {
                    return VisibilityState.Visible;
                }
                return VisibilityState.Collapsed;
            }
        }

        public ITextResource TermsInfoText
        {
            get
            {
                return Text.TERMS_BUYING_INFO;
            }
        }
        public ICommand BuyNowCommand { get; }
        public ICommand SelectTicketCommand { get;  }
        /// <summary>
        /// The default command does nothing; derived classes can assign their own.
        /// </summary>
        public ICommand SelectPayMethodCommand { get; protected set; } = new AsyncCommand(async (s, param) =>
        {

        });
        public virtual ButtonColorsModel BuyNowButtonColors
        {
            get
            {
                return ButtonColorsModel.BUY_ACTION;
            }
        }

        public virtual ButtonColorsModel AbortButtonColors
        {
            get
            {
                return ButtonColorsModel.CANCEL;
            }
        }

        /// <summary>
        /// The setter calls OnSetCurrentPayMethod on every assignment, including null or an
        /// unchanged value.
        /// </summary>
        protected PayMethodModel CurrentPayMethod { 
            get 
            {
                return _currentPayMethod;
            }
            set
            {
                _currentPayMethod = value;
                OnSetCurrentPayMethod();
            }
        }

        protected virtual void OnSetCurrentPayMethod()
        {
        }

        /// <summary>
        /// A zero price gives only the buy text. Otherwise the price comes first, as in "12.50 € -
        /// " followed by the buy text.
        /// </summary>
        public virtual string BuyNowButtonLabel
        {
            get
            {
                if (this.Price == 0)
                {
                    return BuyNowText;
                }
                return PriceString + " - " + BuyNowText;
            }            
        }

        /// <summary>
        /// With exactly one ticket, the singular text is used; otherwise the count is formatted in,
        /// including zero. The setter passes through to the base class, but this getter does not
        /// read it.
        /// </summary>
        public override string Header
        {
            get
            {
                if (NumberOfTickets == 1)
                {
                    return GetResString(Text.SHOPPING_CART_SINGLE_ITEM);
                }

                return string.Format(GetResString(Text.TICKETS_IN_SHOPPING_CART), NumberOfTickets);
            }
            set => base.Header = value;
        }

        /// <summary>
        /// Reads BuyNowCommand.InProgress directly, so it only updates when the buy command or its
        /// after-execute task raises the notification.
        /// </summary>
        public VisibilityState BuyTicketCommandInProgress
        {
            get
            {
                if (!BuyNowCommand.InProgress)
                {
                    return VisibilityState.Collapsed;
                }
                return VisibilityState.Visible;
            }
        }

        /// <summary>
        /// Set from the price check in FillShoppingCart, switched off at the start of a purchase
        /// and back on in the after-execute task.
        /// </summary>
        public bool IsBuyingEnabled 
        { 
            get => Get<bool>();
            protected set => Set(value);
        }

        private string BuyNowText
        {
            get
            {
                if (NumberOfTickets == 1)
                {
                    return GetResString(Text.BUY_NOW_SINGLE_ITEM);
                }

                return string.Format(GetResString(Text.BUY_TICKETS_NOW_WITH_COUNTER), NumberOfTickets);
            }
        }

        protected virtual decimal Price { get; set; }

        /// <summary>
        /// The "N" format uses the current culture's separators with two decimals, followed by a
        /// non-breaking space and the euro sign; for example, 1234.5 gives "1,234.50 €" in en-US.
        /// </summary>
        private string PriceString
        {
            get { return string.Format("{0:N}\u00a0€", Price); }
        }

        /// <summary>
        /// The sum of all row amounts; for example, rows with amounts 2 and 3 give 5. With
        /// MenuItems null it returns 1, so labels use the singular; an empty list gives 0.
        /// </summary>
        protected int NumberOfTickets
        {
            get
            {
                var items = MenuItems;
                if (items == null)
                {
                    return 1;
                }

                return items.OfType<SingleTicketModel>().Sum(ticketModel => ticketModel.Amount);
            }
        }

        /// <summary>
        /// Only a change from false to true starts the loop. Setting it to false lets the running
        /// loop end at its next check.
        /// </summary>
        public bool KeepCurrentTimeUpToDate
        {
            get => _keepCurrentTimeUpToDate;
            set
            {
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

        public ICommand AddTicketCommand { get; protected set; }

        public ICommand DeleteTicketCommand { get; protected set; }

        public ICommand SubtractTicketCommand { get; protected set; }

        /// <summary>
        /// The offline favourite is shown first and is then overwritten by the online one. Property
        /// notifications are raised after each step, so the label updates twice.
        /// </summary>
        private async Task LoadSelectedPayMethod()
        {
            CurrentPayMethod = await PaymentHelper.GetFavoritePayMethodOfflineAsync();
            OnManyPropertiesChanged(nameof(CurrentPayMethodVisibility), nameof(CurrentPayMethodLabel));

            CurrentPayMethod = await PaymentHelper.GetFavoritePayMethodAsync();
            OnManyPropertiesChanged(nameof(CurrentPayMethodVisibility), nameof(CurrentPayMethodLabel));
        }

        /// <summary>
        /// Without a session user, any previous pay method is cleared. Loading the pay method runs
        /// in the background while the cart is filled, and the lifecycle handler added here is
        /// removed in OnNotifyDismissAsync.
        /// </summary>
        protected override async Task OnNotifyPresentationCompletedAsync()
        {

            if (TicketingService.Session?.User == null)
            {
                CurrentPayMethod = null;
            }
            LoadSelectedPayMethod().DoNotWait(CoreApp.AppLog);

            await FillShoppingCart();
            CoreApp.GetService<IAppLifecycleService>().AppStateChanged += OnAppStateChanged;
            await base.OnNotifyPresentationCompletedAsync();
        }

        /// <summary>
        /// Hook for derived classes to stop a purchase; by default it always allows it.
        /// </summary>
        protected virtual Task<bool> OnBuyNow()
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Only the number of rows is compared with the number of distinct Ids in the snapshot. For
        /// example, a snapshot with Ids A, A and B (2) against a single current row counts as a
        /// change. The answer index follows the button order, so 1 means No and restores the
        /// snapshot.
        /// </summary>
        protected virtual async Task CheckForChanges()
        {
            var lastList = MenuItems.OfType<SingleTicketModel>().ToList();
            bool changes = lastList.Count != _initialShoppingCartItems.Select(i => i.Id).Distinct().Count();
            if (changes)
            {
                KeepCurrentTimeUpToDate = false;
            }
            if (changes && _displaySavingInfo)
            {
                const int TAG_NO = 1;
                int res = await Presenter.ShowMessageAsync(GetResString(Text.ASK_FOR_SAVING), GetResString(Text.ALERT), UITestAutomation.ASK_FOR_SAVING, new[] {
                                                            GetResString(Text.YES),
                                                            GetResString(Text.NO)});
                if (res == TAG_NO)
                {
                    ShoppingCart.ReplaceItems<ShoppingCartItem>(_initialShoppingCartItems);
                }
            }
        }

        /// <summary>
        /// Dismissal is refused while a purchase is running. Otherwise the user is asked about
        /// unsaved changes first, and the lifecycle handler is removed.
        /// </summary>
        protected override async Task<bool> OnNotifyDismissAsync()
        {
            if (BuyNowCommand.InProgress)
            {
                return false;
            }

            await CheckForChanges();

            CoreApp.GetService<IAppLifecycleService>().AppStateChanged -= OnAppStateChanged;

            return await base.OnNotifyDismissAsync();
        }

        /// <summary>
        /// Sums the rows' Price values and refreshes the header and buy label. It is attached to
        /// each row's AmountChanged and also called after a delete.
        /// </summary>
        protected virtual void CalculateShoppingCartSum()
        {
            Price = MenuItems.OfType<SingleTicketModel>().Sum(t => t.Price);
            OnManyPropertiesChanged(nameof(Header), nameof(BuyNowButtonLabel));
        }

        /// <summary>
        /// Builds new row models on every call. For example, cart entries with Ids A, A and B give
        /// two rows: A with amount 2 and B with amount 1.
        /// </summary>
        public virtual List<MenuItem> LoadShoppingCartItems()
        {
            var shoppingCartItems = new List<MenuItem>();
            // "+" adds a row's entry once more and delete takes every entry of its Id, so the
            // entries of one Id are one row whose Amount counts them.
            foreach (var entries in ShoppingCart.GetItems().GroupBy(i => i.Id).ToList())
            {
                var shoppingCartItem = entries.First();
                IEnumerable<PricedProduct> pricedProducts = null;
                // Relational items pass their web products on to the row, which ValidateTickets
                // later uses for pricing.
                if (shoppingCartItem is RelationalShoppingCartItem rel)
                {
                    pricedProducts = rel.WebApiProducts;
                }
                var ticket = new SingleTicketModel(CoreApp, shoppingCartItem, pricedProducts) 
                {IsTicketAddEnabled = ShoppingCart.IsAddingEnabled, Amount = entries.Count() };
                // "+" and "-" change a row's amount; the sum, header and buy button follow it.
                ticket.AmountChanged += CalculateShoppingCartSum;
                shoppingCartItems.Add(ticket);

                // Any row whose begin parameter is set to "now" turns on the time-keeping loop.
                if (shoppingCartItem?.ProductItem?.Parameters.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.BEGIN)?.SelectedValue is BeginParameter begin && begin.DateTimeNowSelected)
                {
                    KeepCurrentTimeUpToDate = true;
                }
            }

            return shoppingCartItems;
        }

        /// <summary>
        /// The rows are built before the snapshot is taken, and the list is replaced in place
        /// before validation. The validation result becomes both IsBuyingEnabled and the return
        /// value.
        /// </summary>
        public virtual async Task<bool> FillShoppingCart()
        {
            var shoppingCartItems = LoadShoppingCartItems();
            _initialShoppingCartItems = ShoppingCart.GetItems().ToList();
            _shoppingCartItems.ReplaceAll(shoppingCartItems);
            OnPropertyChanged(nameof(MenuItems));

            var res = await ValidateTickets();
            IsBuyingEnabled = res;
            return res;
        }

        /// <summary>
        /// Rebuilds the total from zero over all rows. It raises no notifications itself; its
        /// callers do that.
        /// </summary>
        protected virtual async Task CalculatePrice()
        {
            Price = 0.0m;
            foreach (var item in MenuItems.Where(item => item is SingleTicketModel).Cast<SingleTicketModel>().ToList())
            {
                Price += item.Price;
            }
        }

        /// <summary>
        /// Copies the cart's current IsAddingEnabled to every row after an amount change.
        /// </summary>
        protected virtual void CheckMaxCount()
        {

            foreach (var item in MenuItems.Where(item => item is SingleTicketModel).Cast<SingleTicketModel>().ToList())
            {
                item.IsTicketAddEnabled = ShoppingCart.IsAddingEnabled;
            }
        }

        /// <summary>
        /// For a non-null item, it removes the row and every cart entry with the same Id, since one
        /// row stands for all of them. When no rows remain, the view is dismissed; otherwise the
        /// price and labels are refreshed. A null item shows an error dialog with a fixed message
        /// and returns false.
        /// </summary>
        protected async Task<bool> DeleteItemTask(MenuItem item)
        {
            if (item != null)
            {
                // A delete re-arms the saving prompt, even after a purchase has switched it off.
                _displaySavingInfo = true;
                MenuItems.Remove(item);
                var shoppingCartItem = (item as SingleTicketModel)?.CartItem;
                var items = ShoppingCart.GetItems().Where(s => s.Id == shoppingCartItem?.Id);
                foreach (var i in items)
                {
                    ShoppingCart.RemoveItem(i);
                }

                OnPropertyChanged(nameof(MenuItems));

                if (!MenuItems.OfType<SingleTicketModel>().Any())
                {
                    await Presenter.DismissDialogAsync(this);
                }
                else
                {
                    await CalculatePrice();
                    OnManyPropertiesChanged(nameof(Header), nameof(BuyNowButtonLabel));
                }
                return true;
            }
            else
            {
                var message = "Fehler beim Löschen des Tickets";
                var viewModel = CoreApp.GetService<IInfoDialogViewModel>();
                viewModel.Setup(message, message, UITestAutomation.DELETE_TICKET_ERROR, -1);
                await Presenter.PresentDialogAsync(viewModel);
                return false;
            }
        }

        /// <summary>
        /// Asks the product service for each row's price. A zero price marks every ticket invalid,
        /// but the loop still checks all rows. The stored price is only recomputed when all rows
        /// are valid, while the labels are refreshed either way. With MenuItems null, it returns
        /// true.
        /// </summary>
        private async Task<bool> ValidateTickets()
        {
            var ticketsValid = true;
            if (MenuItems != null)
            {
                foreach (var item in MenuItems.OfType<SingleTicketModel>())
                {
                    var ticketPrice = await _productService.CalculatePrice(item.CartItem.ProductItem.GattungId,
                        item.CartItem.ProductItem.PriceLevelId,
                        item.CartItem.ProductItem.TariffId, item.CartItem.ProductItem.TariffVersion,
                        null, item.WebApiProducts);
                    if (ticketPrice == 0.0m)
                    {
                        ticketsValid = false;
                    }
                }

                if (ticketsValid)
                {
                    await CalculatePrice();
                }

                OnManyPropertiesChanged(nameof(Header), nameof(BuyNowButtonLabel));
            }
            return ticketsValid;
        }

        /// <summary>
        /// Runs as a detached loop that waits one second per pass. A row's begin date is moved to
        /// server time when the begin parameter has MaxCount above 0 and its date has passed; it is
        /// then marked as not chosen by the user and the row's Begin text is refreshed. A return
        /// date whose day is earlier than the begin day is then moved to that day.
        /// </summary>
        private async void StartKeepCurrentTime()
        {
            while (_keepCurrentTimeUpToDate)
            {
                CoreApp.AppLog.Verbose("--##--++ BeginParameter ShoppingCart - Updating Time");
                // The wait comes before each pass, so the first update happens one second after
                // the loop starts.
                await Task.Delay(1000);
                foreach (var item in MenuItems)
                {
                    if (item is SingleTicketModel model && 
                        model.CartItem.ProductItem.Parameters.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.BEGIN)?.SelectedValue is BeginParameter begin)
                    {
                        if (begin.MaxCount > 0 && begin.SelectedDate < _timeService.CurrentServerTime)
                        {
                            begin.SelectedDate = _timeService.CurrentServerTime;
                            begin.UserSelection = false;
                            model.Begin = begin.SelectedItemAsString;
                        }

                        if (model.CartItem.ProductItem.GetParameter(ParamOnScreenTypeType.RETURN_DATE) is ReturnDateParameter retDate)
                        {
                            if (begin.SelectedDate.Date > retDate.SelectedDate.Date)
                            {
                                retDate.SelectedDate = begin.SelectedDate.Date;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Foreground, Initializing and Cleaning keep the begin dates updating; any other state
        /// stops the loop.
        /// </summary>
        private void OnAppStateChanged(object sender, AppStateChangedEventArgs e)
        {
            if (e.CurrentAppState == AppState.Foreground || e.CurrentAppState == AppState.Initializing || e.CurrentAppState == AppState.Cleaning)
            {
                KeepCurrentTimeUpToDate = true;
            }
            else
            {
                KeepCurrentTimeUpToDate = false;
            }
        }

    }
}
