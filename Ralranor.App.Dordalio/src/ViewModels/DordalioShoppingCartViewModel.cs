/*
 * Shows the shopping cart as a menu and gates the buy button on consent for pseudonymous sessions.
 * LoadShoppingCartItems turns cart items into ticket rows merged by price level and GattungId, and
 * adds a sum row, a pay method row and, for pseudonymous sessions, two consent switches. It also
 * keeps a snapshot of the cart that CheckForChanges compares against, so the user can restore the
 * earlier cart. The Price setter, the switch callbacks and FillShoppingCart keep the sum row and
 * the buy button's enabled state in step with the rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.ShoppingCart;
using Ralranor.App.Common.ViewModels.ShoppingCart;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.ProductParameter;
using Ralranor.App.UITest.Shared;
using Ralranor.App.UITest.Shared.Dordalio;
using Ralranor.App.Dordalio.Models;
using Ralranor.App.Dordalio.Utilities;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Common.Services;
using ICommand= Ralranor.App.Core.Contracts.ICommand;
using IShoppingCartItem = Ralranor.App.Common.ShoppingCart.IShoppingCartItem;
using BeginParameter = Ralranor.App.Common.ProductPresentation.ProductParameter.BeginParameter;

namespace Ralranor.App.Dordalio.ViewModels
{
    public class DordalioShoppingCartViewModel : ShoppingCartViewModel
    {
        protected IAppContext App => CoreApp.Current;
        /// <summary>
        /// Both switches are created once and reused across reloads, so OnBuyNow can tell whether
        /// they are currently in the menu with MenuItems.Contains.
        /// </summary>
        private readonly SwitchItem _dataProtectionSwitch = new StyledSwitchMenuItem();
        private readonly SwitchItem _termsAndConditionsSwitch = new StyledSwitchMenuItem();
        /// <summary>
        /// Holds the cart items as they were at the last load, with no merging, so CheckForChanges
        /// can put them back into the cart.
        /// </summary>
        private List<IShoppingCartItem> _initialShoppingCartItemsList;
        /// <summary>
        /// Holds one entry per merged ticket row from the last load, made with
        /// SingleTicketModel.CreateCopy, so CheckForChanges can compare row amounts against it.
        /// </summary>
        private List<SingleTicketModel> _initialSingleTicketModelsList = new List<SingleTicketModel>();
        /// <summary>
        /// Stays null until a load finds a pay method, so OnSetCurrentPayMethod updates it only
        /// when it exists.
        /// </summary>
        private DordalioPayMethodModel _dordalioPayMethodModel;

        public DordalioShoppingCartViewModel(IAppContext app)
            : base(app.Resolve<ICoreApp>(), app.Resolve<ITicketingServiceApp>(), app.Resolve<ITimeService>(), app.Resolve<ICommonProductService>(),
                app.Resolve<Common.ShoppingCart.IShoppingCart>(), app.Resolve<IPaymentHelper>())
        {
            Title = app.GetResString(Text.SHOPPING_CART);
            var paymentHelper = App.Resolve<IPaymentHelper>();

            // Sets titles and commands on the two switches once, before any load can add them to
            // the menu.
            SetupAdditionalDataSourceItems();

            ShowTicketInfoCommand = new AsyncCommand(async (s, param) =>
            {
                // Runs only when the first command parameter is a ticket row; any other parameter
                // does nothing.
                if (param.FirstOrDefault() is SingleTicketModel model)
                {
                    string message = DordalioStringBuilder.GetShoppingCartSingleTicketInfoString(App, model);
                    await App.Presenter.ShowMessageAsync(
                        message,
                        app.GetResString(Text.TICKET_INFORMATION),
                        UITestAutomationDordalio.TICKET_DESCRIPTION,
                        app.GetResString(Text.OK));
                }
            });

            SelectPayMethodCommand = new AsyncCommand(async (s, param) =>
            {
                var o = param.FirstOrDefault();

                if (o is DordalioPayMethodModel model)
                {
                    // The dialog is created to assign a favorite pay method, so after it closes
                    // the favorite is read back and shown on the row that was tapped.
                    IPayMethodsViewModel vm = paymentHelper.CreatePayMethodsViewModel(
                        PayMethodsViewModelInitType.AssignFavoritePayMethod);

                    await App.Presenter.PresentDialogAsync(vm);
                    var currentModel = await PaymentHelper.GetFavoritePayMethodAsync();
                    model.SetPayMethod(currentModel);
                }
            });

            // Recomputes the buy button after every purchase attempt, because the session or the
            // switch states may have changed during it.
            BuyNowCommand.AfterExecuteTasks.Add(() =>
            {
                UpdateBuyButton();
                return Task.CompletedTask;
            });
        }

        public ICommand ShowTicketInfoCommand { get; }

        public override string BuyNowButtonLabel => App.GetResString(Text.BUY);

        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            // Both switches are cleared each time the view is presented, so consent has to be
            // given again before every purchase.
            _dataProtectionSwitch.State = false;
            _termsAndConditionsSwitch.State = false;

            await base.OnNotifyPresentationCompletedAsync();
        }

        protected override void OnSetCurrentPayMethod()
        {
            base.OnSetCurrentPayMethod();

            if (CurrentPayMethod != null)
            {
                _dordalioPayMethodModel?.SetPayMethod(CurrentPayMethod);
            }
        }

        protected override async Task<bool> OnBuyNow()
        {
            // A missing session counts as not pseudonymous.
            bool isPseudonymous = TicketingService.Session?.IsPseudonymous ?? false;

            // The switches are in the menu only if the session was pseudonymous at the last load.
            // If that no longer matches, for example the session became pseudonymous after the
            // load, the menu is rebuilt and this attempt returns false.
            if ((isPseudonymous
                && !MenuItems.Contains(_dataProtectionSwitch)
                && !MenuItems.Contains(_termsAndConditionsSwitch))
                || (!isPseudonymous && MenuItems.Contains(_dataProtectionSwitch) && MenuItems.Contains(_termsAndConditionsSwitch)))
            {
                await FillShoppingCart();
                return false;
            }

            // A pseudonymous purchase goes ahead only when both switches are on; otherwise it
            // always goes ahead.
            return !isPseudonymous || (_dataProtectionSwitch.State && _termsAndConditionsSwitch.State);
        }

        public override async Task<bool> FillShoppingCart()
        {
            var success = await base.FillShoppingCart();
            if (success)
            {
                // The buy button is updated only after a successful fill, because the menu and
                // therefore the switches may have changed.
                UpdateBuyButton();
            }

            // Returns whether filling the cart succeeded.
            return success;
        }

        public override List<MenuItem> LoadShoppingCartItems()
        {
            var initialItems = ShoppingCart.GetItems().ToList();
            var uiTickets = new List<SingleTicketModel>();
            var uiDistinctTickets = new List<SingleTicketModel>();
            var menu = new List<MenuItem>
                {
                    new StyledPlaceholderMenuItem(CoreApp)
                };

            // Creates one ticket row per cart item. Each row's AmountChanged event reruns the sum.
            foreach (var item in initialItems)
            {
                var ticket = new SingleTicketModel(CoreApp, item, (item as RelationalShoppingCartItem)?.WebApiProducts)
                {
                    IsTicketAddEnabled = ShoppingCart.IsAddingEnabled
                };
                ticket.AmountChanged += CalculateShoppingCartSum;
                uiTickets.Add(ticket);
                var param = item?.ProductItem?.Parameters.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.BEGIN)?.SelectedValue;
                // Turns on KeepCurrentTimeUpToDate when any item's begin parameter chose the
                // current time; later cart changes turn it off again in CheckForChanges.
                if (param is BeginParameter beginParameter && beginParameter.DateTimeNowSelected)
                {
                    KeepCurrentTimeUpToDate = true;
                }
            }
            // Merges rows that share both PriceLevelId and GattungId. For example, with three cart
            // items where two share both ids, two rows remain and the Amount of the first matching
            // row goes up by one for the duplicate.
            foreach (var ticket in uiTickets)
            {
                var alreadyExistentProductItem =
                        uiDistinctTickets.FirstOrDefault(
                            t =>
                            t.CartItem.ProductItem.PriceLevelId == ticket.CartItem.ProductItem.PriceLevelId
                            && t.CartItem.ProductItem.GattungId == ticket.CartItem.ProductItem.GattungId);

                if (alreadyExistentProductItem is object)
                {
                    alreadyExistentProductItem.Amount++;
                }
                else
                {
                    uiDistinctTickets.Add(ticket);
                }
            }

            // The sum row gets Price explicitly because the menu is still a local list here, so
            // the Price setter cannot yet find the sum row in MenuItems.
            Price = uiDistinctTickets.Sum(t => t.Price);

            menu.AddRange(uiDistinctTickets);
            menu.Add(new ShoppingCartSumMenuItem
            {
                Price = Price
            });
            menu.Add(new StyledPlaceholderMenuItem(CoreApp));

            if (CurrentPayMethod == null)
            {
                // When no pay method was chosen yet, falls back to the favorite pay method that is
                // available offline. If that also yields null, no pay method row is added.
                CurrentPayMethod = PaymentHelper.GetFavoritePayMethodOffline();
            }

            if (CurrentPayMethod != null)
            {
                _dordalioPayMethodModel = new DordalioPayMethodModel(CurrentPayMethod);
                menu.Add(_dordalioPayMethodModel);
            }

            // The consent switches are shown only to pseudonymous sessions, and OnBuyNow relies on
            // this.
            if (TicketingService.Session?.IsPseudonymous ?? false)
            {
                menu.Add(_dataProtectionSwitch);
                menu.Add(_termsAndConditionsSwitch);
            }

            // The snapshot is rebuilt on every load, so CheckForChanges compares against the most
            // recent load and not the first one.
            _initialShoppingCartItemsList = new List<IShoppingCartItem>();
            _initialSingleTicketModelsList = new List<SingleTicketModel>();
            _initialSingleTicketModelsList.AddRange(uiDistinctTickets.Select(gt => SingleTicketModel.CreateCopy(CoreApp, gt)));
            _initialShoppingCartItemsList.AddRange(uiTickets.Select(ut => ut.CartItem));

            return menu;
        }

        protected override async Task CheckForChanges()
        {
            var currentTicketMenuItems = MenuItems.OfType<SingleTicketModel>().ToList();

            // A different number of merged rows counts as a change. A missing snapshot counts as
            // zero rows.
            var itemChanges = (_initialSingleTicketModelsList?.Count ?? 0) != currentTicketMenuItems.Count;

            if (!itemChanges)
            {
                // With equal counts, only rows whose price level and GattungId match a snapshot
                // row and whose Amount differs count as a change. A row with no match is not
                // counted.
                foreach (var currentSingleTicketModel in currentTicketMenuItems)
                {
                    var alreadyExistentSingleTicketModel =
                        _initialSingleTicketModelsList?.FirstOrDefault(
                            t =>
                            t.CartItem.ProductItem.PriceLevelId == currentSingleTicketModel.CartItem.ProductItem.PriceLevelId
                            && t.CartItem.ProductItem.GattungId == currentSingleTicketModel.CartItem.ProductItem.GattungId);

                    if (alreadyExistentSingleTicketModel is object
                        && alreadyExistentSingleTicketModel.Amount != currentSingleTicketModel.Amount)
                    {
                        itemChanges = true;
                        break;
                    }
                }
            }

            if (itemChanges)
            {
                KeepCurrentTimeUpToDate = false;
                // With the saving prompt enabled, a result of 0 from the two-button message, the
                // first option, puts the unmerged items from the last load back into the cart.
                if (_displaySavingInfo)
                {
                    if (await App.Presenter.ShowMessageAsync(
                            App.GetResString(Text.MSG_SAVE_RESTORE),
                            App.GetResString(Text.NOTE),
                            UITestAutomation.ASK_FOR_SAVING,
                            App.GetResString(Text.YES),
                            App.GetResString(Text.NO)) == 0)
                    {
                        ShoppingCart.ReplaceItems<ShoppingCartItem>(_initialShoppingCartItemsList);
                    }
                }
            }
        }

        private void SetupAdditionalDataSourceItems()
        {
            _dataProtectionSwitch.Title = App.GetResString(Text.DATA_PROTECTION);
            _dataProtectionSwitch.SubTitle = App.GetResString(Text.CONFIRM);
            // Tapping a switch row opens the data protection or terms text, while flipping its
            // state goes through StateChangedCommand below.
            _dataProtectionSwitch.TouchCommand = new AsyncCommand(async () =>
            {
                await App.Resolve<Common.Commands.ITermsHelper>().OpenDataProtectionCommand();
            });

            _termsAndConditionsSwitch.Title = App.GetResString(Text.TERMS_CONDITIONS);
            _termsAndConditionsSwitch.SubTitle = App.GetResString(Text.CONFIRM);
            _termsAndConditionsSwitch.TouchCommand = new AsyncCommand(async () =>
            {
                await App.Resolve<Common.Commands.ITermsHelper>().OpenTermsCommand();
            });

            // Each flip of either switch recomputes whether the buy button is enabled.
            _dataProtectionSwitch.StateChangedCommand = new ActionCommand(UpdateBuyButton);
            _termsAndConditionsSwitch.StateChangedCommand = new ActionCommand(UpdateBuyButton);
        }

        protected override Task CalculatePrice()
        {
            // Sums only ticket rows, so the sum, placeholder and pay method rows do not affect the
            // price.
            Price = MenuItems.OfType<SingleTicketModel>().Sum(t => t.Price);

            return Task.CompletedTask;
        }

        protected override decimal Price
        {
            get => base.Price;
            set
            {
                base.Price = value;
                // Mirrors every new price onto the sum row when it is in MenuItems; before the
                // first load there is none, and only the base value is set.
                var shoppingCartSumItem = MenuItems.OfType<ShoppingCartSumMenuItem>().FirstOrDefault();
                if (shoppingCartSumItem is object)
                {
                    shoppingCartSumItem.Price = Price;
                }
            }
        }

        private void UpdateBuyButton()
        {
            var isBuyButtonActive = IsBuyButtonActive();
            // Sets both the view's flag and the command's CanExecute, so the button's look and the
            // command's availability stay in step.
            IsBuyingEnabled = isBuyButtonActive;
            BuyNowCommand.CanExecute = isBuyButtonActive;
        }

        private bool IsBuyButtonActive()
        {
            // A missing session counts as not pseudonymous, which always enables buying; otherwise
            // both switches must be on.
            return !(TicketingService.Session?.IsPseudonymous ?? false)
                            || (_dataProtectionSwitch.State && _termsAndConditionsSwitch.State);
        }
    }
}
