/*
 * Drives a login dialog with mail and password fields, a login button, a password-forgotten button
 * and a register action. Text changes and presentation both run CheckAllFieldsForValidInput, which
 * keeps the login button's enabled state and title in step with the form. Full field validation
 * only takes part once a login has been attempted, because Login sets the flag it depends on.
 * Login runs the credential check inside a progress command. It then either runs the success
 * callback and closes the dialog, or maps the collected error codes to a message shown in an error
 * dialog.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using Ralranor.App.Core;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.BaseTypes;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.InputValidation;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.Commands;
using Ralranor.App.Dordalio.Settings;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.LoginAndRegistration;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.UITest.Shared;
using Ralranor.App.Dordalio.Theme;
using Ralranor.App.PeldaVia.Contracts;
using Ralranor.App.Dordalio.Services;
using Ralranor.App.PeldaVia.Models;
using Ralranor.App.Core.Collections;
using Ralranor.Api.Core.Contracts;

using static Ralranor.App.Common.Theme.CommonImageRessource;
using static Ralranor.App.Dordalio.Theme.DordalioColor;


namespace Ralranor.App.Dordalio.ViewModels
{
    public class DordalioLoginViewModel : MenuViewModel
    {
        protected IAppContext App => CoreApp.Current;
        /// <summary>
        /// Invoked after a login whose error codes both compare equal to None, just before this
        /// dialog dismisses itself.
        /// </summary>
        protected readonly Func<Task> LoginSuccessfulAction;

        protected readonly StyledButtonMenuItem PasswordForgottenButton;
        protected readonly StyledButtonMenuItem LoginButton;

        protected readonly StyledTextInputMenuItem MailItem = new StyledTextInputMenuItem(Core.CoreApp.Resolve<ICoreApp>(),
            new SimpleTextInputColorsModel()
            {
                HeaderTextColor = LoginText,
                HeaderShadowColor = LoginTextShadow,
            }, null);

        protected readonly StyledTextInputMenuItem PasswordItem = new StyledTextInputMenuItem(Core.CoreApp.Resolve<ICoreApp>(),
            new SimpleTextInputColorsModel()
            {
                HeaderTextColor = LoginText,
                HeaderShadowColor = LoginTextShadow,
                AdditionalActionImageColor = LoginText,
            }, null);

        /// <summary>
        /// Starts false and is set to true by Login, never back. Until the first login attempt,
        /// CheckAllFieldsForValidInput therefore only drives the button and always returns false.
        /// </summary>
        private bool _isValidityCheckEnabled;

        public IColor WtaLogoColor { get; protected set;} = LoginRegistrationLogoImage;

        public DordalioLoginViewModel(IAppContext app, Func<Task> loginSuccessfulAction) : base(app.Resolve<ICoreApp>())
        {
            PasswordForgottenButton = new StyledButtonMenuItem(CoreApp, ButtonColorsModel.MY_APP_ACTION);
            LoginButton = new StyledButtonMenuItem(CoreApp);

            LoginSuccessfulAction = loginSuccessfulAction;

            Title = App.GetResString(DordalioText.MYWTA_TITLE);
            BackgroundColor = LoginBackground;
            BackImageColor = LoginBackImage;
            DividerColor = LoginDivider;
            NoAccountTextColor = LoginNoAccount;
            BackImage = ICON_NAV_CLOSE;
#pragma warning disable UF019 // UF019 - start async call without try block
            BackCommand = new AsyncCommand(async () => await App.Presenter.DismissDialogAsync(this));
#pragma warning restore UF019
            Header = App.GetResString(DordalioText.WT_APP);
            LoginCommand = new AsyncCommand(async () => await Login());
            // Resolves a fresh registration view model on each tap and compares its runtime type
            // against the presenter's stack.
            RegisterCommand = new AsyncCommand(async () =>
            {
                var registerVm = App.Resolve<IRegistrationViewModel>();

                // When the stack has at least two entries and the one at index 1 has the same type
                // as the resolved registration view model, this dialog is just dismissed instead
                // of presenting another registration dialog on top.
                if (App.Presenter.CurrentViewModelStack.Count() >= 2 &&
                    App.Presenter.CurrentViewModelStack.ElementAt(1).GetType() == registerVm.GetType())
                {
                    await App.Presenter.DismissDialogAsync(this);
                }
                else
                {
                    // A registration view model that is not a ViewModel is never presented, but
                    // its IsRegistrationSuccessful flag is still read below.
                    if (registerVm is ViewModel vm)
                    {
                        await App.Presenter.PresentDialogAsync(vm);
                    }

                    // Read after the present call's task completes. On success all dialogs are
                    // dismissed before the confirmation message is shown.
                    if (registerVm.IsRegistrationSuccessful)
                    {
                        await App.Presenter.DismissAllDialogsAsync();
                        await App.Presenter.ShowMessageAsync(App.GetResString(Ralranor.App.Module.Ticketing.Text.SUCCESSFULLY_ADDED_HEADER),
                                                             App.GetResString(Ralranor.App.Module.Ticketing.Text.REGISTRATION_SUCCESSFUL),
                                                             UITestAutomation.Account.REGISTRATION_SUCCESSFULL,
                                                             App.GetResString(Ralranor.App.Module.Ticketing.Text.OK));
                    }
                }
            });

            // Runs in the constructor, so every item is configured before the first presentation
            // fills the list.
            SetupDataSourceElements();
        }

        private ICommand LoginCommand { get; }

        public override bool IsUserDismissable { get; }

        public ICommand        RegisterCommand { get; }
        public virtual ButtonColorsModel RegisterButtonColors => ButtonColorsModel.MY_APP_ACCOUNT_ACTION;

        public ITextResource NoAccountText => DordalioText.LOGIN_NOACCOUNT_QUESTION;
        public ITextResource RegisterButtonText => Module.Ticketing.Text.ISNT_YOUR_ACCOUNT_YET;

        public IImage WtaLogo                => DordalioImageRessource.ICON_LOGO_WT_WITH_TEXT;
        public IImage Background             => DordalioImageRessource.LOGIN_BACKGROUND_BLUR;
        /// <summary>
        /// Falls back to false when no DordalioLogoConfig can be resolved.
        /// </summary>
        public virtual  bool   WtaLogoIsTemplate      => App.Resolve<DordalioLogoConfig>()?.IsTemplate ?? false;

        public IColor BackgroundColor        { get; protected set; }
        public IColor BackImageColor         { get; protected set; }
        public IColor DividerColor           { get; protected set; }
        public IColor NoAccountTextColor     { get; protected set; }

        protected string LoginButtonEmptyForm => App.GetResString(Module.Ticketing.Text.FILL_LOGIN_FORM);
        protected string LoginButtonText => App.GetResString(Module.Ticketing.Text.MY_WEBTICKETS_LOGIN);

        /// <summary>
        /// Rebuilds the list and refreshes the login button every time the dialog is presented.
        /// </summary>
        protected override void OnNotifyPresentation()
        {
            FillDataSource();
        }

        /// <summary>
        /// Updates the button from the required-input check on every call. Example: both fields
        /// filled before any login press gives an enabled button titled LoginButtonText, yet the
        /// result is false because _isValidityCheckEnabled is still false.
        /// </summary>
        protected virtual bool CheckAllFieldsForValidInput()
        {
            bool allFieldsAreInputtedCorrectly = CheckAllRequiredTextItemsForInput();

            LoginButton.IsEnabled = allFieldsAreInputtedCorrectly;
            LoginButton.Title = allFieldsAreInputtedCorrectly ? LoginButtonText : LoginButtonEmptyForm;

            // Short-circuits, so CheckAllTextFields only runs once required input is present and a
            // login has been attempted.
            return allFieldsAreInputtedCorrectly && _isValidityCheckEnabled && CheckAllTextFields();
        }

        private void SetupDataSourceElements()
        {
            // Either resolution may yield null. A null validator makes the mail check report
            // (false, null) for every input.
            var validation  = App.Resolve<InputDataValidation>();

            var globaleCommands = App.Resolve<IGlobalCommands>();

            MailItem.TestAutomationId                = (string)UITestAutomation.LoginView.MailItemTextInputTestAutomationId;
            MailItem.Title                           = App.GetResString(Module.Ticketing.Text.EMAIL);
            MailItem.Hint                            = App.GetResString(Module.Ticketing.Text.EMAIL);
            MailItem.Type                            = TextInputTyp.EMail;
            MailItem.InputValidControlFunction       = input => validation?.ValidateEmail(input) ?? (false, null);
            MailItem.ShowDivider                     = false;
            // 254 characters is the mail field's length limit.
            MailItem.MaxLength                       = 254;
            MailItem.RequestFocus                    = true;

            PasswordItem.TestAutomationId            = (string)UITestAutomation.LoginView.PasswordTextInputTestAutomationId;
            PasswordItem.Title                       = App.GetResString(Module.Ticketing.Text.PASSWORD);
            PasswordItem.Hint                        = App.GetResString(Module.Ticketing.Text.PASSWORD);
            PasswordItem.HidePasswordImage           = ICON_INPUT_PASSWORD_NOVIEW;
            PasswordItem.ShowPasswordImage           = ICON_INPUT_PASSWORD_VIEW;
            PasswordItem.Type                        = TextInputTyp.Password;
            PasswordItem.ShowDivider                 = false;
            PasswordItem.LastItem                    = true;

            LoginButton.TestAutomationId             = (string)UITestAutomation.LoginView.LoginButtonTestAutomationId;
            LoginButton.Title                        = LoginButtonEmptyForm;
            LoginButton.ButtonCommand                = LoginCommand;

            PasswordForgottenButton.TestAutomationId  = (string)UITestAutomation.LoginView.PasswordForgottenButtonTestAutomationId;
            PasswordForgottenButton.Title             = App.GetResString(Module.Ticketing.Text.FORGOT_PASSWORD_2);
            // Passes whatever is currently typed in the mail field, possibly empty, to the global
            // password-forgotten command.
            PasswordForgottenButton.ButtonCommand     = new AsyncCommand(async () =>
            {
                await globaleCommands.PasswordForgottenCommand.Execute(MailItem.Text);
            });

            // Both fields re-run the check on each edit, so after a failed login the validity
            // state keeps updating live.
            MailItem.TextChanged         += (s, e) => CheckAllFieldsForValidInput();
            PasswordItem.TextChanged     += (s, e) => CheckAllFieldsForValidInput();

            // Prefills the mail field with the last used user name; this assignment comes after
            // the handlers above are attached.
            string userNameLastLogin     = App.Resolve<IAccountService>().UserNameLastLogin;
            MailItem.Text = userNameLastLogin;
        }

        /// <summary>
        /// Creates a new data source each time, in the order mail, password, login button,
        /// password-forgotten button.
        /// </summary>
        protected virtual void FillDataSource()
        {
            CheckAllFieldsForValidInput();

            var dataSource = new ObservableList<MenuItem>
            {
                MailItem,
                PasswordItem,
                LoginButton,
                PasswordForgottenButton
            };

            MenuItems = new InMemoryDataSource<MenuItem>(dataSource);
        }

        protected virtual async Task Login()
        {
            ITicketingService ticketingService = App.Resolve<ITicketingService>();
            // Switches validation on for this and every later check before the fields are
            // evaluated.
            _isValidityCheckEnabled = true;
            EnableOrDisableValidityCheck(_isValidityCheckEnabled);

            // Nothing happens, not even an error dialog, when this returns false.
            if (CheckAllFieldsForValidInput())
            {
                LoginError specificError = 0;
                CommonError commonError = 0;

                // The lambda writes the captured locals commonError and specificError, which are
                // read after Execute completes.
                var cmd = new AsyncCommand(async (cmd, param) =>
                {
                    cmd.StatusCode = Ralranor.App.Module.Ticketing.Text.LOG_IN;
                    // Any connectivity result other than None skips the service call and records
                    // NoConnection instead.
                    if (await App.Resolve<IConnectivityChecker>().CheckConnectionAsync() == ConnectivityError.None)
                    {
                        var credentials = new Credentials()
                        {
                            Email = MailItem.Text,
                            Password = PasswordItem.Text,
                        };

                        var loginResult = await ticketingService.Login(credentials, false);
                        // Runs after every login call that reached the service, whatever its
                        // result.
                        await CiboResumeTrip();

                        // Only a failed result copies its error codes; on success both locals keep
                        // their initial value.
                        cmd.Successfull = loginResult.Success;
                        if (loginResult.Success == false)
                        {
                            commonError = loginResult.CommonError;
                            specificError = loginResult.SpecificError;
                        }
                    }
                    else
                    {
                        commonError = CommonError.NoConnection;
                    }
                });

                // The progress view model receives the command before it runs, so it can show the
                // LOG_IN status while it executes.
                CoreApp.GetService<ICommandProgressViewModel>().Command = cmd;

                await cmd.Execute();

                // Success requires both codes to equal None and a callback to be present;
                // otherwise the error branch runs.
                if (specificError == LoginError.None &&
                    commonError == CommonError.None &&
                    LoginSuccessfulAction != null)
                {
                    await LoginSuccessfulAction.Invoke();

                    // close Login
                    await App.Presenter.DismissDialogAsync(this);
                }
                else
                {
                    // Defaults used when no branch below overrides them.
                    var errorText               = App.GetResString(Module.Ticketing.Text.UNKNOWN_ERROR);
                    UITestAutomation.Id _automationId = UITestAutomation.UNKNOWN_ERROR;

                    // Service-reported connection problems are checked first and take precedence
                    // over any specific login error.
                    if (commonError == CommonError.NoInternetConnection || commonError == CommonError.NoResponseFromServer)
                    {
                        errorText = App.GetResString(Module.Ticketing.Text.NO_SERVER_CONNECTION_2);
                        _automationId = UITestAutomation.INTERNET_CONNECTION_TIMEOUT_ERROR;
                    }
                    else if (commonError == CommonError.NoConnection)
                    {
                        // This is the case set by the local connectivity check.
                        errorText = App.GetResString(Module.Ticketing.Text.NO_INTERNET_CONNECTION);
                        _automationId = UITestAutomation.NO_INTERNET_CONNECTION_ERROR;
                    }
                    else
                    {
                        // Example: commonError None with specificError WrongCredentials yields
                        // LOGIN_WRONG_CREDENTIALS and the INVALID_CREDENTIALS automation id.
                        switch (specificError)
                        {
                            case LoginError.None:
                                break;
                            case LoginError.WrongCredentials:
                                errorText       = App.GetResString(Module.Ticketing.Text.LOGIN_WRONG_CREDENTIALS);
                                _automationId   = UITestAutomation.Account.INVALID_CREDENTIALS;
                                break;
                            case LoginError.AccountInactive:
                                errorText       = App.GetResString(Module.Ticketing.Text.ACCOUNT_INACTIVE);
                                _automationId   = UITestAutomation.Account.ACCOUNT_INACTIVE;
                                break;
                            // Leaves the automation id at its UNKNOWN_ERROR default.
                            case LoginError.Unknown:
                                errorText       = App.GetResString(Module.Ticketing.Text.UNKNOWN_ERROR);
                                break;
                            // Both codes share one message and automation id.
                            case LoginError.LoginNotPossible:
                            case LoginError.NotOnline:
                                errorText       = App.GetResString(Module.Ticketing.Text.LOGIN_NOT_POSSIBLE_CONTACT_SUPPORT);
                                _automationId   = UITestAutomation.Account.LOGIN_NOT_POSSIBLE_CONTACT_SUPPORT;
                                break;

                            // Any LoginError value not listed above throws here instead of showing
                            // a dialog.
                            default:
                                throw new ArgumentOutOfRangeException($"{nameof(DordalioLoginViewModel)} - LoginError nicht hinterlegt", new Exception(""));
                        }
                    }

                    // The same list instance is handed to the error dialog in Setup and receives
                    // the OK button afterwards.
                    var dataSource = new ObservableList<MenuItem>();

                    var errorDialogVm = App.Resolve<IErrorDialogViewModel>();
                    // The error text is passed as both of the first two arguments.
                    errorDialogVm.Setup(errorText, errorText, _automationId, dataSource);

                    // The OK button dismisses only the error dialog, leaving the login dialog open
                    // for another attempt.
                    dataSource.Add(new StyledButtonMenuItem(CoreApp)
                    {
                        TestAutomationId = errorDialogVm.ErrorDialogAcceptButtonAutomationId,
                        Title = App.GetResString(Module.Ticketing.Text.OK),
#pragma warning disable UF019 // UF019 - start async call without try block
                        ButtonCommand = new AsyncCommand(async () => await App.Presenter.DismissDialogAsync(errorDialogVm))
#pragma warning restore UF019
                    });

                    await App.Presenter.PresentDialogAsync(errorDialogVm);
                }
            }
        }

        /// <summary>
        /// Does nothing unless the feature flags service is a DordalioFeatureFlags with HasCiboNrw
        /// set.
        /// </summary>
        protected async Task CiboResumeTrip()
        {
            var featureFlags = CoreApp.GetService<IFeatureFlags>() as DordalioFeatureFlags;
            if (featureFlags is not null && featureFlags.HasCiboNrw)
            {
                var peldaViaService = CoreApp.GetService<IPeldaViaService>();
                var ciboLoginService = CoreApp.GetService<DordalioCiboLoginService>();
                // The Cibo login is skipped when that service cannot be resolved, but the trip
                // resume below still runs.
                if (ciboLoginService != null)
                {
                    await ciboLoginService.DoLogin<CiboCheckInData>(null);
                }
                await peldaViaService.ResumeCurrentTrip();
            }
        }
    }
}
