/*
 * A registration dialog view model with two ways to build its menu. The parameterless Setup shows
 * only the terms switch, privacy text and a button that runs registration in a single sign-on web
 * view and logs in with the returned code. The other Setup builds an email and password form that
 * signs up through the ticketing service and reports success, lost connectivity or a mapped error
 * code. Both paths keep the register button's enabled state and title in sync through
 * CheckAllFieldsForValidInput, which runs on every text or switch change. Password comparison
 * starts only after the first register tap sets _isValidityCheckEnabled.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Norravia.NorraviaSingleSignOn;
using Ralranor.App.Norravia.Settings;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.BaseTypes;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.InputValidation;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.MenuItems.Interfaces;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.UserTracker;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Norravia.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.UITest.Shared;
using Ralranor.App.Module.Ticketing.Contracts.Payment;

namespace Ralranor.App.Norravia.ViewModels
{
    /// <summary>
    /// Supplies the dialog's menu items, commands, title and header as a MenuViewModel, and builds
    /// them in one of its two Setup methods.
    /// </summary>
    public class NorraviaRegistrationFollowUpViewModel : MenuViewModel, INorraviaRegistrationFollowUpViewModel
    {
        /// <summary>
        /// Fetched only by the form-based Setup, so it stays null on the single sign-on path; every
        /// use guards against null.
        /// </summary>
        private IPasswordChecker _passwordChecker;

        private TextInputItem _passwordInputItem;
        private TextInputItem _repeatNewPasswordInput;
        public SwitchItem TermsSwitch;
        public TextItem DataProtectionText;
        public StyledButtonMenuItem RegisterButton;

        /// <summary>
        /// Only the register command sets this to true, so password comparison and field error
        /// display stay off until the user has tried to submit once.
        /// </summary>
        private bool _isValidityCheckEnabled = false;

        public NorraviaRegistrationFollowUpViewModel(ICoreApp coreApp)
            : base(coreApp)
        {
        }

        public ICommand CreateAccountCommand { get; private set; }

        /// <summary>
        /// The button shows this prompt while the form is incomplete and switches to
        /// CreateButtonText once CheckAllFieldsForValidInput finds it complete.
        /// </summary>
        private string CreateButtonEmptyForm => GetResString(Text.FILL_OUT_FORM);
        private string CreateButtonText => GetResString(Text.CREATE_ACCOUNT);

        /// <summary>
        /// Builds the single sign-on variant, which has no text inputs, so the terms switch alone
        /// decides whether the form counts as complete.
        /// </summary>
        public void Setup()
        {
            TermsSwitch = TermsItem();
            TermsSwitch.TitleCommand = TermsAction(TermsSwitch);
            DataProtectionText = DataProtectionItem();
            DataProtectionText.ClickCommand = DataProtectionAction(DataProtectionText);
            RegisterButton = new StyledButtonMenuItem(CoreApp)
            {
                TestAutomationId = UITestAutomation.RegistrationView.RegisterButtonTestAutomationId,
                Title = CreateButtonEmptyForm
            };
            // The command does nothing unless terms are accepted, the configuration is a
            // NorraviaConfiguration and the web view yields a login code; any other outcome leaves
            // the dialog open with no message.
            RegisterButton.ButtonCommand = new AsyncCommand(async () =>
            {
                // Checked again here because the command can be invoked directly and not only
                // through the enabled button.
                if (TermsSwitch.State)
                {
                    if (CoreApp.GetService<IConfiguration>() is NorraviaConfiguration configuration)
                    {
                        // The redirect URI from the configuration is given to the web view model
                        // together with the registration URL, which depends on the ticketing
                        // backend type.
                        Uri redirectUri = new Uri(configuration.SSO_REDIRECT_URI);
                        if (redirectUri != null)
                        {
                            var vmSSO = CoreApp.GetService<INorraviaWebViewWithRedirectModel>();
                            vmSSO.Setup(NorraviaSSOHelper.SSORegistrationUrl(configuration, CoreApp.GetService<ITicketingServiceApp>().BackgroundSystemType), redirectUri);
                            await Presenter.PresentDialogAsync(vmSSO);

                            // RedirectResult is read only after the web view dialog has been
                            // awaited, so it holds whatever redirect the user reached before the
                            // dialog closed.
                            string code = NorraviaSSOHelper.FindCodeForLoginRedirect(vmSSO.RedirectResult);
                            if (code != null)
                            {
                                // The code is passed as the credential token for an external
                                // login; the false argument is passed through to that helper
                                // unchanged.
                                await NorraviaCommonInitialization.ExternalLoginActionAsync(CoreApp, new Credentials
                                {
                                    Token = code
                                },
                                false);
                                
                                // This dialog is dismissed only after the login call returns, so a
                                // failed login keeps it on screen.
                                await Presenter.DismissDialogAsync(this);
                            }
                        }
                    }
                }
            });

            // The placeholders add spacing between the switch, the privacy text and the button.
            var elements = new ObservableList<MenuItem>
            {
                TermsSwitch,
                new StyledPlaceholderMenuItem(CoreApp),
                DataProtectionText,
                new StyledPlaceholderMenuItem(CoreApp),
                RegisterButton
            };

            // Toggling the switch re-runs validation so that the button's enabled state and title
            // follow the switch state.
            TermsSwitch.StateChangedCommand = new ActionCommand(DataProtectionText, () =>
            {
                CheckAllFieldsForValidInput();
            });

            MenuItems = new InMemoryDataSource<MenuItem>(elements);

            BackCommand = new AsyncCommand(async () =>
            {
                await Presenter.DismissDialogAsync(this);
            });

            // Sets the button's initial state and title, because the StyledButtonMenuItem above
            // was built without setting IsEnabled.
            CheckAllFieldsForValidInput();
        }

        /// <summary>
        /// Both Setup methods use this switch; its title is treated as HTML and its title size is
        /// 18 on iOS and 16 on other platforms.
        /// </summary>
        private SwitchItem TermsItem()
        {
            var item = new StyledSwitchMenuItem()
            {
                TestAutomationId = UITestAutomation.RegistrationView.GeneralTermsAndConditionsSwitchTestAutomationId,
                Title = GetResString(Text.ACCEPT_AGB),
                TitleSize = CoreApp.GetService<IPlatformService>().GetPlatform() == Platform.iOS ? 18 : 16,
                SubtitleVisibility = VisibilityState.Gone,
                IsEnabled = true,
                IsVisible = VisibilityState.Visible,
                HasHtmlContent = true
            };
            return item;
        }

        /// <summary>
        /// Tapping the switch title opens the terms through ITermsHelper without changing the
        /// switch state.
        /// </summary>
        private ICommand TermsAction(MenuItem menuItem)
        {
            return new AsyncCommand(menuItem, async () =>
            {
                var termsHelper = CoreApp.GetService<ITermsHelper>();
                await termsHelper.OpenTermsCommand();
            });
        }

        private TextItem DataProtectionItem()
        {
            var item = new StyledTextMenuItem()
            {
                TestAutomationId = UITestAutomation.RegistrationView.DataProtectionTextId,
                Text = GetResString(Text.PRIVACY_POLICY_HERE),
                Title = GetResString(Text.PRIVACY_POLICY_HERE),
                HasHtmlContent = true,
                TextSize = CoreApp.GetService<IPlatformService>().GetPlatform() == Platform.iOS ? 18 : 16
            };
            return item;
        }

        /// <summary>
        /// Same pattern as TermsAction, but it opens the data protection page.
        /// </summary>
        private ICommand DataProtectionAction(MenuItem menuItem)
        {
            return new AsyncCommand(menuItem, async () =>
            {
                var termsHelper = CoreApp.GetService<ITermsHelper>();
                await termsHelper.OpenDataProtectionCommand();
            });
        }

        /// <summary>
        /// Builds the form variant: it captures the name and birth date from an earlier step,
        /// gathers email and password here, and calls registrationSuccessfullAction once the
        /// sign-up succeeds.
        /// </summary>
        public void Setup(string firstName, string lastName, DateTime? birthDate, Func<Task> registrationSuccessfullAction)
        {
            // Stored in a field so that OnNotifyPresentationCompletedAsync and
            // CheckAllFieldsForValidInput can use it later.
            _passwordChecker = CoreApp.GetService<IPasswordChecker>();
            Title = GetResString(Text.REGISTER);

            var ticketingService = CoreApp.GetService<ITicketingServiceApp>();
            var inputDataValidation = CoreApp.GetService<InputDataValidation>();
            var ssoErrorHandler = CoreApp.GetService<NorraviaSSOErrorHandler>();
            IMenuItemCreator creator = CoreApp.GetService<IMenuItemCreator>();
            // The text-change callbacks are empty because every input is read from its Text
            // property when the command runs; validation hooks into TextChanged further down.
            var mailItem = creator.EMailAddressTextInputItem(string.Empty, newText => { });
            mailItem.TestAutomationId = UITestAutomation.RegistrationView.MailItemTextInputTestAutomationId;
            mailItem.RequestFocus = true;

            _passwordInputItem = creator.PasswordTextInputItem(string.Empty, newPwd => { });
            _passwordInputItem.TestAutomationId = UITestAutomation.RegistrationView.PasswordTextInputTestAutomationId;
            // Each password field is checked on its own against the password rules; when there is
            // no checker the input is invalid with no error. The two fields are compared later in
            // CheckAllFieldsForValidInput.
            _passwordInputItem.InputValidControlFunction = input => _passwordChecker?.CheckPassword(input) ?? (false, null);

            _repeatNewPasswordInput = creator.PasswordRepeatTextInputItem(string.Empty, newText => { });
            _repeatNewPasswordInput.TestAutomationId = UITestAutomation.RegistrationView.RepeatPasswordTextInputTestAutomationId;
            _repeatNewPasswordInput.InputValidControlFunction = input => _passwordChecker?.CheckPassword(input) ?? (false, null);
            // Marks the repeat field as the final input of the form.
            _repeatNewPasswordInput.LastItem = true;

            TermsSwitch = TermsItem();
            TermsSwitch.TitleCommand = TermsAction(TermsSwitch);
            DataProtectionText = DataProtectionItem();
            DataProtectionText.ClickCommand = DataProtectionAction(DataProtectionText);
            // Starts disabled, unlike in the parameterless Setup, so it cannot be tapped before
            // the first validation pass.
            RegisterButton = new StyledButtonMenuItem(CoreApp)
            {
                TestAutomationId = UITestAutomation.RegistrationView.RegisterButtonTestAutomationId,
                Title = CreateButtonEmptyForm,
                IsEnabled = false
            };

            // The command takes the trackable command as its first argument so that it can report
            // whether its pre-check passed; tracking of the text inputs runs whether or not the
            // form was valid.
            AsyncCommand comdRegister = new AsyncCommand(RegisterButton, async (trackCommand, param) =>
            {
                var connectivityChecker = CoreApp.GetService<IConnectivityChecker>();
                // Turning validity checking on before validation makes the first submit the point
                // where password comparison and field errors start to show.
                _isValidityCheckEnabled = true;
                EnableOrDisableValidityCheck(_isValidityCheckEnabled);
                // Here the result matters: it is true only when the form is complete, both
                // passwords pass the checker, they match, and CheckAllTextFields agrees.
                if (CheckAllFieldsForValidInput())
                {
                    // Marks the trackable pre-check as passed; HasTrackablePreCheckConditions
                    // below tells the command to expect this flag.
                    trackCommand.TrackableCheckPassed = true;
                    // Sign-up sends an empty read-only address list and an empty phone number,
                    // because this form collects neither.
                    var addressList = new System.Collections.ObjectModel.ReadOnlyCollection<IAddress>(new System.Collections.Generic.List<IAddress>());
                    ISignupInformation signUpUserData = new SignupInformation
                    {
                        Email = mailItem.Text,
                        Password = _passwordInputItem.Text,
                        BirthDate = birthDate,
                        PhoneNumber = "",
                        FirstName = firstName,
                        LastName = lastName,
                        Addresses = addressList
                    };

                    // These three locals are set inside the inner command's closure and read once
                    // it has finished, so they carry its outcome back to this command.
                    bool isRegistrationSuccessfull = false;
                    var ssoErrorCode = NorraviaSSOErrorCodes.UnknownError;
                    bool noConnection = false;
                    // The inner command runs the network work so that the progress view model can
                    // show its status code while it runs.
                    var commd = new AsyncCommand(async (cmd, cmdParam) =>
                    {
                        cmd.StatusCode = Text.REGISTER_ACCOUNT_IN_PROGRESS;
                        var connectionError = await connectivityChecker.CheckConnectionAsync();

                        // Sign-up is attempted only when there is no connectivity error. Any other
                        // result only sets noConnection.
                        if (connectionError == ConnectivityError.NoError)
                        {
                            // Sign-up is attempted only when the connectivity check reports
                            // NoError.
                            var result = await ticketingService.SignUp(signUpUserData);

                            isRegistrationSuccessfull = result.Success;
                            cmd.Successfull = isRegistrationSuccessfull;

                            if (!result.Success)
                            {
                                // General API, parsing or undefined failures all map to
                                // WebApiException, whatever SpecificError says; for example,
                                // ApiNotAvailable together with AccountExistsError still gives
                                // WebApiException.
                                if (result.CommonError == CommonError.ApiNotAvailable ||
                                    result.CommonError == CommonError.ParsingError ||
                                    result.CommonError == CommonError.Undefined)
                                {
                                    ssoErrorCode = NorraviaSSOErrorCodes.WebApiException;
                                }
                                else
                                {
                                    // Turns the specific sign-up error into the single sign-on
                                    // error code that the shared handler understands; three
                                    // inactive-account variants share AccountInactive, and a
                                    // locked account maps to WebApiException.
                                    switch (result.SpecificError)
                                    {
                                        case SignUpError.NoError:
                                            break;
                                        case SignUpError.GenericError:
                                            ssoErrorCode = NorraviaSSOErrorCodes.UnknownError;
                                            break;
                                        case SignUpError.LoginError:
                                            ssoErrorCode = NorraviaSSOErrorCodes.UserNameOrPasswordWrong;
                                            break;
                                        case SignUpError.AccountExistsError:
                                            ssoErrorCode = NorraviaSSOErrorCodes.AccountAlreadyExists;
                                            break;
                                        case SignUpError.MailNotConfirmedError:
                                        case SignUpError.AccountInactiveError:
                                        case SignUpError.EmailNotActiveError:
                                            ssoErrorCode = NorraviaSSOErrorCodes.AccountInactive;
                                            break;
                                        case SignUpError.AccountLockedError:
                                            ssoErrorCode = NorraviaSSOErrorCodes.WebApiException;
                                            break;
                                        default:
                                            // Any SpecificError value not listed above throws
                                            // inside the inner command, and the outcome locals
                                            // keep their earlier values.
                                            throw new ArgumentOutOfRangeException("NorraviaRegistrationFollowUpViewModel - LoginError nicht hinterlegt");
                                    }
                                }
                            }
                        }
                        else
                        {
                            noConnection = true;
                        }
                    });

                    // The inner command is handed to the shared progress view model before it
                    // runs, so the StatusCode and Successfull values set inside appear on the
                    // command that view model holds.
                    CoreApp.GetService<ICommandProgressViewModel>().Command = commd;
                    await commd.Execute();

                    // The dialog closes only after the success callback has been awaited.
                    if (isRegistrationSuccessfull && registrationSuccessfullAction != null)
                    {
                        await registrationSuccessfullAction();

                        await Presenter.DismissDialogAsync(this);
                    }
                    else if (noConnection)
                    {
                        // The same localized text is used for both the dialog's title and its
                        // message.
                        var noConnectionText = GetResString(Text.NO_INTERNET_CONNECTION_ERROR);
                        IInfoDialogViewModel vm = CoreApp.GetService<IInfoDialogViewModel>();
                        vm.Setup(noConnectionText, noConnectionText, UITestAutomation.NO_INTERNET_CONNECTION_ERROR);
                        await Presenter.PresentDialogAsync(vm);
                    }
                    else
                    {
                        // Reached for a failed sign-up, with the code chosen above; it stays
                        // UnknownError when no mapping changed it.
                        await ssoErrorHandler.HandleErrorWithCode(ssoErrorCode);
                    }
                }

                // Tracking is optional; without a tracker the command ends here.
                IUserTrackerHelper tracker = CoreApp.GetService<IUserTrackerHelper>();
                if (tracker == null) return;
                // Evaluates only the text input items in the current menu and does not await the
                // result; DoNotWait is given the app log.
                tracker.EvaluateTextInputItems(MenuItems.OfType<TextInputItem>().ToList()).DoNotWait(CoreApp.AppLog);
            });
            // Tells the trackable command that it has pre-check conditions, which the command body
            // reports through TrackableCheckPassed.
            comdRegister.HasTrackablePreCheckConditions = true;
            CreateAccountCommand = comdRegister;
            RegisterButton.ButtonCommand = CreateAccountCommand;

            // The inputs come first so that email, password and repeat form the top of the form,
            // with the terms, privacy text and button below them.
            var elements = new ObservableList<MenuItem>
            {
                mailItem,
                _passwordInputItem,
                _repeatNewPasswordInput,
                TermsSwitch,
                new StyledPlaceholderMenuItem(CoreApp),
                DataProtectionText,
                new StyledPlaceholderMenuItem(CoreApp),
                RegisterButton
            };

            // Every edit re-runs validation, so the button title and enabled state follow the
            // form, and after the first submit attempt the password mismatch errors do too.
            mailItem.TextChanged += (s, e) =>
            {
                CheckAllFieldsForValidInput();
            };

            _passwordInputItem.TextChanged += (s, e) =>
            {
                CheckAllFieldsForValidInput();
            };

            _repeatNewPasswordInput.TextChanged += (s, e) =>
            {
                CheckAllFieldsForValidInput();
            };

            // Same handler as in the parameterless Setup; the switch is one of the conditions for
            // an enabled button.
            TermsSwitch.StateChangedCommand = new ActionCommand(DataProtectionText, () =>
            {
                CheckAllFieldsForValidInput();
            });

            // Replaces the whole menu data source with the list built above.
            MenuItems = new InMemoryDataSource<MenuItem>(elements);

            BackImage = CommonImageRessource.ICON_NAV_BACK;

            BackCommand = new AsyncCommand(async () =>
            {
                await Presenter.DismissDialogAsync(this);
            });

            Header = GetResString(Text.CREATE_ACCOUNT);
        }

        /// <summary>
        /// Password rules load only after the dialog is shown, and only on the form path, because
        /// _passwordChecker is null otherwise.
        /// </summary>
        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            // Skipped on the single sign-on path, which never creates the password inputs.
            if (_passwordChecker != null)
            {
                var rules = await _passwordChecker.LoadPasswordRulesAsync();
                if (rules != null)
                {
                    // The minimum length fills the hint's format placeholder; for example, rules
                    // with a minimum of 8 and a maximum of 64 put 8 into both hints and cap both
                    // fields at 64 characters.
                    var hint = string.Format(GetResString(Text.PASSWORD_HINT), rules.MinPasswordLength);
                    _passwordInputItem.Hint = hint;
                    _passwordInputItem.MaxLength = rules.MaxPasswordLength;
                    _repeatNewPasswordInput.Hint = hint;
                    _repeatNewPasswordInput.MaxLength = rules.MaxPasswordLength;
                }
            }
            // The base notification runs after the hints are set, whether or not any rules were
            // loaded.
            await base.OnNotifyPresentationCompletedAsync();
        }

        /// <summary>
        /// Has two jobs: it always updates the button's enabled state and title, and it returns
        /// true only when validity checking is on and every check passes.
        /// </summary>
        private bool CheckAllFieldsForValidInput()
        {
            // The button needs the required text items to be filled and the terms switch to be on.
            bool isFormValid = CheckAllRequiredTextItemsForInput() && TermsSwitch.State;

            RegisterButton.IsEnabled = isFormValid;
            RegisterButton.Title = isFormValid ? CreateButtonText : CreateButtonEmptyForm;

            // Until the first submit, this returns false even for a complete form; for example,
            // filled fields and an accepted switch enable the button with the create title, but
            // the result is still false. Only the register command uses the result, after it has
            // turned checking on.
            if (isFormValid && _isValidityCheckEnabled)
            {
                // The two fields are compared only when each already passes the checker on its
                // own, so a mismatch error does not hide a rule error.
                if (_passwordInputItem.IsInputValid && _repeatNewPasswordInput.IsInputValid)
                {
                    // Without a checker the comparison counts as failed with no error, which marks
                    // both fields as in error with an empty message.
                    var (comparisonResult, error) = _passwordChecker?.ComparePasswords(_passwordInputItem.Text, _repeatNewPasswordInput.Text) ?? (false, null);
                    var result = new MenuItemError { Error = error?.Error };
                    _passwordInputItem.ErrorEnabled = !comparisonResult;
                    _passwordInputItem.Error = result;
                    _repeatNewPasswordInput.ErrorEnabled = !comparisonResult;
                    _repeatNewPasswordInput.Error = result;
                    // Both fields show the same comparison result; if they match, the form is
                    // valid only when CheckAllTextFields also passes.
                    return comparisonResult && CheckAllTextFields();
                }
                // When a password fails its own rules, the comparison errors are left as they were
                // and CheckAllTextFields decides the result.
                return CheckAllTextFields();
            }
            // Reached when the form is incomplete or before the first submit attempt.
            return false;
        }
    }
}
