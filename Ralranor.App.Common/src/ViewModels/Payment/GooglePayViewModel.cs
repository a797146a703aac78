/*
 * Lets the user register Google Pay as a payment method from a dialog that holds a placeholder and
 * one button. A tap runs an inner command that checks connectivity and then calls AddGooglePay.
 * AddGooglePay creates the pay method through the ticketing service using the user's name, makes
 * it the favourite and reloads the optional PayMethodsVm list. Failures show either an error
 * dialog inside AddGooglePay or a no-connection info dialog in the button handler. On success
 * RegistrationSuccessful becomes true and the view dismisses itself.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.TicketingApp.Contracts.User;
using IUserStorage = Ralranor.App.Module.TicketingApp.Contracts.User.IUserStorage;
using Ralranor.App.UITest.Shared;
using Ralranor.App.Common.ViewModels.Settings;
using System.Net.Http;
using System.Threading.Tasks;

namespace Ralranor.App.Common.ViewModels.Payment
{
    public class GooglePayViewModel : MenuViewModel, IGooglePayViewModel
    {
        private readonly IConnectivityChecker _connectivityChecker;

        /// <summary>
        /// Optional list view model; when it is set, it is reloaded after a successful
        /// registration.
        /// </summary>
        public IPayMethodsViewModel PayMethodsVm { get; set; }

        public GooglePayViewModel(ICoreApp coreApp, IConnectivityChecker connectivityChecker) 
            : base(coreApp)
        {
            this.Title = GetResString(Text.NEW_PAYMETHOD);
            _connectivityChecker = connectivityChecker;

            this.BackImage = CommonImageRessource.ICON_NAV_BACK;
            this.BackCommand = new AsyncCommand(async () =>
            {
                await Presenter.DismissDialogAsync(this);
            });

            this.Header = GetResString(Text.ADD_GOOGLEPAY);

            this.SetupDataSource();
        }

        public StyledButtonMenuItem AddGooglePayButtonItem { get; private set; }
        private ICommand GooglePayCommand { get; set; }

        /// <summary>
        /// Starts false and is set only in the button handler, and only to true, just before the
        /// view dismisses itself, so callers can read it after the dialog closes.
        /// </summary>
        public bool RegistrationSuccessful { get; private set; }

        /// <summary>
        /// Returns true only when CreatePayMethod reports success with non-null content. A failed
        /// result or an HttpRequestException gives false. Any other exception propagates after the
        /// finally block has run.
        /// </summary>
        private async Task<bool> AddGooglePay()
        {
            bool googlePayResult;
            var ticketingService = CoreApp.GetService<ITicketingServiceApp>();
            var paymentHelper = CoreApp.GetService<IPaymentHelper>();
            string errorText = "";
            
            try
            {
                var userStorage = CoreApp.GetService<IUserStorage>();
                // The stored user is preferred; the session user is used only when GetUserAsync
                // yields null.
                var user = await userStorage?.GetUserAsync() ?? ticketingService?.Session?.User;
                var payMethodGoogle = new GooglePayCreationParameters(PayMethodType.GooglePay, PayMethodMode.Wallet)
                {
                    FirstName = user.FirstName,
                    LastName = user.LastName,
                };

                
                var ticketingResult = await ticketingService.CreatePayMethod(payMethodGoogle);
                if(ticketingResult.Success && ticketingResult.Content != null)
                {
                    // The new pay method is made the favourite before the optional list reload.
                    await paymentHelper.SetFavoritePayMethodAsync(ticketingResult.Content);
                    googlePayResult = true;
                    if (this.PayMethodsVm != null)
                    {
                        await PayMethodsVm.LoadPayMethods();
                    }
                }
                else
                {
                    googlePayResult = false;
                    errorText = ticketingResult.SpecificError?.Message;
                    // With no specific error message, errorText stays empty and the finally block
                    // shows no dialog; the method only waits 500 ms and returns false.
                    if (string.IsNullOrWhiteSpace(errorText))
                    {
                        await Task.Delay(500);
                    }
                }
            }
            catch (HttpRequestException)
            {
                // Network failures get a fixed localized message, so the finally block always
                // shows the error dialog for them.
                errorText = GetResString(Text.HTTP_REQUEST_EXCEPTION_GOOGLEPAY_ERROR);
                googlePayResult = false;
            }
            finally
            {
                // Runs for both the failed-result path and the HttpRequestException path; a
                // non-empty errorText is the only trigger for the error dialog.
                if (!string.IsNullOrWhiteSpace(errorText))
                {
                    var menuItems = new ObservableList<MenuItem>();
                    var errorDialog = CoreApp.GetService<IErrorDialogViewModel>();
                    // The same text serves as title and message, and the empty menuItems list is
                    // handed over before the OK button is added to it.
                    errorDialog.Setup(errorText, errorText, UITestAutomation.GOOGLE_PAY_ADD_ERROR, menuItems);

                    var errorDialogOkButton = new StyledButtonMenuItem(CoreApp)
                    {
                        TestAutomationId = errorDialog.ErrorDialogAcceptButtonAutomationId,
                        Title = GetResString(Text.OK)
                    };
                    // OK dismisses only the error dialog, so this view stays open and the user can
                    // tap again.
                    errorDialogOkButton.ButtonCommand = new AsyncCommand(errorDialogOkButton, async () =>
                    {
                        await Presenter.DismissDialogAsync(errorDialog);
                    });

                    menuItems.Add(errorDialogOkButton);
                    await this.Presenter.PresentDialogAsync(errorDialog);
                }
            }

            return googlePayResult;
        }

        private void SetupDataSource()
        {
            var place = new StyledPlaceholderMenuItem(CoreApp);

            AddGooglePayButtonItem = new StyledButtonMenuItem(CoreApp, null) 
            { 
                TestAutomationId = "AddGooglePayButton",
                Title = GetResString(Text.ADD_GOOGLEPAY)          
            };

            // Each tap builds a fresh inner command: the outer command is bound to the button
            // item, while the inner one carries the progress status text.
            GooglePayCommand = new AsyncCommand(AddGooglePayButtonItem, async () =>
            {
                // Locals captured by the inner lambda and read after its Execute completes to
                // decide which follow-up to show.
                bool noConnection = false;
                bool googlePayResult = false;

                AsyncCommand addPayMethodAsyncCommand = new AsyncCommand(async (cmd, parameters) =>
                {
                    var isConnectionAvailable = await _connectivityChecker.CheckConnectionAsync();
                    // Any result other than ConnectivityError.None skips registration entirely and
                    // only sets noConnection.
                    if (isConnectionAvailable.Equals(ConnectivityError.None))
                    {
                        googlePayResult = await AddGooglePay();
                        // Records the registration outcome on the inner command itself.
                        cmd.Successfull = googlePayResult;
                    }
                    else
                    {
                        noConnection = true;
                    }
                })
                {
                    // The localized Google Pay name is formatted into the in-progress template.
                    Status = string.Format(GetResString(Text.REGISTER_PAY_METHOD_IN_PROGRESS), GetResString(Text.GOOGLEPAY))
                };

                var commandProgressViewModel = CoreApp.GetService<ICommandProgressViewModel>();
                commandProgressViewModel.Command = addPayMethodAsyncCommand;
                // The inner command is handed to the progress view model before it is executed.
                commandProgressViewModel.RedirectExternal = true;
                await addPayMethodAsyncCommand.Execute(System.Array.Empty<object>());

                // A failed registration with a working connection needs no handling here, because
                // AddGooglePay has already shown its own error dialog whenever a message was
                // available.
                if (noConnection)
                {
                    string errorText = GetResString(Text.NO_INTERNET_CONNECTION_ERROR);
                    var connectErrorDialog = CoreApp.GetService<IInfoDialogViewModel>();
                    connectErrorDialog.Setup(errorText, errorText, UITestAutomation.NO_INTERNET_CONNECTION_ERROR);

                    await Presenter.PresentDialogAsync(connectErrorDialog);
                }
                else if (googlePayResult)
                {
                    RegistrationSuccessful = googlePayResult;
                    await Presenter.DismissDialogAsync(this);
                }
            });

            AddGooglePayButtonItem.ButtonCommand = GooglePayCommand;

            // The placeholder sits above the button in the list.
            var menuItems = new ObservableList<MenuItem> { place, AddGooglePayButtonItem };
            this.MenuItems = new InMemoryDataSource<MenuItem>(menuItems);
        }
    }
}
