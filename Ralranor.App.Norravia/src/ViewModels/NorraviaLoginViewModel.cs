/*
 * Drives a login dialog that offers one of two flows, chosen once in the constructor from the
 * feature flags. In the default flow, an e-mail field, a password field, a login button and a
 * password-forgotten button are shown, and the button state is re-checked on every keystroke. In
 * the SSO2 flow, only the login button is shown; it opens a redirecting web view and logs in with
 * the code taken from the redirect. Both flows end in ExecuteLoginAsync, which runs the login
 * inside a progress command and afterwards picks a success path, a no-connection dialog, the SSO
 * error handler or a plain error dialog. Setup supplies the callback that a successful login needs
 * before it tracks the user and closes the dialog.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Norravia.NorraviaSingleSignOn;
using Ralranor.App.Norravia.Commands;
using Ralranor.App.Norravia.Settings;
using Ralranor.App.Norravia.Utilities;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.MenuItems.Interfaces;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.UserTracker;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi.Models.NorraviaSSO;
using Ralranor.App.UITest.Shared;
using CommonError = Ralranor.App.Module.Ticketing.Contracts.Common.CommonError;

namespace Ralranor.App.Norravia.ViewModels
{
    public class NorraviaLoginViewModel : MenuViewModel, INorraviaLoginViewModel, ILoginViewModel
    {
        /// <summary>
        /// Public so it can be reached from outside; its command and title are replaced in the SSO2
        /// branch, so they depend on which flow the constructor picked.
        /// </summary>
        public readonly StyledButtonMenuItem LoginButton;

        private readonly TextInputItem _mailItem;
        private readonly TextInputItem _passwordItem;

        /// <summary>
        /// False until the first press of the default login button. Until then
        /// CheckAllFieldsForValidInput only toggles the button and always returns false, so the
        /// full field check is deferred until the user tries to log in.
        /// </summary>
        private bool _isValidityCheckEnabled;
        /// <summary>
        /// Set only through Setup. When it is null, a successful login neither tracks the user nor
        /// dismisses this dialog.
        /// </summary>
        private Func<Task> _loginSuccessfulAction;

        public NorraviaLoginViewModel(ICoreApp coreApp) : base(coreApp)
        {
            Title = GetResString(NorraviaText.MYBVG_TITLE);
            BackImage = CommonImageRessource.ICON_NAV_BACK;
            BackCommand = new AsyncCommand(async () => { await Presenter.DismissDialogAsync(this); });

            Header = GetResString(Module.Ticketing.Text.LOGIN);

            var uiCreator = CoreApp.GetService<IMenuItemCreator>();
            // Prefilled with the last login user name. The change callback is empty because
            // validation is attached through TextChanged in SetupDefault.
            _mailItem = uiCreator.EMailAddressTextInputItem(
                CoreApp.GetService<IAccountService>().UserNameLastLogin,
                _ => { }
            );
            _mailItem.TestAutomationId = UITestAutomation.LoginView.MailItemTextInputTestAutomationId;

            _passwordItem = uiCreator.PasswordTextInputItem(string.Empty, _ => { });
            _passwordItem.TestAutomationId = UITestAutomation.LoginView.PasswordTextInputTestAutomationId;
            _passwordItem.LastItem = true;

            LoginButton = new StyledButtonMenuItem(CoreApp)
            {
                TestAutomationId = UITestAutomation.LoginView.LoginButtonTestAutomationId,
                Title = LoginButtonEmptyForm
            };

            // Default-flow command: it turns validation on, normalizes the mail text, and logs in
            // only if every check passes.
            LoginButton.ButtonCommand = new AsyncCommand(LoginButton, async (trackCommand, trackCommandParam) =>
                {
                    _isValidityCheckEnabled = true;
                    EnableOrDisableValidityCheck(_isValidityCheckEnabled);
                    _mailItem.Text = _mailItem.Text.Trim();

                    var credentials = new Module.Ticketing.TicketingService.Models.Account.Credentials
                    {
                        Email = _mailItem.Text,
                        Password = _passwordItem.Text
                    };
                    // The credentials are built before the check but used only when it passes.
                    // TrackableCheckPassed tells the tracked command that its pre-check succeeded.
                    if (CheckAllFieldsForValidInput())
                    {
                        trackCommand.TrackableCheckPassed = true;
                        await ExecuteLoginAsync(credentials);
                    }

                    // Runs after every press, whether or not a login happened. It is not awaited,
                    // so a slow evaluation does not hold up the command, and it is skipped when no
                    // helper is registered.
                    CoreApp.GetService<IUserTrackerHelper>()?.EvaluateTextInputItems(MenuItems.OfType<TextInputItem>().ToList()).DoNotWait(CoreApp.AppLog);
                }) { HasTrackablePreCheckConditions = true };

            var featureFlags = CoreApp.GetService<IFeatureFlags>();
            // The SSO2 flow swaps out the command built above and shows only the login button, so
            // the mail and password items are never displayed and no TextChanged handlers are
            // attached.
            if (featureFlags is NorraviaFeatureFlags norraviaFeatureFlags && norraviaFeatureFlags.UseSSO2)
            {
                LoginButton.ButtonCommand = new AsyncCommand(async () =>
                {
                    // If the configuration is not a NorraviaConfiguration, pressing the button
                    // does nothing.
                    var config = CoreApp.GetService<IConfiguration>() as NorraviaConfiguration;
                    if (config != null)
                    {
                        var redirectUri = new Uri(config.SSO_REDIRECT_URI);
                        if (redirectUri != null)
                        {
                            var vmSSO = CoreApp.GetService<INorraviaWebViewWithRedirectModel>();
                            // The auth URL includes the mail item's text. In this flow the field
                            // is hidden, so that text is the last login user name, or the address
                            // passed to Setup.
                            vmSSO.Setup(NorraviaSSOHelper.SSOAuthUrl(config,
                                    CoreApp.GetService<ITicketingServiceApp>().BackgroundSystemType, _mailItem.Text),
                                redirectUri);

                            // Awaiting the presented web view lets RedirectResult be read once it
                            // has closed.
                            await Presenter.PresentDialogAsync(vmSSO);

                            // If no code is found in the redirect, nothing further happens and
                            // this dialog stays open.
                            var token = NorraviaSSOHelper.FindCodeForLoginRedirect(vmSSO.RedirectResult);
                            if (token != null)
                            {
                                await ExecuteLoginAsync(new Module.Ticketing.TicketingService.Models.Account.Credentials
                                {
                                    Token = token
                                });
                                // Runs after ExecuteLoginAsync returns, whatever the login outcome
                                // was, including after any error dialog it showed.
                                await Presenter.DismissDialogAsync(this);
                            }
                        }
                    }
                });
                // There is no form to fill in here, so the button shows the login text immediately
                // instead of the fill-out-form prompt.
                LoginButton.Title = LoginButtonText;
                MenuItems = new InMemoryDataSource<MenuItem>(new ObservableList<MenuItem>
                {
                    LoginButton
                });
            }
            else
            {
                SetupDefault(featureFlags);
            }
        }

        public void Setup(Func<Task> loginSuccessfulAction, string initialEmailAddress = null)
        {
            _loginSuccessfulAction = loginSuccessfulAction;
            // A null or empty address keeps the prefilled last-login user name.
            if (!string.IsNullOrEmpty(initialEmailAddress))
            {
                _mailItem.Text = initialEmailAddress;
            }
        }

        private void SetupDefault(IFeatureFlags featureFlags)
        {
            var globalCommands = CoreApp.GetService<IGlobalCommands>();
            // The password-forgotten command receives whatever is in the mail field at the moment
            // it is pressed.
            var command = new AsyncCommand(async () => { await globalCommands.PasswordForgottenCommand.Execute(_mailItem.Text); });
            var items = new ObservableList<MenuItem> { _mailItem, _passwordItem, LoginButton };

            var platformService = CoreApp.GetService<IPlatformService>();
            string passwordForgottenText;

            // With guest checkout, an extra info text is inserted into the format; otherwise the
            // placeholder is filled with an empty string.
            if (featureFlags.HasGuestCheckout) //NORRAVIA
            {
                passwordForgottenText = string.Format(GetResString(Module.Ticketing.Text.PASSWORD_FORGOTTEN_FORMAT),
                    GetResString(
                        Module.Ticketing.Text.PASSWORD_FORGOTTEN_EXPRESS_CHECKOUT_INFO));
            }
            else
            {
                passwordForgottenText = string.Format(GetResString(Module.Ticketing.Text.PASSWORD_FORGOTTEN_FORMAT), "");
            }

            var forgotBtn =
                new StyledButtonMenuItem(CoreApp, ButtonColorsModel.THIRD_ACTION)
                {
                    TestAutomationId = UITestAutomation.LoginView.PasswordForgottenButtonTestAutomationId,
                    Title = passwordForgottenText,
                    ButtonCommand = command,
                    CenterTitle = true
                };

            items.Add(forgotBtn);

            // These handlers re-run the check on each change so the login button's enabled state
            // and title follow the input; the return value is ignored here.
            _mailItem.TextChanged += (s, e) => { CheckAllFieldsForValidInput(); };
            _passwordItem.TextChanged += (s, e) => { CheckAllFieldsForValidInput(); };
            MenuItems = new InMemoryDataSource<MenuItem>(items);
        }

        /// <summary>
        /// Shared by both flows and callable from outside; resetPin and isAppClipUpgrade only
        /// affect the success path and the ticketing login call.
        /// </summary>
        public async Task ExecuteLoginAsync(ICredentials credentials, bool resetPin = false, bool isAppClipUpgrade = false)
        {
            // The two error codes and the flags below are locals captured by the command lambda,
            // which sets them. They are read only after the command has finished executing.
            NorraviaSSOErrorCodes? ssoErrorCode;
            Module.Ticketing.Contracts.User.LoginError? standardErrorCode;

            var connectivityChecker = CoreApp.GetService<IConnectivityChecker>();
            var ssoErrorHandler = CoreApp.GetService<NorraviaSSOErrorHandler>();
            var timeService = CoreApp.GetService<ITimeService>();
            var userTracker = CoreApp.GetService<IUserTracker>();
            var ticketingService = CoreApp.GetService<ITicketingServiceApp>();

            bool isLoginSuccessfull = false;
            ssoErrorCode = null;
            standardErrorCode = null;
            bool noConnection = false;

            // The progress view model registered below displays this command while it runs.
            var command = new AsyncCommand(async (cmd, param) =>
            {
                cmd.StatusCode = Module.Ticketing.Text.LOGIN_IN_PROGRESS;
                var connectionError = await connectivityChecker.CheckConnectionAsync();
                // A reachable network, or a connection whose service is unavailable, still
                // attempts the login; any other connectivity result sets noConnection and skips
                // it.
                if (connectionError == ConnectivityError.NONE ||
                    connectionError == ConnectivityError.CONNECTED_BUT_SERVICE_UNAVAILABLE)
                {
                    // Fired without awaiting, so the time-difference update runs alongside the
                    // login.
                    timeService.UpdateTimeDifferenceAsync().DoNotWait(CoreApp.AppLog);

                    var result = await ticketingService.Login(credentials, isAppClipUpgrade);
                    isLoginSuccessfull = result.Success;
                    cmd.Successfull = isLoginSuccessfull;

                    if (result.Success)
                    {
                        return;
                    }

                    // JSON, web API and internet failures are all reported as WebApiException, so
                    // they go to the SSO error handler rather than the plain error dialog.
                    if (result.CommonError == CommonError.ERROR_JSON_INCONSISTENCY ||
                        result.CommonError == CommonError.ERROR_WEBAPI ||
                        result.CommonError == CommonError.ERROR_INTERNET)
                    {
                        ssoErrorCode = NorraviaSSOErrorCodes.WebApiException;
                        return;
                    }

                    // Wrong credentials and an inactive account become SSO codes; the IBIS,
                    // unknown-identifier and maintenance errors stay standard codes. A failed
                    // result with NO_ERROR records NO_ERROR, and any unlisted value throws inside
                    // the command.
                    switch (result.SpecificError)
                    {
                        case Module.Ticketing.Contracts.User.LoginError.NO_ERROR:
                            ssoErrorCode = null;
                            standardErrorCode = Module.Ticketing.Contracts.User.LoginError.NO_ERROR;
                            break;
                        case Module.Ticketing.Contracts.User.LoginError.WRONG_CREDENTIALS:
                            ssoErrorCode = NorraviaSSOErrorCodes.UserNameOrPasswordWrong;
                            break;
                        case Module.Ticketing.Contracts.User.LoginError.ACCOUNT_INACTIVE:
                            ssoErrorCode = NorraviaSSOErrorCodes.AccountInactive;
                            break;
                        case Module.Ticketing.Contracts.User.LoginError.ERROR_IBIS_ACCESS:
                            standardErrorCode = Module.Ticketing.Contracts.User.LoginError.ERROR_IBIS_ACCESS;
                            break;
                        case Module.Ticketing.Contracts.User.LoginError.ERROR_UNKNOWN_IDENTIFIER:
                            standardErrorCode = Module.Ticketing.Contracts.User.LoginError.ERROR_UNKNOWN_IDENTIFIER;
                            break;
                        case Module.Ticketing.Contracts.User.LoginError.ERROR_SYSTEM_MAINTENANCE:
                            standardErrorCode = Module.Ticketing.Contracts.User.LoginError.ERROR_SYSTEM_MAINTENANCE;
                            break;
                        default:
                            throw new ArgumentOutOfRangeException("NorraviaLoginViewModel - LoginError nicht hinterlegt");
                    }
                }
                else
                {
                    noConnection = true;
                }
            });
            CoreApp.GetService<ICommandProgressViewModel>().Command = command;
            await command.Execute();

            // The outcome is checked in a fixed order: success first, then no connection, then an
            // SSO code, then a standard code.
            if (isLoginSuccessfull)
            {
                // Without a callback from Setup, the user is not tracked and the dialog stays
                // open, but resetPin is still honored below.
                if (_loginSuccessfulAction != null)
                {
                    if (userTracker != null)
                    {
                        // The tracked value is a hash generated from the mail field's text, not
                        // the raw address.
                        await userTracker.TrackUser(CoreApp.GetService<IUserTrackerHelper>()?.GenerateHashFromEmail(_mailItem.Text));
                    }
                    await _loginSuccessfulAction.Invoke();
                    await Presenter.DismissDialogAsync(this);
                }

                if (resetPin)
                {
                    await CoreApp.GetService<IPinService>()?.ResetPin();
                }
            }
            else if (noConnection)
            {
                var message = GetResString(Module.Ticketing.Text.NO_INTERNET_CONNECTION_ERROR);

                var infoDialog = CoreApp.GetService<IInfoDialogViewModel>();
                // The same message is passed for both text arguments.
                infoDialog.Setup(message, message, UITestAutomation.NO_INTERNET_CONNECTION_ERROR);
                await Presenter.PresentDialogAsync(infoDialog);
            }
            else
            {
                // An SSO code takes precedence. A standard code is only consulted when no SSO code
                // was set.
                if (ssoErrorCode != null)
                {
                    // Captures the mail and password as they are at the time of the error; the
                    // handler receives a command that requests a confirmation mail with them.
                    var confirmMailData = new NorraviaConfirmMailData(_mailItem.Text, _passwordItem.Text);
                    var requestConfirmMailCommand = new AsyncCommand(async (c, v) =>
                    {
                        await new RequestConfirmMailCommand(CoreApp).Execute(confirmMailData);
                    });

                    await ssoErrorHandler.HandleErrorWithCode(ssoErrorCode.Value, requestConfirmMailCommand);
                    return;
                }
                else
                {
                    // A null code or NO_ERROR shows nothing. For example, a failed login with no
                    // common error and SpecificError NO_ERROR ends silently.
                    if (standardErrorCode.HasValue && standardErrorCode != Module.Ticketing.Contracts.User.LoginError.NO_ERROR)
                    {
                        await HandelNormalErrorCode(standardErrorCode);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Maps a standard login error to a message and a test automation id, then shows an error
        /// dialog with a single accept button.
        /// </summary>
        private async Task HandelNormalErrorCode(Module.Ticketing.Contracts.User.LoginError? standardErrorCode)
        {
            // These defaults remain unchanged for NO_ERROR, which yields an empty text with the
            // unknown-error id.
            var text = "";
            var automationId = UITestAutomation.UNKNOWN_ERROR;
            switch (standardErrorCode)
            {
                case Module.Ticketing.Contracts.User.LoginError.NO_ERROR:
                    break;
                case Module.Ticketing.Contracts.User.LoginError.WRONG_CREDENTIALS:
                    text = GetResString(Module.Ticketing.Text.WRONG_USER_OR_PASSWORD);
                    automationId = UITestAutomation.Account.INVALID_CREDENTIALS;
                    break;
                case Module.Ticketing.Contracts.User.LoginError.ACCOUNT_INACTIVE:
                    text = GetResString(Module.Ticketing.Text.ACCOUNT_INACTIVE);
                    automationId = UITestAutomation.Account.ACCOUNT_INACTIVE;
                    break;
                case Module.Ticketing.Contracts.User.LoginError.ERROR_IBIS_ACCESS:
                case Module.Ticketing.Contracts.User.LoginError.ERROR_UNKNOWN_IDENTIFIER:
                case Module.Ticketing.Contracts.User.LoginError.ERROR_SYSTEM_MAINTENANCE:
                    text = GetResString(Module.Ticketing.Text.ALERT_LOGIN_NOT_POSSIBLE_CONTACT_SUPPORT);
                    automationId = UITestAutomation.Account.LOGIN_NOT_POSSIBLE_CONTACT_SUPPORT;
                    break;
                default:
                    // A null value or any code not listed above throws.
                    throw new ArgumentOutOfRangeException("NorraviaLoginViewModel - LoginError nicht hinterlegt", new Exception(""));
            }

            // The accept button is added to this list after Setup has received it, and only once
            // its command is wired.
            var menuItems = new ObservableList<MenuItem>();
            var errorDialogVm = CoreApp.GetService<IErrorDialogViewModel>();
            errorDialogVm.Setup(text, text, automationId, menuItems);

            var acceptItem =
                new StyledButtonMenuItem(CoreApp)
                {
                    TestAutomationId = errorDialogVm.ErrorDialogAcceptButtonAutomationId,
                    Title = GetResString(Module.Ticketing.Text.ACCEPT)
                };
            // Accepting dismisses only the error dialog; the login dialog stays open.
            acceptItem.ButtonCommand = new AsyncCommand(acceptItem, async () => await Presenter.DismissDialogAsync(errorDialogVm));

            menuItems.Add(acceptItem);
            await Presenter.PresentDialogAsync(errorDialogVm);
        }

        private string LoginButtonEmptyForm => GetResString(Module.Ticketing.Text.FILL_OUT_FORM);

        private string LoginButtonText => GetResString(Module.Ticketing.Text.LOGIN);

        /// <summary>
        /// The required-input check alone decides whether the button is enabled and which title it
        /// shows. The returned value additionally needs the validity flag and CheckAllTextFields,
        /// so a filled form before the first press enables the button yet still returns false.
        /// </summary>
        private bool CheckAllFieldsForValidInput()
        {
            var passed = CheckAllRequiredTextItemsForInput();
            LoginButton.IsEnabled = passed;
            LoginButton.Title = passed ? LoginButtonText : LoginButtonEmptyForm;
            // Because of short-circuiting, CheckAllTextFields is not called at all until the
            // validity check has been enabled.
            return passed && _isValidityCheckEnabled && CheckAllTextFields();
        }
    }
}
