/*
 * Creates a PayPal pay method through the ticketing service, drives the dialogs around it and
 * returns whether creation succeeded. On success, the new method becomes the favourite, single-pay
 * PayPal shows an info dialog with an accept button, and the view model reloads its pay methods.
 * On failure, a dialog about a missing billing address is shown. Any error text taken from the
 * response or from an HttpRequestException is then shown in an error dialog by the finally block.
 */
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Menus;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.UITest.Shared;
using System.Net.Http;
using System.Threading.Tasks;

namespace Ralranor.App.Common.Payment
{
    public static class PayPalHelper
    {
        public static async Task<bool> AddPayPal(ICoreApp coreApp, PayMethodType type, IPayMethodsViewModel payMethodsVm)
        {
            var ticketingService = coreApp.GetService<ITicketingServiceApp>();
            var paymentHelper = coreApp.GetService<IPaymentHelper>();
            // Starts empty; the finally block shows its error dialog only when a step below has
            // put non-blank text here.
            string errorText = "";
            bool payPalResult;

            try
            {
                // The pay method is always created in Company mode, whatever type is passed in.
                var createPayMethodResult = await ticketingService.CreatePayMethod(new PayPalCreationParameters(type, PayMethodMode.Company));
                if (createPayMethodResult.Success && createPayMethodResult.Content != null)
                {
                    // This runs before any dialog or reload, so the reload below happens after the
                    // favourite has been set.
                    await paymentHelper.SetFavoritePayMethodAsync(createPayMethodResult.Content);
                    if (type == PayMethodType.PayPal_ExpressCheckoutSingePay) //PayPal single pay payMethod
                    {
                        payPalResult = true;
                        var PayPalDescription = payMethodsVm.GetResString(Module.Ticketing.Text.PAYPAL_SINGLE_PAY_INFO);
                        var payPalMenus = new ObservableList<MenuItem>();
                        var errordialogVm = coreApp.GetService<IErrorDialogViewModel>();
                        errordialogVm.Title = "";
                        errordialogVm.Description = PayPalDescription;
                        errordialogVm.TestAutomationId = UITestAutomation.PAYPAL_SINGLE_PAY_INFO;
                        // The dialog is handed the list while it is still empty; the accept button
                        // is added to it afterwards, before the dialog is presented.
                        errordialogVm.SetItems(payPalMenus);

                        var payPalButton = new StyledButtonMenuItem(coreApp)
                        {
                            TestAutomationId = errordialogVm.ErrorDialogAcceptButtonAutomationId,
                            Title = payMethodsVm.GetResString(Module.Ticketing.Text.ACCEPT)
                        };
                        // The button only dismisses this dialog; the result is already true
                        // whether or not it is pressed.
                        payPalButton.ButtonCommand = new AsyncCommand(payPalButton, async () =>
                        {
                            await payMethodsVm.Presenter.DismissDialogAsync(errordialogVm);
                        });
                        payPalMenus.Add(payPalButton);
                        await payMethodsVm.Presenter.PresentDialogAsync(errordialogVm);
                    }
                    else //other paymethods
                    {
                        payPalResult = true;
                    }
                    if (payMethodsVm != null)
                    {
                        await payMethodsVm.LoadPayMethods();
                    }
                }
                else
                {
                    var backPayPalError = payMethodsVm.GetResString(Module.Ticketing.Text.PAYPAL_NO_BILLING_ADDRESS_MSG);

                    payPalResult = false;
                    // A missing or blank specific error message leaves errorText empty, so no
                    // error dialog follows the info dialog; in that case a 500 ms delay comes
                    // before the info dialog.
                    errorText = createPayMethodResult.SpecificError?.Message;
                    if (string.IsNullOrWhiteSpace(errorText))
                    {
                        await Task.Delay(500);
                    }
                    var infoDialogVm = coreApp.GetService<IInfoDialogViewModel>();
                    infoDialogVm.Setup("Back PayPal Error", backPayPalError, UITestAutomation.PAYPAL_NO_BILLING_ADDRESS_ERROR);
                    await payMethodsVm.Presenter.PresentDialogAsync(infoDialogVm);
                }
            }
            catch (HttpRequestException)
            {
                // Only network failures are caught here, and this text feeds the error dialog in
                // finally. Other exceptions propagate after finally runs, and because errorText is
                // still empty then, no dialog is shown for them.
                errorText = payMethodsVm.GetResString(Module.Ticketing.Text.HTTP_REQUEST_EXCEPTION_PAYPAL_ERROR);
                payPalResult = false;

            }
            finally
            {
                // Runs on every exit path, so text from both the failed response and the caught
                // exception reaches this single dialog.
                if (!string.IsNullOrWhiteSpace(errorText))
                {
                    var menusError = new ObservableList<MenuItem>();
                    var errorDialog = coreApp.GetService<IErrorDialogViewModel>();
                    errorDialog.Title = errorText;
                    errorDialog.Description = errorText;
                    errorDialog.TestAutomationId = UITestAutomation.PAYPAL_ADD_ERROR;
                    errorDialog.SetItems(menusError);

                    var errorButton = new StyledButtonMenuItem(coreApp)
                    {
                        TestAutomationId = errorDialog.ErrorDialogAcceptButtonAutomationId,
                        Title = payMethodsVm.GetResString(Module.Ticketing.Text.OK)
                    };
                    errorButton.ButtonCommand = new AsyncCommand(errorButton, async () =>
                    {
                        await payMethodsVm.Presenter.DismissDialogAsync(errorDialog);
                    });
                    menusError.Add(errorButton);
                    await payMethodsVm.Presenter.PresentDialogAsync(errorDialog);
                }
            }
            return payPalResult;
        }
    }
}
