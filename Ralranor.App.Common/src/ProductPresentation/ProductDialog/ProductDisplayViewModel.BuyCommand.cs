/*
 * Runs the buy-or-activate command for the product dialog and ends in a purchase call, a bundle
 * activation or an explanatory dialog. Optional arguments can replace ProductItem. A product that
 * can be bought goes through the checkout helper, which yields payment data and flags that decide
 * whether a confirmation dialog appears. An already bought product instead goes through a
 * pre-activation check, authentication and an entitlements update. A product that cannot be bought
 * or activated gets an info dialog naming the first problem found. Confirmation dialogs record the
 * choice in a local flag that their buttons set, which is read once the awaited dialog returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.PurchaseLogic;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingServiceContracts;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingService;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.ProductPresentation.ProductDialog
{
    public partial class ProductDisplayViewModel :
        ViewModel, IProductDisplayViewModel
    {
        /// <summary>
        /// The first element of param that is a ProductItem replaces the current ProductItem. A
        /// null param, or one without a ProductItem, keeps the existing item, and every later step
        /// reads the ProductItem property rather than the argument.
        /// </summary>
        private async Task ExecuteBuyTicketAsync(IEnumerable<object> param)
        {
            if (param != null)
            {
                var productItem = param.FirstOrDefault(p => p is ProductItem) as ProductItem;
                if (productItem != null)
                {
                    ProductItem = productItem;
                }
            }
            // Notifies the three named properties at the start of the run, so views bound to them
            // re-read their values before any awaited step begins.
            OnManyPropertiesChanged(new string[] { "IsBuyingEnabled", "IsAddToCartEnabled", "BuyTicketCommandInProgress" });
            // The helper comes from the service locator and may be null. In that case the checkout
            // step is skipped, and a product that is not yet bought goes straight to the purchase
            // branches with no payment data.
            var checkOutHelper = CoreApp.GetService<ICheckOutHelper>();
            var paymentSelected = false;
            var newPayMethodCreated = false;
            object paymentData = null;
            // Starts true and is cleared only when checkout reports an error. An already bought
            // product, or a run without a checkout helper, therefore always reaches the activation
            // or purchase logic.
            bool transactionStarted = true;
            // Both fields are cleared so that no result from an earlier run can leak into this
            // one. bundleTicketUpdateResult is filled again only when an entitlements update
            // succeeds.
            bundleTicketUpdateResult = null;
            purchaseResult = null; // reset prepurchase to none

            // When this is false, the else branch at the end explains why, instead of attempting
            // anything.
            if (ProductItem.CanBeBoughtOrActivated)
            {
                buyTicketCommand.TrackableCheckPassed = true;
                // Checkout only runs for products that are not yet bought; activation of owned
                // tickets bypasses it.
                if (!ProductItem.AlreadyBought && checkOutHelper != null)
                {
                    var result = await checkOutHelper.CheckOut(ProductItem);
                    // The favourite pay method is read after checkout, whatever its result. This
                    // value feeds the pay method type conversion used for authentication further
                    // down.
                    CurrentPayMethod = await _paymentHelper.GetFavoritePayMethodOfflineAsync();
                    OnManyPropertiesChanged(new string[] { "CurrentPayMethodVisibility", "CurrentPayMethodLabel" });

                    // With guest checkout on, a checkout error stops the transaction and shows its
                    // error text, while success keeps the payment data and the two success flags.
                    // With it off, only the error check runs, so paymentData stays null and both
                    // flags stay false, and the later confirmation dialog never opens.
                    if (_featureFlags.HasGuestCheckout)
                    {
                        if (result.Error != CheckOutPrePurchaseResultError.NoError)
                        {
                            transactionStarted = false;

                            var errorInfo = checkOutHelper.ErrorInfoFromResult(result);
                            // A whitespace-only or empty error text stops the transaction
                            // silently, with no dialog.
                            if (!String.IsNullOrWhiteSpace(errorInfo.ErrorText))
                            {
                                var vm = CoreApp.GetService<IInfoDialogViewModel>();
                                vm.Setup(errorInfo.ErrorText, errorInfo.ErrorText, errorInfo.TestAutomationId);
                                await Presenter.PresentDialogAsync(vm);
                            }
                        }
                        else
                        {
                            paymentData = result.PaymentData;
                            // The two flags are mutually exclusive by construction, since each
                            // compares the same Success value against a different member. Either
                            // one being true triggers the confirmation dialog in the final branch.
                            paymentSelected = (result.Success == CheckOutPrePurchaseResultType.PaymentSelected);
                            newPayMethodCreated = (result.Success == CheckOutPrePurchaseResultType.NewPayMethodCreated);
                        }
                    }
                    else
                    {
                        if (result.Error != CheckOutPrePurchaseResultError.NoError)
                        {
                            transactionStarted = false;
                        }
                    }
                }

                if (transactionStarted)
                {
                    // Already bought products are activated from their entitlements rather than
                    // purchased again.
                    if (ProductItem.AlreadyBought)
                    {
                        var prePurchaseHelper = CoreApp.GetService<IPrePurchaseHelper>();
                        // Activation proceeds only when EntitlementsLeft is at least Entitlements.
                        // For example, with Entitlements 3 and EntitlementsLeft 3 it continues.
                        // With EntitlementsLeft 2 the method ends here without showing any dialog.
                        if (ProductItem.Entitlements <= ProductItem.EntitlementsLeft)
                        {
                            PrePurchaseResult prePurchase = null;
                            // When no pre-purchase helper is registered, prePurchase stays null,
                            // and the check at the authentication step treats null as passed.
                            if (prePurchaseHelper != null)
                            {
                                var prePurchaseTask = prePurchaseHelper.PreTicketActivationCheck(ProductItem);
                                prePurchase = await prePurchaseTask;
                            }

                            // A missing current pay method falls back to
                            // ChargeCardTypeEnum.Unknown before conversion, so the conversion
                            // always receives a value.
                            var payMethodType = WebApiModelsToTicketingServiceModelsConverter.ConvertChargeCardEnumType(
                            CurrentPayMethod?.Type ?? ChargeCardTypeEnum.Unknown);

                            // True only for the two pay method types listed here. This flag is the
                            // single input to the authentication call.
                            bool isCuraPayment = payMethodType == PayMethodType.CURA_PRE_PAYMENT
                                || payMethodType == PayMethodType.CURA_CREDIT_CARD;

                            var accessSuccess = await _accessControl.AuthenticateAsync(isCuraPayment);
                            // The entitlements update needs both successful authentication and
                            // either no pre-purchase result or one whose Success is true. If
                            // either fails, the method ends without a dialog from this code.
                            if (accessSuccess && (prePurchase == null || (prePurchase != null && prePurchase.Success == true)))
                            {
                                var result = await _bundleTicketService.UpdateEntitlementsAsync(ProductItem);
                                // The last bought time is updated straight after the entitlements
                                // call, before its result is inspected, so it changes on failure
                                // too. It is the time the duplex blockade calculation below reads.
                                _duplexPurchaseHelper.UpdateLastTimeBought();

                                // Each known EntitlementsUpdateError gets its own dialog. An error
                                // value not matched by any branch ends the method with nothing
                                // shown.
                                if (!result.Successfull)
                                {
                                    if (result.Error == EntitlementsUpdateError.NoInternetConnection)
                                    {
                                        var checkInternetConnection = GetResString(Text.CHECK_INTERNET_CONNECTION);
                                        // The activation error text is a format string whose
                                        // placeholder receives the separate "check internet
                                        // connection" text.
                                        var errorMessage = string.Format(GetResString(Text.TICKET_ACTIVATION_ERROR), checkInternetConnection);
                                        // The list is handed to SetItems while still empty, and
                                        // the buttons are added to that same instance afterwards,
                                        // before the dialog is presented. The other error dialogs
                                        // follow the same order.
                                        var items = new ObservableList<MenuItem>();

                                        var errorDialogVm = this.CoreApp.GetService<Ralranor.App.Common.ViewModels.IErrorDialogViewModel>();
                                        errorDialogVm.Title = "";
                                        errorDialogVm.Description = errorMessage;
                                        errorDialogVm.TestAutomationId = UITestAutomation.NO_INTERNET_CONNECTION_ERROR;
                                        errorDialogVm.SetItems(items);

                                        var test = new StyledButtonMenuItem(CoreApp)
                                        {
                                            TestAutomationId = errorDialogVm.ErrorDialogAcceptButtonAutomationId,
                                            Title = GetResString(Text.ACCEPT)
                                        };
                                        test.ButtonCommand = new Core.Architecture.Commands.AsyncCommand(test, async () =>
                                        {

                                        });
                                        items.Add(test);

                                        await Presenter.PresentDialogAsync(errorDialogVm);
                                    }
                                    else if (result.Error == EntitlementsUpdateError.DoubleTicketPurchaseInSpecifiedSpan)
                                    {
                                        // Remaining blockade seconds equal the blockade length
                                        // minus the seconds since LastTimeBought, measured against
                                        // server time. For example, with a 60 s blockade and a
                                        // last purchase 20 s ago, 60 − 20 = 40. Math.Round then
                                        // gives 40 for the message.
                                        double timeUntilDuplexBlockadeEnds = _duplexPurchaseHelper.DuplexPurchaseBlockadeTimerInSeconds - (_timeService.CurrentServerTime - _duplexPurchaseHelper.LastTimeBought).TotalSeconds;
                                        string duplexBlockadeMessage = string.Format(GetResString(Text.DUPLEX_PURCHASE_OR_ACTIVATION_IN_SPECIFIED_TIME), Math.Round(timeUntilDuplexBlockadeEnds));
                                        var items = new ObservableList<MenuItem>();
                                        var errorDialogVm = this.CoreApp.GetService<Ralranor.App.Common.ViewModels.IErrorDialogViewModel>();
                                        errorDialogVm.Title = duplexBlockadeMessage;
                                        errorDialogVm.Description = duplexBlockadeMessage;
                                        errorDialogVm.TestAutomationId = UITestAutomation.DUPLEX_PURCHASE_OR_ACTIVATION_IN_SPECIFIED_TIME;
                                        errorDialogVm.SetItems(items);
                                        var test = new StyledButtonMenuItem(CoreApp)
                                        {
                                            TestAutomationId = errorDialogVm.ErrorDialogAcceptButtonAutomationId,
                                            Title = GetResString(Text.OK)
                                        };
                                        test.ButtonCommand = new Core.Architecture.Commands.AsyncCommand(test, async () =>
                                        { 

                                        });
                                        items.Add(test);
                                        await Presenter.PresentDialogAsync(errorDialogVm);
                                    }
                                    else if (result.Error == EntitlementsUpdateError.UnknownError)
                                    {
                                        var message = GetResString(Text.ALERT_UNKNOWN_ERROR);
                                        var vm = CoreApp.GetService<IInfoDialogViewModel>();
                                        vm.Title = message;
                                        vm.Text = message;
                                        vm.TestAutomationId = UITestAutomation.UNKNOWN_ERROR;
                                        vm.YPosition = -1;
                                        await Presenter.PresentDialogAsync(vm);
                                    }
                                    else if (result.Error == EntitlementsUpdateError.CreateTicketError)
                                    {
                                        // The order number is placed into the message so the
                                        // failed ticket creation can be identified.
                                        string message = string.Format(GetResString(Text.CREATE_TICKET_FAILED_WITH_ORDERNUMBER), ProductItem.OrderNumber);
                                        var items = new ObservableList<MenuItem>();
                                        var errorDialogVm = this.CoreApp.GetService<Ralranor.App.Common.ViewModels.IErrorDialogViewModel>();
                                        errorDialogVm.Title = message;
                                        errorDialogVm.Description = message;
                                        errorDialogVm.TestAutomationId = UITestAutomation.CREATE_TICKET_FAILED_WITH_ORDERNUMBER;
                                        errorDialogVm.SetItems(items);
                                        var test = new StyledButtonMenuItem(CoreApp)
                                        {
                                            TestAutomationId = errorDialogVm.ErrorDialogAcceptButtonAutomationId,
                                            Title = GetResString(Text.OK)
                                        };
                                        test.ButtonCommand = new Core.Architecture.Commands.AsyncCommand(test, async () =>
                                        {
                                        });
                                        items.Add(test);
                                        await Presenter.PresentDialogAsync(errorDialogVm);
                                    }
                                    else if (result.Error == EntitlementsUpdateError.EntitlementsInvalid)
                                    {
                                        var message = GetResString(Text.ENTITLEMENTS_INVALID_ERROR);
                                        var items = new ObservableList<MenuItem>();
                                        var errorDialogVm = this.CoreApp.GetService<Ralranor.App.Common.ViewModels.IErrorDialogViewModel>();
                                        errorDialogVm.Title = message;
                                        errorDialogVm.Description = message;
                                        errorDialogVm.TestAutomationId = UITestAutomation.ENTITLEMENTS_INVALID_ERROR;
                                        errorDialogVm.SetItems(items);
                                        var test = new StyledButtonMenuItem(CoreApp)
                                        {
                                            TestAutomationId = errorDialogVm.ErrorDialogAcceptButtonAutomationId,
                                            Title = GetResString(Text.UPDATE_AND_JUMP_TO_TICKET)
                                        };
                                        test.ButtonCommand = new Core.Architecture.Commands.AsyncCommand(test, async () =>
                                        {
                                        });

                                        // This dialog gets two buttons: the accept button carrying
                                        // the automation id, and a second update button using the
                                        // default colours without one.
                                        var fullDataTicketButton = new StyledButtonMenuItem(CoreApp, ButtonColorsModel.DEFAULT)
                                        {
                                            Title = GetResString(Text.UPDATE),
                                        };
                                        fullDataTicketButton.ButtonCommand = new AsyncCommand(fullDataTicketButton, async () =>
                                        {

                                        });

                                        items.Add(test);
                                        items.Add(fullDataTicketButton);
                                        await Presenter.PresentDialogAsync(errorDialogVm);
                                    }
                                }
                                else
                                {
                                    // On success the result and the activation flag are stored in
                                    // fields, and no dialog is shown here. Note that
                                    // bundleTicketsActivation is not reset at the start of the
                                    // method, unlike bundleTicketUpdateResult.
                                    bundleTicketUpdateResult = result;
                                    bundleTicketsActivation = true;
                                }
                            }
                        }
                    }
                    else if (!ProductItem.IsBundleTicket && _shoppingCart.Count > 0)
                    {
                        var items = new ObservableList<MenuItem>();
                        var errorDialogVm = CoreApp.GetService<IErrorDialogViewModel>();
                        errorDialogVm.Title = "";
                        errorDialogVm.Description = GetResString(Text.CART_NOT_EMPTY_INFO);
                        errorDialogVm.TestAutomationId = UITestAutomation.CART_NOT_EMPTY_INFO;
                        errorDialogVm.SetItems(items);
                        // Set only by the dialog's button commands and read after the awaited
                        // dialog returns. If neither button runs, it stays false and nothing is
                        // bought.
                        var buyTicket = false;

                        var buyButton = new StyledButtonMenuItem(CoreApp)
                        {
                            TestAutomationId = errorDialogVm.ErrorDialogAcceptButtonAutomationId,
                            Title = GetResString(Text.BUY_THIS_TICKET)
                        };
                        buyButton.ButtonCommand = new AsyncCommand(buyButton, async () =>
                        {
                            buyTicket = true;
                        });
                        var cancelButton = new StyledButtonMenuItem(CoreApp, ButtonColorsModel.CANCEL)
                        {
                            TestAutomationId = errorDialogVm.ErrorDialogCancelButtonAutomationId,
                            Title = GetResString(Text.CANCEL)
                        };
                        cancelButton.ButtonCommand = new AsyncCommand(cancelButton, async () =>
                        {
                            buyTicket = false;
                        });
                        items.Add(buyButton);
                        items.Add(cancelButton);
                        await Presenter.PresentDialogAsync(errorDialogVm);

                        if (buyTicket)
                        {
                            // paymentData is null here whenever guest checkout is off or checkout
                            // was skipped.
                            await BuyTicketAsync(paymentData);
                        }
                    }
                    else
                    {
                        // Defaults to buying immediately. It becomes conditional only when
                        // checkout reported a selected or newly created pay method, in which case
                        // the user must confirm in the dialog below.
                        var buyTicket = true;
                        // A non-short-circuit OR of two booleans, so it is true when either flag
                        // is set.
                        if (paymentSelected | newPayMethodCreated)
                        {
                            buyTicket = false;
                            var items = new ObservableList<MenuItem>();
                            var automationId = UITestAutomation.GUEST_CHECKOUT_BUY_TICKET;
                            // The default text shows the product's price string, and the default
                            // button title is the single-item buy label.
                            var description = string.Format(GetResString(Text.GUEST_CHECKOUT_BUY_TICKET), ProductItem.PriceString);
                            var buttonTitle = GetResString(Text.BUY_NOW_SINGLE_ITEM);

                            // Stripes tickets change the text. With enough credit stock, the text
                            // offers activation by the number of stripes needed and the button
                            // title changes too. Otherwise, if the credit stock amount, the
                            // stripes earned and the charge price all have values, the text quotes
                            // the charge price while the button title stays unchanged. If any of
                            // these is missing, the generic price text remains.
                            if (ProductItem.IsStripesTicket)
                            {
                                if (ProductItem.EnoughCreditStockAvailable)
                                {
                                    description = string.Format(GetResString(Text.GUEST_CHECKOUT_ACTIVATE_STRIPES_TICKET), ProductItem.AmountOfStripesNeededForPurchase);
                                    buttonTitle = GetResString(Text.ACTIVATE_STRIPE_NOW);
                                }
                                else if (ProductItem.CurrentCreditStock?.AmountCreditStock.HasValue == true
                                    && ProductItem.CurrentCreditStock?.AmountOfStripesEarnedWithPurchase.HasValue == true
                                    && ProductItem.CurrentCreditStock?.PriceChargeProduct.HasValue == true)
                                {
                                    // The charge price uses the N2 format plus a euro sign. For
                                    // example, 12.5 becomes "12.50 €", with the separators of the
                                    // current culture.
                                    description = string.Format(GetResString(Text.GUEST_CHECKOUT_BUY_STRIPES_TICKET), ProductItem.CurrentCreditStock.PriceChargeProduct.Value.ToString("N2") + " €");
                                }
                            }

                            var errorDialogVm = CoreApp.GetService<IErrorDialogViewModel>();
                            errorDialogVm.Title = "";
                            errorDialogVm.Description = description;
                            errorDialogVm.TestAutomationId = automationId;
                            errorDialogVm.SetItems(items);

                            var buyButton = new StyledButtonMenuItem(CoreApp)
                            {
                                TestAutomationId = errorDialogVm.ErrorDialogAcceptButtonAutomationId,
                                Title = buttonTitle
                            };
                            buyButton.ButtonCommand = new AsyncCommand(buyButton, async () =>
                            {
                                buyTicket = true;
                            });
                            var cancelButton = new StyledButtonMenuItem(CoreApp, ButtonColorsModel.CANCEL)
                            {
                                TestAutomationId = errorDialogVm.ErrorDialogCancelButtonAutomationId,
                                Title = GetResString(Text.CANCEL)
                            };
                            cancelButton.ButtonCommand = new AsyncCommand(cancelButton, async () =>
                            {
                                buyTicket = false;
                            });
                            items.Add(buyButton);
                            items.Add(cancelButton);
                            await Presenter.PresentDialogAsync(errorDialogVm);

                            // Declining, or closing the dialog without pressing buy, shows a
                            // purchase-cancelled info dialog, and the purchase call below is
                            // skipped because buyTicket is still false.
                            if (!buyTicket)
                            {
                                var message = GetResString(Text.TICKET_PURCHASE_CANCELED);
                                var info = CoreApp.GetService<IInfoDialogViewModel>();
                                info.Title = message;
                                info.Text = message;
                                info.TestAutomationId = UITestAutomation.TICKET_PURCHASE_CANCELED;
                                info.YPosition = -1;
                                await Presenter.PresentDialogAsync(info);
                            }
                        }

                        if (buyTicket)
                        {
                            await BuyTicketAsync(paymentData);
                        }
                    }
                }
            }
            else
            {
                // The unknown-error text and automation id are the fallback when neither of the
                // following cases matches.
                ITextResource attention = Text.ALERT_UNKNOWN_ERROR;
                var automationId = UITestAutomation.UNKNOWN_ERROR;

                // A product with every parameter set but a price of exactly zero counts as not
                // valid. If a begin parameter exists and "now" is not selected, the
                // future-validity variant of the message is chosen.
                if (ProductItem != null && ProductItem.AllParametersSet && ProductItem.Price == 0.0m)
                {
                    var beginParam = ProductItem.GetParameter(ParamOnScreenTypeType.BEGIN) as BeginParameter;

                    var datetimeNotSelected = (beginParam != null && !beginParam.DateTimeNowSelected);

                    attention = datetimeNotSelected ? (Text.ERROR_PRODUCT_NOT_VALID_IN_FUTURE) : Text.ERROR_PRODUCT_NOT_VALID;
                    automationId = datetimeNotSelected ? (UITestAutomation.ERROR_PRODUCT_NOT_VALID_IN_FUTURE) : UITestAutomation.ERROR_PRODUCT_NOT_VALID;
                }
                else if (ProductItem != null && !ProductItem.AllParametersSet)
                {
                    // Each empty parameter that has a selected value gets its text colour delegate
                    // replaced, so it now returns the attention colour and highlights what is
                    // still missing. Empty parameters without a selected value are skipped.
                    var emptyParameters = ProductItem.Parameters.Where(p => p.IsEmpty);
                    if(emptyParameters.Count() > 0) {
                        foreach(var emptyParameter in emptyParameters) {
                            var selectedValue = emptyParameter.SelectedValue;
                            if(selectedValue != null) {
                                selectedValue.GetCurrentSelectedItemStringColor = () => ParameterConfig.AttentionTextColor;
                            }
                        }
                    }
                    var startParameter = ProductItem.GetParameter(ParamOnScreenTypeType.START) as StartParameter;
                    // A start parameter that exists but has no station selects the more specific
                    // "no start station" message. Otherwise the generic "some parameters empty"
                    // message is used, even though the missing fields are highlighted either way.
                    var noStartStation = (startParameter != null && startParameter.Station == null);

                    attention = noStartStation ? Text.ERROR_NO_START_STATION_SELECTED : Text.ERROR_SOME_PARAMETERS_EMPTY;
                    automationId = noStartStation ? UITestAutomation.ERROR_NO_START_STATION_SELECTED : UITestAutomation.ERROR_SOME_PARAMETERS_EMPTY;
                }

                // The chosen text is used as both the title and the body of the info dialog, which
                // is awaited before the method returns.
                var errorMessage = GetResString(attention);

                var info = CoreApp.GetService<IInfoDialogViewModel>();
                info.Title = errorMessage;
                info.Text = errorMessage;
                info.TestAutomationId = automationId;
                info.YPosition = -1;

                await Presenter.PresentDialogAsync(info);
            }
        }
    }
}
