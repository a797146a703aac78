/*
 * Shows the user's stored payment methods as a menu list, followed by an add-new entry and a
 * spacer. When opened from guest checkout, it also adds a button that goes on to ticket purchase.
 * Loading first fills the list from the offline cache and then from the server, and each pass
 * rebuilds the whole list through UpdatePayMethodList. Selecting an entry restyles every pay
 * method, saves it as the favourite in a way that depends on InitType, and may close the dialog.
 * Prepaid cards can be topped up, after which the list reloads. Deleting removes the row at once,
 * asks for confirmation on prepaid cards that hold a balance, and puts the row back at its old
 * position if the user declines or the deletion fails.
 */
namespace Ralranor.App.Common.ViewModels.Settings
{
    using Ralranor.Api.Core.Extensions;
    using Ralranor.App.Common.Commands;
    using Ralranor.App.Common.Extensions;
    using Ralranor.App.Common.Models;
    using Ralranor.App.Common.MenuItems;
    using Ralranor.App.Common.Payment;
    using Ralranor.App.Common.Theme;
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Architecture.Commands;
    using Ralranor.App.Core.Collections;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Core.Contracts.UserInterface;
    using Ralranor.App.Core.Menus;
    using Ralranor.App.Core.Storage.DataSources;
    using Ralranor.App.Core.Utilities;
    using Ralranor.App.Module.Payment;
    using Ralranor.App.Module.Payment.LogPay;
    using Ralranor.App.Module.TicketingApp;
    using Ralranor.App.Module.VasWebApi;
    using Ralranor.App.Module.VasWebApi.Contracts.Payment;
    using Ralranor.App.Module.VasWebApi.WebApi;
    using Ralranor.App.UITest.Shared;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using Text = Ralranor.App.Module.Ticketing.Text;

    public class PayMethodsViewModel : MenuViewModel, IPayMethodsViewModel
    {
        public readonly AddNewPayMethodItem AddItem;
        public readonly ButtonItem GoToTicketPurchaseItem;

        private readonly IPaymentHelper _paymentHelper;
        /// <summary>
        /// Backing list of the in-memory data source assigned to MenuItems, so replacing or
        /// inserting entries here changes what the menu shows.
        /// </summary>
        protected readonly ObservableList<MenuItem> PayMethods;

        public PayMethodsViewModel(ICoreApp coreApp, IPaymentHelper paymentHelper)
            : base(coreApp)
        {
            _paymentHelper = paymentHelper;

            PayMethods = new ObservableList<MenuItem>();

            // Appended after the real pay methods on every rebuild, so it stays the first
            // non-payment row.
            AddItem = new AddNewPayMethodItem(null)
            {
                TestAutomationId = "AddPayMethodButton",
                TitleImageResource = CommonImageRessource.ICON_PAYMENTS_NEW,
                Title = this.GetResString(Text.PAYMENT_METHODS_ADD_NEW)
            };
            // Opens the registration dialog that the payment helper builds, passing this view
            // model to it.
            AddItem.ButtonCommand = new AsyncCommand(AddItem, async () => {
                var registerPayMethodViewModel = _paymentHelper.CreateRegisterPayMethodViewModel(this);

                await Presenter.PresentDialogAsync(registerPayMethodViewModel);
            });

            GoToTicketPurchaseItem = new StyledButtonMenuItem(CoreApp, null, null)
            {
                TestAutomationId = "GoToTicketPurchaseButton",
                Title = this.GetResString(Text.GO_TO_TICKET_PURCHASE)
            };
            GoToTicketPurchaseItem.ButtonCommand = new AsyncCommand(GoToTicketPurchaseItem, async () => {
                await Presenter.DismissDialogAsync(this);
            });

            var datasource = new InMemoryDataSource<MenuItem>(PayMethods);
            // The item is cast with 'as', so rows that are not PayMethodModel (the add entry,
            // placeholders, the purchase button) arrive as null and DeleteItemTask returns false
            // for them.
            datasource.DeleteItemTask = item => DeleteItemTask(item as PayMethodModel);

            MenuItems = datasource;

            SelectItemCommand = new AsyncCommand(async (s, param) =>
            {
                // Only a PayMethodModel passed as the first parameter counts as a selection; any
                // other row makes the command do nothing.
                var selectedPayMethod = param?.FirstOrDefault() as PayMethodModel;
                if (selectedPayMethod != null)
                {
                    // Every pay method in the list is restyled, not only the tapped one; with
                    // methods A, B and C and B selected, B gets the active flag and colours while
                    // A and C are reset to the inactive ones.
                    foreach (var payModel in MenuItems.OfType<PayMethodModel>())
                    {
                        payModel.IsActivatedPayment = payModel == selectedPayMethod;
                        payModel.ColorBackground = payModel == selectedPayMethod ?
                            CommonColor.PayMethodActiveBackground : CommonColor.PayMethodInactiveBackground;
                        payModel.ColorForeground = payModel == selectedPayMethod ?
                            CommonColor.PayMethodActiveContent : CommonColor.PayMethodInactiveContent;
                        payModel.ColorForegroundSecondary = payModel == selectedPayMethod ?
                            CommonColor.PayMethodActiveContentSecondary : CommonColor.PayMethodInactiveContentSecondary;
                    }

                    // For these two modes the favourite is saved in the background and the command
                    // does not wait for it; the app log is passed to DoNotWait.
                    if (InitType == PayMethodsViewModelInitType.Default ||
                        InitType == PayMethodsViewModelInitType.DismissAfterSelectPayMethodAsync)
                    {
                        _paymentHelper.SetFavoritePayMethodAsync(selectedPayMethod.WebApiPayMethod).DoNotWait(CoreApp.AppLog);
                    }

                    // Set on every valid selection, whether or not the favourite save succeeds.
                    UserChangedFavouritePaymethod = true;

                    // Default mode keeps the list open after a selection, and every other mode
                    // closes it.
                    if (InitType != PayMethodsViewModelInitType.Default)
                    {
                        if (InitType != PayMethodsViewModelInitType.DismissAfterSelectPayMethodAsync)
                        {
                            // For modes other than Default and DismissAfterSelectPayMethodAsync,
                            // the favourite is saved only here, awaited behind a spinner, and the
                            // command's success flag is taken from the first tuple element of the
                            // result.
                            var mls = new AsyncCommand(async (cmd, p) =>
                            {
                                var result = await _paymentHelper.SetFavoritePayMethodAsync(selectedPayMethod.WebApiPayMethod);

                                cmd.Successfull = result.Item1;
                            });

                            mls.AddSpinner(CoreApp, true);

                            await mls.Execute();
                        }

                        await Presenter.DismissDialogAsync(this);
                    }
                }
            });

            PrepaidTopUpCommand = new AsyncCommand(async (s, param) =>
            {
                var selectedPayMethod = param?.FirstOrDefault() as PayMethodModel;
                // Top-up applies only to prepaid cards; other types or a missing parameter are
                // ignored.
                if (selectedPayMethod != null && selectedPayMethod.Type == ChargeCardTypeEnum.PrepaidCard)
                {
                    var topUploadCommand = new AsyncCommand(async (cmd, p) =>
                    {
                        // The provider is resolved as the LogPay provider and then cast with 'as'
                        // to the top-up interface.
                        var paymentProviderTopUp = CoreApp.GetService<ILogPayPaymentProvider>() as IPaymentProviderTopUp;
                        var parameter = new PayMethodTopUpParameters()
                        {
                            PayMethodId = selectedPayMethod.WebApiPayMethod.Ident
                        };

                        var topUpResult = await paymentProviderTopUp.TopUpPayMethod(parameter, null, CancellationToken.None);
                        // The list is reloaded only after a successful top-up so that updated
                        // values are shown.
                        if (topUpResult == TopUpError.None)
                        {
                            await LoadPayMethods();
                        }

                        cmd.Successfull = (topUpResult == TopUpError.None);
                    })
                    {
                        Status = this.GetResString(Text.TOP_UP_PREPAID_IN_PROGRESS)
                    };

                    // The progress view model is bound to the top-up command before it runs, with
                    // RedirectExternal switched on.
                    var vm = CoreApp.GetService<ICommandProgressViewModel>();
                    vm.Command = topUploadCommand;
                    vm.RedirectExternal = true;

                    await topUploadCommand.Execute();
                }
            });

            BackImage = CommonImageRessource.ICON_NAV_BACK;
            BackCommand = new AsyncCommand(async () =>
            {
                // go back
                await Presenter.DismissDialogAsync(this);
            });

            Header = this.GetResString(Text.PAYMETHODS);
            DetailText = this.GetResString(Text.PAYMETHODS_ENCRYPTED);

            Config.TitleStyle = MenuViewModelTitleStyle.NavigationCenter;

            // Builds the list once with no pay methods, so the add entry is present before the
            // first load finishes.
            UpdatePayMethodList(new List<MenuItem>());
        }

        public ICommand SelectItemCommand { get; }
        public ICommand PrepaidTopUpCommand { get; }

        public PayMethodsViewModelInitType InitType { get; set; }

        public VisibilityState LoadingPayMethodsInProgress
        {
            get { return Get<VisibilityState>(); }
            set { Set(value); }
        }

        public bool UserChangedFavouritePaymethod { get; private set; }

        protected override Task OnNotifyPresentationCompletedAsync()
        {
            // Loading starts after the dialog has been presented and is not awaited; the app log
            // is passed to DoNotWait.
            LoadPayMethods().DoNotWait(CoreApp.AppLog);

            return base.OnNotifyPresentationCompletedAsync();
        }

        /// <summary>
        /// Runs in two phases: cached methods are shown first and hide the loading indicator, then
        /// server results replace them, but only when the helper reports that they came from the
        /// server. It returns the online result even when that result was not used or is null.
        /// </summary>
        public async Task<IEnumerable<PayMethodModel>> LoadPayMethods()
        {
            LoadingPayMethodsInProgress = VisibilityState.Visible;

            // load pay methods from cache
            var cachedPayMethods = await _paymentHelper.GetPayMethodModelsOfflineAsync();
            if (cachedPayMethods != null && cachedPayMethods.Any())
            {
                var items = cachedPayMethods.Cast<MenuItem>();
                if (items != null)
                {
                    UpdatePayMethodList(items);
                    LoadingPayMethodsInProgress = VisibilityState.Collapsed;
                }
            }

            // load pay methods from server
            var (onlinePayMethods, fromServer) = await _paymentHelper.GetPayMethodModelsAsync();
            if (onlinePayMethods?.Any() == true)
            {
                var items = onlinePayMethods.Cast<MenuItem>();
                if (items != null && fromServer)
                {
                    UpdatePayMethodList(items);                   
                    LoadingPayMethodsInProgress = VisibilityState.Collapsed;
                }
            }

            // Hides the indicator whatever the outcome of either phase, including an empty cache
            // and an empty server result.
            LoadingPayMethodsInProgress = VisibilityState.Collapsed;

            if (MenuItems.Count == 0)
            {
                UpdatePayMethodList(new List<MenuItem>());
            }

            return onlinePayMethods;
        }

        /// <summary>
        /// Rebuild order is pay methods, add entry, spacer, then, for guest checkout only, the
        /// purchase button and a second spacer. For example, two methods give four rows in Default
        /// mode and six rows from guest checkout.
        /// </summary>
        protected virtual void UpdatePayMethodList(IEnumerable<MenuItem> paymethods)
        {
            var nextPayMethods = new List<MenuItem>(paymethods)
            {
                AddItem,
                (MenuItem)new StyledPlaceholderMenuItem(CoreApp, null) 
            };

            if (InitType == PayMethodsViewModelInitType.FromGuestCheckOut)
            {
                nextPayMethods.Add(GoToTicketPurchaseItem);
                nextPayMethods.Add((MenuItem)new StyledPlaceholderMenuItem(CoreApp, null));
            }

            PayMethods.ReplaceAll(nextPayMethods);

            // ReplaceAll swaps the whole content, and MenuItems is then announced as changed for
            // bound views.
            OnManyPropertiesChanged(nameof(MenuItems));
        }

        private async Task<bool> DeleteItemTask(PayMethodModel item)
        {
            var ticketService = CoreApp.GetService<ITicketingServiceApp>();
            // The index is captured before removal so a failed or declined deletion can reinsert
            // the row at the same place.
            var position = PayMethods.IndexOf(item);

            if (item == null)
            {
                return false;
            }

            // Starts as true, so cards that are not prepaid, or prepaid cards at or below the
            // threshold, go straight to deletion without a prompt.
            bool deletable = true;

            // remove item locally
            MenuItems.Remove(item);
            OnPropertyChanged(nameof(MenuItems));

            // Confirmation is asked only for prepaid cards with a balance above 0.1; a balance of
            // 0.10 deletes without a prompt, while 0.11 prompts.
            if (item.Type == ChargeCardTypeEnum.PrepaidCard && item.PrepaidAmount > 0.1m)
            {
                var message = this.GetResString(Text.PREPAID_DELETE_INFO);

                // This list is handed to the dialog in Setup and filled with the Yes and No
                // buttons afterwards.
                var items = new ObservableList<MenuItem>();

                var errorDialogViewModel = CoreApp.GetService<IErrorDialogViewModel>();
                errorDialogViewModel.Setup(message,
                    message,
                    UITestAutomation.PREPAID_DELETE_INFO,
                    items);

                var yesButtonModel = new StyledButtonMenuItem(CoreApp, null, null)
                {
                    TestAutomationId = errorDialogViewModel.ErrorDialogYesButtonAutomationId,
                    Title = this.GetResString(Text.YES)
                };
                yesButtonModel.ButtonCommand = new AsyncCommand(yesButtonModel, async () =>
                {
                    // Both buttons write the captured local flag before closing the dialog; the
                    // flag is read once PresentDialogAsync returns.
                    deletable = true;
                    await Presenter.DismissDialogAsync(errorDialogViewModel);
                });

                var noButtonModel = new StyledButtonMenuItem(CoreApp, ButtonColorsModel.CANCEL, null)
                {
                    TestAutomationId = errorDialogViewModel.ErrorDialogNoButtonAutomationId,
                    Title = this.GetResString(Text.NO)
                };
                noButtonModel.ButtonCommand = new AsyncCommand(noButtonModel, async () =>
                {
                    deletable = false;
                    await Presenter.DismissDialogAsync(errorDialogViewModel);
                });
                
                items.Add(yesButtonModel);
                items.Add(noButtonModel);

                await Presenter.PresentDialogAsync(errorDialogViewModel);
            }

            if (deletable)
            {
                // On success the row stays removed and true is returned.
                var result = await _paymentHelper.DeletePayMethodAsync(item);
                // On failure the row is reinserted at its old index, re-enabled and an error
                // dialog is shown.
                if (result)
                {
                    return result;
                }

                // restore item after an error
                PayMethods.Insert(position, item);
                OnPropertyChanged(nameof(MenuItems));

                item.IsEnabled = true;

                var message = this.GetResString(Text.PAYMETHOD_DELETING_ERROR);
                var errorDialogViewModel = CoreApp.GetService<IInfoDialogViewModel>();

                errorDialogViewModel.Setup(message,
                    message,
                    UITestAutomation.PAYMETHOD_DELETING_ERROR);

                await Presenter.PresentDialogAsync(errorDialogViewModel);
            }
            else
            {
                // When the user declines, the row is restored at its old index and re-enabled
                // without calling the server.
                PayMethods.Insert(position, item);
                item.IsEnabled = true;
            }

            // Both a declined confirmation and a failed server deletion end here with false.
            return false;
        }
    }
}
