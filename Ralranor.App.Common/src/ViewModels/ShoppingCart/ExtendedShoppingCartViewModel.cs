/*
 * Builds the shopping-cart menu by turning cart items into ticket rows, merging rows that share
 * PriceLevelId and GattungId, then adding a sum row, a placeholder, subclass items and, for
 * pseudonymous sessions, two consent switches. The switch states drive both the buy button
 * (UpdateBuyButton) and the final check in OnBuyNow, and they are switched off each time
 * presentation completes. LoadShoppingCartItems also snapshots the merged rows and the raw cart
 * items. CheckForChanges compares the current rows with that snapshot and can write the saved
 * items back into the cart. Subclasses supply the extra menu items and the per-ticket info text.
 */
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.Services;
using Ralranor.App.Common.ShoppingCart;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing;
using IShoppingCart = Ralranor.App.Common.ShoppingCart.IShoppingCart;
using IShoppingCartItem = Ralranor.App.Common.ShoppingCart.IShoppingCartItem;
using Ralranor.App.UITest.Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Ralranor.App.Common.ViewModels.ShoppingCart
{
    public abstract class ExtendedShoppingCartViewModel : ShoppingCartViewModel, IExtendedShoppingCartViewModel
    {
        /// <summary>
        /// Raw cart items captured by the last LoadShoppingCartItems, one per cart item;
        /// CheckForChanges hands them to ReplaceItems when the saving prompt returns 1.
        /// </summary>
        private List<IShoppingCartItem> _initialShoppingCartItemsList;
        /// <summary>
        /// Copies of the merged ticket rows at load time; starting empty lets CheckForChanges
        /// compare counts before any load.
        /// </summary>
        private List<SingleTicketModel> _initialSingleTicketModelsList = new List<SingleTicketModel>();

        /// <summary>
        /// Appended after the sum and placeholder rows and before the consent switches.
        /// </summary>
        protected abstract List<MenuItem> AdditionalShoppingCartItems();
        protected abstract string GetShoppingCartSingleTicketInfoString(
            IResourcesCacheService resourcesCacheService,
            SingleTicketModel ticket);

        /// <summary>
        /// The same switch instances are reused on every reload, so OnBuyNow can find them in
        /// MenuItems by reference and their states survive a reload.
        /// </summary>
        private readonly SwitchItem _dataProtectionSwitch = new StyledSwitchMenuItem();
        private readonly SwitchItem _termsAndConditionsSwitch = new StyledSwitchMenuItem();


        public ICommand ShowTicketInfoCommand { get; }

        public ExtendedShoppingCartViewModel(ICoreApp coreApp,
            Module.TicketingApp.ITicketingServiceApp ticketingServiceApp,
            ITimeService timeService,
            ICommonProductService commonProductService,
            IShoppingCart shoppingCart,
            IPaymentHelper paymentHelper) :
            base(coreApp, ticketingServiceApp, timeService, commonProductService, shoppingCart, paymentHelper)
        {
            Title = GetResString(Text.SHOPPING_CART);
            SetupAdditionalDataSourceItems();

            // Parameters that are not a SingleTicketModel are ignored.
            ShowTicketInfoCommand = new AsyncCommand(async (s, param) =>
            {
                var selectedTic = param.FirstOrDefault() as SingleTicketModel;
                if (selectedTic != null)
                {
                    string message = GetShoppingCartSingleTicketInfoString(ResourcesCacheService, selectedTic);
                    await Presenter.ShowMessageAsync(message, GetResString(Text.TICKET_DESCRIPTION),
                        UITestAutomation.TICKET_DESCRIPTION,
                        new[] { GetResString(Text.OK) });
                }
            });

            // The dialog is awaited first, so the favorite read afterwards reflects whatever was
            // chosen in it.
            SelectPayMethodCommand = new AsyncCommand(async (s, param) =>
            {
                var selectedPm = param.FirstOrDefault();
                var pmObject = selectedPm as PayMethodModel;
                if (pmObject != null)
                {
                    var vm = paymentHelper.CreatePayMethodsViewModel(PayMethodsViewModelInitType.DismissAfterSelectPayMethodSync);
                    await Presenter.PresentDialogAsync(vm);

                    var favorite = await PaymentHelper.GetFavoritePayMethodAsync();
                    pmObject.SetPayMethod(favorite);
                }
            });
        }

        /// <summary>
        /// Clearing both consents before the base call means a pseudonymous user must accept again
        /// on every presentation.
        /// </summary>
        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            _dataProtectionSwitch.State = false;
            _termsAndConditionsSwitch.State = false;
            await base.OnNotifyPresentationCompletedAsync();
        }

        /// <summary>
        /// The buy button is refreshed only when filling succeeded; on failure it keeps its
        /// previous state.
        /// </summary>
        public override async Task<bool> FillShoppingCart()
        {
            var success = await base.FillShoppingCart();
            if (success)
            {
                UpdateBuyButton();
            }
            // Returns whether filling the cart succeeded.
            return success;
        }

        protected override async Task<bool> OnBuyNow()
        {
            var isPseudonymous = TicketingService.Session?.IsPseudonymous ?? false;
            // A pseudonymous session with neither switch in the menu, or a non-pseudonymous one
            // with both present, means the menu no longer matches the session. The cart is rebuilt
            // and this purchase is refused. A menu holding just one switch does not match either
            // case.
            if ((isPseudonymous && (
                   !MenuItems.Contains(_dataProtectionSwitch) &&
                   !MenuItems.Contains(_termsAndConditionsSwitch)))
                || (isPseudonymous == false && (
                   MenuItems.Contains(_dataProtectionSwitch) &&
                   MenuItems.Contains(_termsAndConditionsSwitch))))
            {
                await this.FillShoppingCart();

                return false;
            }

            // Buying is allowed without consent for non-pseudonymous sessions; a null session
            // counts as non-pseudonymous.
            var allowBuyingInPseudonymousMode = !isPseudonymous ||
                (_dataProtectionSwitch.State && _termsAndConditionsSwitch.State);

            return allowBuyingInPseudonymousMode;
        }


        public override List<MenuItem> LoadShoppingCartItems()
        {
            var allShoppingCartItems = ShoppingCart.GetItems().ToList();
            var singleTicketModels = new List<SingleTicketModel>();
            var items = new List<SingleTicketModel>();
            var results = new List<MenuItem>();
            foreach (var c in allShoppingCartItems)
            {
                // Each cart item gets its own model, hooked so that changing its amount
                // recalculates the sum.
                var ticket = new SingleTicketModel(CoreApp, c, (c as RelationalShoppingCartItem)?.WebApiProducts)
                {
                    IsTicketAddEnabled = ShoppingCart.IsAddingEnabled
                };
                ticket.AmountChanged += CalculateShoppingCartSum;
                singleTicketModels.Add(ticket);

                // A BEGIN parameter set to "now" turns on live time updates; nothing in this
                // method turns them off again.
                if (c?.ProductItem?.Parameters?.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.BEGIN)?.SelectedValue is BeginParameter parameter &&
                    parameter.DateTimeNowSelected)
                {
                    KeepCurrentTimeUpToDate = true;
                }
            }

            // Merges models by PriceLevelId and GattungId. For example, cart items A, B and C
            // where B matches A give two rows: A's Amount is raised once for B, and C stays
            // separate.
            foreach (var ticket in singleTicketModels)
            {
                var currentSingleTicketModel = items.FirstOrDefault(t =>
                    t.CartItem.ProductItem.PriceLevelId == ticket.CartItem.ProductItem.PriceLevelId &&
                    t.CartItem.ProductItem.GattungId == ticket.CartItem.ProductItem.GattungId);
                if (currentSingleTicketModel != null)
                {
                    currentSingleTicketModel.Amount++;
                }
                else
                {
                    items.Add(ticket);
                }
            }
            // Assigning Price runs the override below, which updates any sum row already in
            // MenuItems; the new sum row is then given the same value.
            Price = items.Sum(t => t.Price);
            results.AddRange(items);
            results.Add(new ShoppingCartSumMenuItem
            {
                Price = Price
            });
            results.Add(new StyledPlaceholderMenuItem(CoreApp));
            results.AddRange(AdditionalShoppingCartItems());
            // The switches go last, and only for pseudonymous sessions, which is what OnBuyNow's
            // presence check relies on.
            if (TicketingService.Session?.IsPseudonymous ?? false)
            {
                results.Add(_dataProtectionSwitch);
                results.Add(_termsAndConditionsSwitch);
            }

            _initialShoppingCartItemsList = new List<IShoppingCartItem>();

            _initialSingleTicketModelsList = new List<SingleTicketModel>();
            // Rows are copied so that later amount changes on the displayed rows don't alter the
            // snapshot.
            _initialSingleTicketModelsList.AddRange(items.Select(gt => SingleTicketModel.CreateCopy(CoreApp, gt)));
            // Taken from the unmerged models, so it holds every cart item, including those whose
            // rows were merged.
            _initialShoppingCartItemsList.AddRange(singleTicketModels.Select(ut => ut.CartItem));
            return results;
        }

        protected override async Task CheckForChanges()
        {
            var currentTicketViewModels = MenuItems.OfType<SingleTicketModel>().ToList();
            // A different row count counts as a change right away; otherwise the amounts are
            // compared row by row.
            bool itemChanged = (_initialSingleTicketModelsList?.Count ?? 0) != currentTicketViewModels.Count;
            if (!itemChanged)
            {
                foreach (var currentSingleTicketModel in currentTicketViewModels)
                {
                    var initialSingleTicketModel = _initialSingleTicketModelsList?.FirstOrDefault(t =>
                                                       t.CartItem.ProductItem.PriceLevelId == currentSingleTicketModel.CartItem.ProductItem.PriceLevelId &&
                                                       t.CartItem.ProductItem.GattungId == currentSingleTicketModel.CartItem.ProductItem.GattungId);
                    // A current row with no snapshot row of the same ids does not count as a
                    // change; only an amount mismatch on a matched row does (for example, snapshot
                    // 2 against current 3).
                    if (initialSingleTicketModel is { } && initialSingleTicketModel.Amount != currentSingleTicketModel.Amount)
                    {
                        itemChanged = true;
                        break;
                    }
                }
            }

            if (itemChanged)
            {
                // Live time updates stop as soon as a change is found, whether or not the prompt
                // is shown.
                KeepCurrentTimeUpToDate = false;
                if (_displaySavingInfo)
                {
                    int result = await Presenter.ShowMessageAsync(GetResString(Text.ASK_FOR_SAVING),
                        GetResString(Text.ALERT), UITestAutomation.ASK_FOR_SAVING,
                        new[] { GetResString(Text.YES), GetResString(Text.NO) });
                    if (result == 1)
                    {
                        // Writes the items captured at load time back into the cart, dropping the
                        // amount edits.
                        ShoppingCart.ReplaceItems<ShoppingCartItem>(_initialShoppingCartItemsList);
                    }
                }
            }
        }

        /// <summary>
        /// Each touch action resolves ITermsHelper when it runs, and each state change re-evaluates
        /// the buy button.
        /// </summary>
        private void SetupAdditionalDataSourceItems()
        {
            _dataProtectionSwitch.Title = GetResString(Text.ACCEPT_DATA_PROTECTION);
            _dataProtectionSwitch.SubTitle = GetResString(Text.OPEN_WITH_CLICK);
            _dataProtectionSwitch.TouchCommand = new AsyncCommand(async () => await this.CoreApp.GetService<ITermsHelper>().OpenDataProtectionCommand());
            _termsAndConditionsSwitch.Title = GetResString(Text.ACCEPT_TERMS);
            _termsAndConditionsSwitch.SubTitle = GetResString(Text.OPEN_WITH_CLICK);
            _termsAndConditionsSwitch.TouchCommand = new AsyncCommand(async () => await this.CoreApp.GetService<ITermsHelper>().OpenTermsCommand());

            _dataProtectionSwitch.StateChangedCommand = new ActionCommand(UpdateBuyButton);
            _termsAndConditionsSwitch.StateChangedCommand = new ActionCommand(UpdateBuyButton);
        }

        /// <summary>
        /// Keeps the enabled flag and the command's CanExecute set from the same evaluation, so
        /// they cannot disagree.
        /// </summary>
        protected void UpdateBuyButton()
        {
            bool isBuyButtonActive = IsBuyButtonActive();
            IsBuyingEnabled    = isBuyButtonActive;
            BuyNowCommand.CanExecute = isBuyButtonActive;
        }

        /// <summary>
        /// Follows the same rule as the final check in OnBuyNow: consent is needed only in a
        /// pseudonymous session, and then both switches must be on.
        /// </summary>
        private bool IsBuyButtonActive()
        {
            var isPseudonymous = TicketingService.Session?.IsPseudonymous ?? false;
            bool isButtonActive = isPseudonymous == false ||
                (_dataProtectionSwitch.State && _termsAndConditionsSwitch.State);
            return isButtonActive;
        }

        /// <summary>
        /// On every assignment, the first sum row in MenuItems is updated too; if there is none,
        /// only the base value changes.
        /// </summary>
        protected override decimal Price
        {
            get => base.Price;
            set
            {
                base.Price = value;
                var shoppingCartSum = MenuItems.OfType<ShoppingCartSumMenuItem>().FirstOrDefault();
                if (shoppingCartSum != null)
                {
                    shoppingCartSum.Price = Price;
                }
            }
        }
    }
}
