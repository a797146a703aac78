/*
 * Registers Apple Pay as a pay method as soon as the view has been presented, then closes the view
 * whatever the outcome. OnNotifyPresentationCompletedAsync wraps a connectivity check and
 * AddApplePay in an AsyncCommand, hands it to the shared command progress view model and runs it.
 * The lambda sets flags that are read after Execute returns to choose between a no-connection
 * dialog and an Apple Pay setup hint. AddApplePay creates the pay method from the stored or
 * session user, makes it the favorite and refreshes PayMethodsVm. It reports failures in its own
 * error dialog, except for the setup case, and returns (created, setup needed).
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using PaymentHelperImport = Ralranor.App.Common.Payment.IPaymentHelper;
using static Ralranor.App.Module.Ticketing.Text;
using Ralranor.App.Common.Commands;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Logging;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.UITest.Shared;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Core.Menus;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Common.Extensions;

namespace Ralranor.App.Common.ViewModels.Payment
{
    public class ApplePayViewModel : ViewModel, IApplePayViewModel
    {
        public IPayMethodsViewModel PayMethodsVm { get; set; }

        public ApplePayViewModel(ICoreApp coreApp)
            : base(coreApp)
        { }

        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            // These locals are declared outside the command lambda because the lambda writes them
            // and the code after Execute reads them.
            bool noConnection = false;
            (bool, bool) applePayResult = (false, false);
            var applePayCommand = new AsyncCommand(async (cmd, parameters) =>
            {
                var connectivityChecker = base.CoreApp.GetService<Core.Contracts.IConnectivityChecker>();
                var connectivityError = await connectivityChecker.CheckConnectionAsync();
                if (connectivityError == Core.Contracts.ConnectivityError.None)
                {
                    applePayResult = await AddApplePay();
                    // The command's success mirrors only the first tuple element; a failure that
                    // needs Apple Pay setup still counts as unsuccessful.
                    cmd.Successfull = applePayResult.Item1;
                }
                else
                {
                    noConnection = true;
                }
            })
            { Status = string.Format(GetResString(REGISTER_PAY_METHOD_IN_PROGRESS), GetResString(APPLEPAY)) };

            var progressViewModel = base.CoreApp.GetService<ICommandProgressViewModel>();
            progressViewModel.Command = applePayCommand;
            progressViewModel.RedirectExternal = true;
            await applePayCommand.Execute();

            // Without a connection AddApplePay never runs, so applePayResult keeps (false, false)
            // and only this dialog is shown.
            if (noConnection)
            {
                string title = GetResString(NO_INTERNET_CONNECTION_ERROR);

                var dialogViewModel = base.CoreApp.GetService<IInfoDialogViewModel>();
                dialogViewModel.Title = title;
                dialogViewModel.Text = title;
                dialogViewModel.TestAutomationId = UITestAutomation.NO_INTERNET_CONNECTION_ERROR;
                dialogViewModel.YPosition = -1;
                await Presenter.PresentDialogAsync(dialogViewModel);
            }
            else if (!applePayResult.Item1 && applePayResult.Item2)
            {
                // Reached for the result (false, true), when creation failed with the setup
                // message; AddApplePay suppressed its error dialog for that case so that this hint
                // replaces it.
                await Presenter.ShowMessageAsync(GetResString(APPLE_PAY_SETUP_INFO_TEXT), GetResString(ALERT), UITestAutomation.APPLE_PAY_NEEDS_TO_BE_CONFIGURED, GetResString(OK));
            }

            // Stays false on a missing connection or any failure because of the initial (false,
            // false).
            RegistrationSuccessful = applePayResult.Item1;

            // Runs on every path, so the view closes whether registration worked or not.
            await Presenter.DismissDialogAsync(this);
        }

        public bool RegistrationSuccessful { get; private set; }


        private async Task<(bool, bool)> AddApplePay()
        {
            IErrorDialogViewModel errorDialog;
            var ticketingService = CoreApp.GetService<ITicketingServiceApp>();
            var paymentHelper = CoreApp.GetService<PaymentHelperImport>();
            bool payResult = false;
            bool applePaySetupProcess = false;
            string errorText = "";
            try
            {
                // The user comes from user storage first, then from the session; a null user
                // throws on FirstName, and the catch turns that into the unknown-error dialog.
                var user = (await CoreApp.GetService<Module.TicketingApp.Contracts.User.IUserStorage>()?.GetUserAsync()) ?? ticketingService?.Session?.User;
                var paymentCreationDataApplePay = new ApplePayCreationParameters(PayMethodType.ApplePay, PayMethodMode.ApplePay)
                {
                    FirstName = user.FirstName,
                    LastName = user.LastName,
                };
                // The parameters carry only the type, mode and name; nothing else is filled in
                // here.
                var result = await ticketingService.CreatePayMethod(paymentCreationDataApplePay);
                if (result.Success && result.Content != null)
                {
                    // On success the new pay method is made the favorite before the optional list
                    // refresh.
                    await paymentHelper.SetFavoritePayMethodAsync(result.Content);
                    payResult = true;
                    if (PayMethodsVm != null)
                        await PayMethodsVm.LoadPayMethods();
                }
                else
                {
                    // A failure counts as the setup case only when the error message equals the
                    // localized setup info text exactly.
                    applePaySetupProcess = result.SpecificError.Message == GetResString(Text.APPLE_PAY_SETUP_INFO_TEXT);
                    errorText = result.SpecificError?.Message;
                    if (string.IsNullOrWhiteSpace(errorText))
                        await Task.Delay(500); // after attempting to add apple pay the user can close the app can cause weird error behaviour showing an dialog without any button to close it.
                }
            }
            catch
            {
                // Any exception in the try block becomes the generic unknown-error text, which the
                // finally block then shows.
                errorText = GetResString(ALERT_UNKNOWN_ERROR);
            }
            finally
            {
                // An error dialog appears only for non-empty error text outside the setup case; a
                // failure with a blank message shows nothing here.
                if (!string.IsNullOrWhiteSpace(errorText) && !applePaySetupProcess)
                {
                    var dialogMenuItems = new ObservableList<MenuItem>();
                    errorDialog = CoreApp.GetService<IErrorDialogViewModel>();
                    errorDialog.Title = errorText;
                    errorDialog.Description = errorText;
                    errorDialog.TestAutomationId = UITestAutomation.APPLE_PAY_ADD_ERROR;
                    errorDialog.SetItems(dialogMenuItems);
                    var closeButton = new StyledButtonMenuItem(CoreApp)
                    {
                        TestAutomationId = errorDialog.ErrorDialogAcceptButtonAutomationId,
                        Title = GetResString(Text.OK)
                    };
                    // The OK button only dismisses the error dialog it belongs to.
                    closeButton.ButtonCommand = new AsyncCommand(closeButton, async () => await Presenter.DismissDialogAsync(errorDialog));
                    dialogMenuItems.Add(closeButton);
                    await Presenter.PresentDialogAsync(errorDialog);
                }
            }
            // Item1 is true only if creation succeeded with content; Item2 is true only for the
            // setup-message failure.
            return (payResult, applePaySetupProcess);
        }
    }
}
