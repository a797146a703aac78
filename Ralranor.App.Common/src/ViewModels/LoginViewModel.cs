/*
 * Runs an e-mail and password login form as a menu of items and reports the outcome.
 * SetupDataSourceElements builds the two inputs and two buttons, and it must run before Setup,
 * which writes into MailItem, and before FillDataSource, which lists the items. Every text change
 * rechecks the form to set the login button's state. Login checks connectivity and calls the
 * ticketing service inside a command given to the progress view model. On success it runs the
 * subclass hook and the caller's action and closes the dialog; otherwise it maps the error to a
 * message in an error dialog.
 */
using System;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.ViewModels
{
    public abstract class LoginViewModel : MenuViewModel
    {
        protected readonly StyledButtonMenuItem PasswordForgottenButton;
        protected readonly StyledButtonMenuItem LoginButton;

        protected abstract Models.SimpleTextInputColorsModel MailItemColors { get; }
        protected abstract Models.SimpleTextInputColorsModel PasswordItemColors { get; }

        protected string LoginButtonEmptyForm => GetResString(Text.FILL_OUT_FORM);
        protected string LoginButtonText => GetResString(Text.LOGIN);

        private ICommand LoginCommand { get; }
        protected StyledTextInputMenuItem MailItem { get; private set; }
        protected StyledTextInputMenuItem PasswordItem { get; private set; }
        /// <summary>
        /// Set by Setup and awaited after a login without errors, just before the dialog is
        /// dismissed; Login closes the dialog only when it is set.
        /// </summary>
        protected Func<Task> LoginSuccessfulAction;
        /// <summary>
        /// Stays false until the first Login call, so text changes before that only update the
        /// login button and never run the full text-field check.
        /// </summary>
        private bool _isValidityCheckEnabled;

        public LoginViewModel(ICoreApp coreApp) : base(coreApp)
        {
            PasswordForgottenButton = new StyledButtonMenuItem(coreApp, Models.ButtonColorsModel.MY_APP_ACTION);
            LoginButton = new StyledButtonMenuItem(coreApp);
            LoginCommand = new AsyncCommand(async () => await Login());
        }

        protected override void OnNotifyPresentation()
        {
            FillDataSource();
        }

        /// <summary>
        /// Returns true only when every required field has input, a login has been attempted and
        /// all text fields pass their check; the button state depends on the first condition alone.
        /// Example: if both fields are filled before any tap, the button is enabled with the login
        /// text, but the result is false.
        /// </summary>
        protected virtual bool CheckAllFieldsForValidInput()
        {
            var allFieldsAreValid = base.CheckAllRequiredTextItemsForInput();
            LoginButton.IsEnabled = allFieldsAreValid;
            LoginButton.Title = (allFieldsAreValid) ? LoginButtonText : LoginButtonEmptyForm;
            return (allFieldsAreValid && _isValidityCheckEnabled) && base.CheckAllTextFields();
        }

        protected void SetupDataSourceElements()
        {
            var inputValidation = CoreApp.GetService<Core.InputValidation.InputDataValidation>();
            var globalCommands = CoreApp.GetService<IGlobalCommands>();
            var menuItemCreator = CoreApp.GetService<MenuItems.Interfaces.IMenuItemCreator>();

            // Prefills the mail field with the user name of the last login.
            MailItem = menuItemCreator.EMailAddressTextInputItem(CoreApp.GetService<IAccountService>().UserNameLastLogin, newText =>
            {
            }, MailItemColors);
            MailItem.TestAutomationId = UITestAutomation.LoginView.MailItemTextInputTestAutomationId;
            MailItem.RequestFocus = true;

            PasswordItem = menuItemCreator.PasswordTextInputItem(string.Empty, newText =>
            {
            }, PasswordItemColors);
            PasswordItem.TestAutomationId = UITestAutomation.LoginView.PasswordTextInputTestAutomationId;
            PasswordItem.ShowDivider = false;
            PasswordItem.LastItem = true;

            LoginButton.TestAutomationId = UITestAutomation.LoginView.LoginButtonTestAutomationId;
            LoginButton.Title = LoginButtonEmptyForm;
            LoginButton.ButtonCommand = LoginCommand;

            PasswordForgottenButton.TestAutomationId = UITestAutomation.LoginView.PasswordForgottenButtonTestAutomationId;
            PasswordForgottenButton.Title = GetResString(Text.PASSWORD_FORGOTTEN);
            // Reads MailItem.Text at execution time, so the forgotten-password flow gets whatever
            // address is typed when the button is tapped.
            PasswordForgottenButton.ButtonCommand = new AsyncCommand(async () => await globalCommands.PasswordForgottenCommand.Execute(MailItem.Text));

            // Both handlers keep the login button's enabled state and title in step with the
            // inputs.
            MailItem.TextChanged += (s, e) => { CheckAllFieldsForValidInput(); };
            PasswordItem.TextChanged += (s, e) => { CheckAllFieldsForValidInput(); };
        }

        /// <summary>
        /// Needs SetupDataSourceElements to have run, since it writes to MailItem; a null or empty
        /// address keeps the prefilled last-login name.
        /// </summary>
        public void Setup(Func<Task> loginSuccessfulAction, string initialEmailAddress = null)
        {
            LoginSuccessfulAction = loginSuccessfulAction;
            if (!string.IsNullOrEmpty(initialEmailAddress))
                MailItem.Text = initialEmailAddress;
        }

        protected virtual void FillDataSource()
        {
            // Sets the button state for the current field contents before the items are listed, so
            // the first display already matches the inputs.
            CheckAllFieldsForValidInput();

            ObservableList<MenuItem> menuItems = new ObservableList<MenuItem>
            {
                MailItem,
                PasswordItem,
                LoginButton,
                PasswordForgottenButton
            };

            MenuItems = new InMemoryDataSource<MenuItem>(menuItems);
        }

        protected virtual async Task Login()
        {
            var ticketingService = CoreApp.GetService<Module.TicketingApp.ITicketingServiceApp>();
            // From here on the full text-field check takes part in validation, and the flag is
            // also passed to EnableOrDisableValidityCheck.
            _isValidityCheckEnabled = true;
            EnableOrDisableValidityCheck(_isValidityCheckEnabled);

            if (CheckAllFieldsForValidInput())
            {
                // Written by the command body and read once Execute returns; both start at zero
                // and change only when the connection check or the service reports a failure.
                LoginError specificError = 0;
                CommonError commonError = 0;

                // The command is given to the progress view model before it runs; StatusCode marks
                // it as in progress and Successfull takes the service result.
                AsyncCommand loginCommand = new AsyncCommand(async (cmd, param) =>
                {
                    cmd.StatusCode = Text.LOGIN_IN_PROGRESS;

                    var connectivityChecker = CoreApp.GetService<IConnectivityChecker>();
                    var connectivityCheckResult = await connectivityChecker.CheckConnectionAsync();

                    // Without a connection the service is never called, and the outcome is
                    // recorded as NoConnectionError.
                    if (connectivityCheckResult == ConnectivityError.None)
                    {
                        var user = new Credentials
                        {
                            Email = MailItem.Text,
                            Password = PasswordItem.Text
                        };

                        var result = await ticketingService.Login(user);
                        cmd.Successfull = result.Success;
                        if (!result.Success)
                        {
                            commonError = result.CommonError;
                            specificError = result.SpecificError;
                        }
                        else
                        {
                            // The subclass hook runs inside the command, before the caller's
                            // LoginSuccessfulAction and before the dialog is dismissed.
                            await OnLoginSuccessful();
                        }
                    }
                    else
                    {
                        commonError = CommonError.NoConnectionError;
                    }
                });

                var loginCommandVm = CoreApp.GetService<ICommandProgressViewModel>();
                loginCommandVm.Command = loginCommand;

                await loginCommand.Execute();

                // Success needs both error values at None and a registered action; otherwise the
                // code falls through to the error dialog.
                if (specificError == LoginError.None && commonError == CommonError.None && LoginSuccessfulAction != null)
                {
                    await LoginSuccessfulAction.Invoke();

                    await Presenter.DismissDialogAsync(this);
                }
                else
                {
                    // Starts from the unknown-error text. Connection errors take priority, and the
                    // specific login error is mapped only when the common error is not a timeout,
                    // a refused connection or a missing connection.
                    var errorMessage = GetResString(Text.ALERT_UNKNOWN_ERROR);
                    var errorMessageAutomationId = UITestAutomation.UNKNOWN_ERROR;

                    // A refused connection is shown with the same timeout message as a timeout.
                    if (commonError == CommonError.TimeoutException || commonError == CommonError.ConnectionRefusedError)
                    {
                        errorMessage = GetResString(Text.TIMEOUT);
                        errorMessageAutomationId = UITestAutomation.INTERNET_CONNECTION_TIMEOUT_ERROR;
                    }
                    else if (commonError == CommonError.NoConnectionError)
                    {
                        errorMessage = GetResString(Text.NO_INTERNET_CONNECTION_ERROR);
                        errorMessageAutomationId = UITestAutomation.NO_INTERNET_CONNECTION_ERROR;
                    }
                    else
                    {
                        switch (specificError)
                        {
                            // Reached when another common error was set or no action is
                            // registered; the unknown-error text and id stay.
                            case LoginError.None:
                                break;
                            case LoginError.WrongUserOrPassword:
                                errorMessage = GetResString(Text.WRONG_USER_OR_PASSWORD);
                                errorMessageAutomationId = UITestAutomation.Account.INVALID_CREDENTIALS;
                                break;
                            case LoginError.AccountInactive:
                                errorMessage = GetResString(Text.ACCOUNT_INACTIVE);
                                errorMessageAutomationId = UITestAutomation.Account.ACCOUNT_INACTIVE;
                                break;
                            case LoginError.UnknownError:
                                errorMessage = GetResString(Text.ALERT_UNKNOWN_ERROR);
                                break;
                            case LoginError.ForbiddenInsufficientPermissions:
                            case LoginError.ForbiddenUserHasWrongPlatform:
                                errorMessage = GetResString(Text.ALERT_LOGIN_NOT_POSSIBLE_CONTACT_SUPPORT);
                                errorMessageAutomationId = UITestAutomation.Account.LOGIN_NOT_POSSIBLE_CONTACT_SUPPORT;
                                break;
                            // Any LoginError value not listed here throws instead of showing a
                            // dialog.
                            default:
                                throw new ArgumentOutOfRangeException($"{GetType()} - LoginError nicht hinterlegt", new Exception(""));
                        }
                    }

                    // The accept button is added to this list after it is passed to Setup and only
                    // dismisses the error dialog, leaving the login form open for another try.
                    ObservableList<MenuItem> dialogSelectionItems = new ObservableList<MenuItem>();
                    var errorDialogVm = CoreApp.GetService<IErrorDialogViewModel>();
                    errorDialogVm.Setup(errorMessage, errorMessage, errorMessageAutomationId, dialogSelectionItems);

                    dialogSelectionItems.Add(new StyledButtonMenuItem(CoreApp)
                    {
                        TestAutomationId = errorDialogVm.ErrorDialogAcceptButtonAutomationId,
                        Title = GetResString(Text.ACCEPT),
                        ButtonCommand = new AsyncCommand(async () =>
                        {
                            await Presenter.DismissDialogAsync(errorDialogVm);
                        })
                    });

                    await Presenter.PresentDialogAsync(errorDialogVm);
                }
            }
        }

        /// <summary>
        /// Called from within the login command after the service reports success, before
        /// LoginSuccessfulAction runs.
        /// </summary>
        protected abstract Task OnLoginSuccessful();
    }
}
