using System;
using System.Linq;
using System.Threading.Tasks;
using System.Globalization;

using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;

using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.BaseTypes;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.InputValidation;
using Ralranor.App.Core.Menus;

using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.TicketingApp;

using Ralranor.App.UITest.Shared;

using Ralranor.App.Common.Commands;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.MenuItems.Interfaces;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Payment;

namespace Ralranor.App.Common.ViewModels
{
    public abstract class RegistrationViewModel : MenuViewModel
    {
        protected const string BirthDateFormat = "dd.MM.yyyy";

        private readonly InputDataValidation _validation;

        protected readonly IPlatformService PlatformService;

        protected class SignupErrorResult
        {
            /// <summary>
            /// The error text
            /// </summary>
            public string ErrorText { get; set; }

            /// <summary>
            /// The test automation identifier
            /// </summary>
            public IUITestAutomationId TestAutomationId { get; set; }
        }

        /// <summary>
        /// Gets the account already exists text.
        /// </summary>
        /// <value>
        /// The account already exists text.
        /// </value>
        public abstract ITextResource AccountAlreadyExistsText { get; }

        #region Items

        #region User Data

        /// <summary>
        /// Gets input colors.
        /// </summary>
        protected abstract SimpleTextInputColorsModel InputColors { get; }

        /// <summary>
        /// Gets the radio buttons colors.
        /// </summary>
        protected abstract RadioButtonItemColorsModel RadioColors { get; }

        /// <summary>
        /// Gets the radio buttons element colors.
        /// </summary>
        protected abstract RadioButtonElementColorsModel RadioElementColors { get; }

        /// <summary>
        /// Gets or sets the birth day item.
        /// </summary>
        /// <value>
        /// The birth day item.
        /// </value>
        protected StyledTextInputMenuItem BirthDayItem { get; private set; }

        /// <summary>
        /// Gets or sets the first name item.
        /// </summary>
        /// <value>
        /// The first name item.
        /// </value>
        protected StyledTextInputMenuItem FirstNameItem { get; private set; }

        /// <summary>
        /// Gets or sets the last name item.
        /// </summary>
        /// <value>
        /// The last name item.
        /// </value>
        protected StyledTextInputMenuItem LastNameItem { get; private set; }

        /// <summary>
        /// Gets or sets the mail item.
        /// </summary>
        /// <value>
        /// The mail item.
        /// </value>
        protected StyledTextInputMenuItem MailItem { get; private set; }

        /// <summary>
        /// Gets or sets the select gender item.
        /// </summary>
        /// <value>
        /// The select gender item.
        /// </value>
        protected RadioButtonMenuItem SelectGenderItem { get; private set; }

        #endregion

        #region Security

        /// <summary>
        /// Gets or sets the password input item.
        /// </summary>
        /// <value>
        /// The password input item.
        /// </value>
        protected StyledTextInputMenuItem PasswordInputItem { get; private set; }
        /// <summary>
        /// Gets or sets the repeat new password input.
        /// </summary>
        /// <value>
        /// The repeat new password input.
        /// </value>
        protected StyledTextInputMenuItem RepeatNewPasswordInput { get; private set; }

        /// <summary>
        /// Gets the data protection switch.
        /// </summary>
        /// <value>
        /// The data protection switch.
        /// </value>
        protected StyledSwitchMenuItem DataProtectionSwitch { get; } = new StyledSwitchMenuItem(SwitchColorsModel.DEFAULT_INVERTED);

        /// <summary>
        /// Gets the general terms and conditions switch.
        /// </summary>
        /// <value>
        /// The general terms and conditions switch.
        /// </value>
        protected StyledSwitchMenuItem GeneralTermsAndConditionsSwitch { get; } = new StyledSwitchMenuItem(SwitchColorsModel.DEFAULT_INVERTED);

        /// <summary>
        /// Gets the register button.
        /// </summary>
        /// <value>
        /// The register button.
        /// </value>
        protected StyledButtonMenuItem RegisterButton { get; }
        #endregion

        #endregion

        #region Statics

        /// <summary>
        /// The create button empty form
        /// </summary>
        protected string CreateButtonEmptyForm => GetResString(Text.FILL_OUT_FORM);

        /// <summary>
        /// The create button text
        /// </summary>
        protected string CreateButtonText => GetResString(Text.CREATE_ACCOUNT);

        #endregion

        /// <summary>
        /// Gets or sets a value indicating whether this instance is validity check enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is validity check enabled; otherwise, <c>false</c>.
        /// </value>
        protected bool IsValidityCheckEnabled { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is registration successful.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is registration successful; otherwise, <c>false</c>.
        /// </value>
        public bool IsRegistrationSuccessful { get; private set; }

        #region login

        /// <summary>
        /// Gets the login button text.
        /// </summary>
        /// <value>
        /// The login button text.
        /// </value>
        public ITextResource LoginButtonText => Text.LOGIN;

        /// <summary>
        /// Gets the login button colors.
        /// </summary>
        /// <value>
        /// The login button colors.
        /// </value>
        public virtual ButtonColorsModel LoginButtonColors => ButtonColorsModel.MY_APP_ACCOUNT_ACTION;

        /// <summary>
        /// Gets the login command.
        /// </summary>
        /// <value>
        /// The login command.
        /// </value>
        public ICommand LoginCommand { get; }

        #endregion

        #region Instance

        /// <summary>
        /// Gets the password checker.
        /// </summary>
        /// <value>
        /// The password checker.
        /// </value>
        protected IPasswordChecker PasswordChecker { get; }

        protected IFeatureFlags FeatureFlags { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RegistrationViewModel"/> class.
        /// </summary>
        /// <param name="coreApp">The core application.</param>
        public RegistrationViewModel(ICoreApp coreApp)
            : base(coreApp)
        {
            _validation = CoreApp.GetService<InputDataValidation>();
            PlatformService = CoreApp.GetService<IPlatformService>();
            PasswordChecker = CoreApp.GetService<Core.Contracts.IPasswordChecker>();
            FeatureFlags = CoreApp.GetService<IFeatureFlags>();

            var inputTextColors = InputColors;
            PasswordInputItem         = new StyledTextInputMenuItem(CoreApp, inputTextColors);
            RepeatNewPasswordInput    = new StyledTextInputMenuItem(CoreApp, inputTextColors);
            RegisterButton            = new StyledButtonMenuItem(CoreApp, null, null);

            LoginCommand = new AsyncCommand(async () =>
            {
                var loginViewModel = CoreApp.GetService<ILoginHelper>().GetLoginViewModel(OnLoginSuccessful);

                //check if login viewmodel is already in the stack
                var currentNumberPages = Presenter.CurrentViewModelStack.Count();
                // Position 1 of the presenter stack is checked for the login view model type. If
                // it matches, this screen was opened from login, so dismissing it returns there
                // instead of stacking a second login dialog.
                if (currentNumberPages >= 2
                    && Presenter.CurrentViewModelStack.ElementAt(1).GetType() == loginViewModel.GetType())
                {
                    // Only this dialog is dismissed. The login view model created above is not
                    // presented in this branch.
                    await Presenter.DismissDialogAsync(this);
                }
                else
                {
                    // The login view model carries OnLoginSuccessful as its callback, so a login
                    // from here runs the payment and ticket refresh and then closes this
                    // registration dialog.
                    await Presenter.PresentDialogAsync(loginViewModel);
                }
            });
        }

        /// <summary>
        /// Called when [notify presentation].
        /// </summary>
        protected override void OnNotifyPresentation()
        {
            FillDataSource();
        }

        /// <summary>
        /// Fills the data source of the view.
        /// </summary>
        protected abstract void FillDataSource();

        #region Check Inputs

        /// <summary>
        /// Determines whether the register button enabled for interaction.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if the register button is enabled; otherwise, <c>false</c>.
        /// </returns>
        protected virtual bool IsRegisterButtonEnabled()
        {
            return CheckAllRequiredTextItemsForInput()
                && GeneralTermsAndConditionsSwitch.State
                && DataProtectionSwitch.State;
        }

        /// <summary>
        /// Checks all fields for valid input. If all content is valid enable/disable the register button and update the label
        /// </summary>
        protected virtual bool CheckAllFieldsForValidInput()
        {
            var validityOfInputs = IsRegisterButtonEnabled();

            RegisterButton.IsEnabled = validityOfInputs;
            RegisterButton.Title = validityOfInputs ? CreateButtonText : CreateButtonEmptyForm ;

            // Before the first tap on register, IsValidityCheckEnabled is false and this method
            // always returns false. It only drives the button state so that errors do not appear
            // while the user is still typing.
            if (validityOfInputs && IsValidityCheckEnabled)
            {
                // The passwords are compared only when each one passes its own check. Otherwise
                // the per-field errors stay as they are and no mismatch error is added on top.
                if (PasswordInputItem.IsInputValid && RepeatNewPasswordInput.IsInputValid)
                {
                    // checks new password for match
                    var (passwordsAreIdenticalForInput, passwordError) = PasswordChecker?.ComparePasswords(PasswordInputItem.Text, RepeatNewPasswordInput.Text) ?? (false, null);
                    // Both fields share one error instance, so the same mismatch text appears
                    // under each field. The text is null when the checker reports no error.
                    var error = new MenuItemError
                    {
                        Error = passwordError?.Error
                    };

                    PasswordInputItem.Error = error;
                    PasswordInputItem.ErrorEnabled = !passwordsAreIdenticalForInput;

                    RepeatNewPasswordInput.Error = error;
                    RepeatNewPasswordInput.ErrorEnabled = !passwordsAreIdenticalForInput;

                    // Both conditions are needed: the passwords must match and every text field
                    // must pass its own validation.
                    return passwordsAreIdenticalForInput && CheckAllTextFields();
                }
                else
                {
                    return CheckAllTextFields();
                }
            }

            // Reached when a required field or a consent switch is missing, or before the first
            // register tap.
            return false;
        }

        #endregion Check Inputs

        #region Button Event's Handler

        /// <summary>
        /// Called when [login successful].
        /// </summary>
        protected virtual async Task OnLoginSuccessful()
        {
            // Checks for initial payuser.
            var paymentHelper = CoreApp.GetService<IPaymentHelper>();
            // The payment helper is optional. When it is present, its method models are loaded
            // before the dialog closes.
            if (paymentHelper != null)
            {
                await paymentHelper.GetPayMethodModelsAsync();
            }

            // Checks for initial or refreshed tickets.
            var ticketStore = CoreApp.GetService<ITicketStore>();
            // The ticket refresh is fire-and-forget, with failures going to the app log, so a slow
            // ticket store does not hold the dialog open.
            ticketStore?.RefreshTicketStoreAsync().DoNotWait(CoreApp.AppLog);

            // remove dialog
            await Presenter.DismissDialogAsync(this);
        }

        /// <summary>
        /// Tasks which should be performed when someone clicks and the data protection switch changes to "true".
        /// </summary>
        protected virtual async Task DataProtectionSwitchTouchTask()
        {
            await CoreApp.GetService<ITermsHelper>().OpenDataProtectionCommand();
        }

        /// <summary>
        /// Tasks which should be performed when someone clicks and the terms and conditions switch changes to "true".
        /// </summary>
        protected virtual async Task GeneralTermsAndConditionsSwitchTouchTask()
        {
            await CoreApp.GetService<ITermsHelper>().OpenTermsCommand();
        }

        /// <summary>
        /// Registers the account for the provided email, password and personal data.
        /// </summary>
        /// <returns></returns>
        protected virtual async Task<bool> RegisterAccountTask()
        {
            // The parse result is discarded and birthDate is not used below; the date sent to the
            // server comes from CreateSignupInformation. A text that does not match dd.MM.yyyy
            // leaves birthDate at DateTime.MinValue without an error.
            DateTime.TryParseExact(BirthDayItem.Text, BirthDateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime birthDate);

            bool isRegistrationSuccessful = false;

            var ticketingService = CoreApp.GetService<ITicketingServiceApp>();
            var signUpUserData = CreateSignupInformation();

            // These are written inside the command lambda and read after Execute returns. They
            // stay at their defaults when the sign-up succeeds.
            CommonError commonError = default;
            SignUpError specificError = default;

            var signUpCommand = new AsyncCommand(async (cmd, cmdParam) =>
            {
                cmd.StatusCode = Text.REGISTER_ACCOUNT_IN_PROGRESS;
                var result = await ticketingService.SignUp(signUpUserData);
                // The result is stored in both the command status and the local flag. The flag is
                // what the code after Execute reads.
                isRegistrationSuccessful = cmd.Successfull = result.Success;
                if (!result.Success)
                {
                    commonError = result.CommonError;
                    specificError = result.SpecificError;
                }
            });

            // The progress view model is given the command before Execute, so the in-progress
            // status text is shown while the sign-up runs.
            var progressVm = CoreApp.GetService<ICommandProgressViewModel>();
            progressVm.Command = signUpCommand;

            await signUpCommand.Execute();

            // Connection errors in commonError take precedence over specificError. A timeout and a
            // server internal error share the same timeout message.
            if (!isRegistrationSuccessful)
            {
                // Defaults to the unknown-error text and id. Any branch below that does not
                // overwrite them keeps these.
                var errorResult = new SignupErrorResult
                {
                    ErrorText = GetResString(Text.ALERT_UNKNOWN_ERROR),
                    TestAutomationId = UITestAutomation.UNKNOWN_ERROR
                };
                // Overlay with a nice dialog
                if (commonError == CommonError.RequestTimeout || commonError == CommonError.ServerInternalError)
                {
                    errorResult.ErrorText = GetResString(Text.TIMEOUT);
                    errorResult.TestAutomationId = UITestAutomation.INTERNET_CONNECTION_TIMEOUT_ERROR;
                }
                else if (commonError == CommonError.ConnectionError)
                {
                    errorResult.ErrorText = GetResString(Text.NO_INTERNET_CONNECTION_ERROR);
                    errorResult.TestAutomationId = UITestAutomation.NO_INTERNET_CONNECTION_ERROR;
                }
                else
                {
                    switch (specificError)
                    {
                        // No specific error while the sign-up still failed keeps the unknown-error
                        // default.
                        case SignUpError.None:
                            break;
                        case SignUpError.MissingData:
                            errorResult.ErrorText = GetResString(Text.SIGNUP_MISSING_DATA);
                            errorResult.TestAutomationId = UITestAutomation.SIGNUP_MISSING_DATA;
                            break;
                        case SignUpError.InvalidData:
                            errorResult.ErrorText = GetResString(Text.SIGNUP_INVALID_DATA);
                            errorResult.TestAutomationId = UITestAutomation.SIGNUP_INVALID_DATA;
                            break;
                        case SignUpError.AccountAlreadyExists:
                            errorResult.ErrorText = GetResString(Text.ACCOUNT_ALREADY_EXISTS);
                            errorResult.TestAutomationId = UITestAutomation.ACCOUNT_ALREADY_EXISTS;
                            break;
                        case SignUpError.AccountInactive:
                            errorResult.ErrorText = GetResString(Text.ACCOUNT_INACTIVE_REGISTRATION);
                            errorResult.TestAutomationId = UITestAutomation.ACCOUNT_INACTIVE_REGISTRATION;
                            break;
                        case SignUpError.AccountDeregistered:
                        // Both deregistered variants show the same message.
                        case SignUpError.AccountDeregisteredAndRestoreExpired:
                            errorResult.ErrorText = GetResString(Text.ALERT_REGISTRATION_ACCOUNT_DEREGISTERED);
                            errorResult.TestAutomationId = UITestAutomation.REGISTRATION_ACCOUNT_DEREGISTERED;
                            break;
                        case SignUpError.Unknown:
                            // Only the text is set here; the automation id stays UNKNOWN_ERROR
                            // from the default.
                            errorResult.ErrorText = GetResString(Text.ALERT_UNKNOWN_ERROR);
                            break;
                        default:
                            // Any SignUpError value not listed above is left to the derived class,
                            // which may leave the unknown-error default unchanged.
                            HandleSignupError(specificError, errorResult);
                            break;
                    }
                }
                var buttons = new ObservableList<MenuItem>();
                var errorDialogVm = CoreApp.GetService<IErrorDialogViewModel>();
                // The error text is used for both of the first two Setup arguments. The button
                // list is passed before the accept button is added and is filled afterwards.
                errorDialogVm.Setup(errorResult.ErrorText, errorResult.ErrorText, errorResult.TestAutomationId, buttons);
                buttons.Add(new StyledButtonMenuItem(CoreApp, null, null)
                {
                    TestAutomationId = errorDialogVm.ErrorDialogAcceptButtonAutomationId,
                    Title = GetResString(Text.ACCEPT),
                    ButtonCommand = new AsyncCommand(async () =>
                    {
                        // Accept closes only the error dialog, so the registration form stays open
                        // for corrections.
                        await Presenter.DismissDialogAsync(errorDialogVm);
                    })
                });
                await Presenter.PresentDialogAsync(errorDialogVm);
            }

            // On failure the error dialog has already been shown. The caller only needs the flag.
            return isRegistrationSuccessful;
        }

        /// <summary>
        /// Creates the information required to sign up.
        /// </summary>
        /// <returns>The signup information.</returns>
        protected abstract ISignupInformation CreateSignupInformation();

        /// <summary>
        /// Handles a signup error for specific operators (typically mirroring backend operator platforms).
        /// </summary>
        /// <remarks>This method is intended to be overridden by operator apps for specific signup errors -
        /// it should be empty for the generic commercial app.</remarks>
        /// <param name="signUpError">The signup error.</param>
        /// <param name="signupErrorResult">The signup error result to be modified by derived implementations.</param>
        protected abstract void HandleSignupError(SignUpError signUpError, SignupErrorResult signupErrorResult);

        #endregion Button Event's Handler

        #endregion Instance

        /// <summary>
        /// Gets the text for the texttag of the "Open" tag - OS dependent.
        /// </summary>
        protected abstract ITextResource TextOpenWithClick { get; }

        protected virtual void SetupDataSourceElements()
        {
            #region Button Setup

            var registerTask = new AsyncCommand(async () =>
            {
                // Activate validity check
                IsValidityCheckEnabled = true;
                // The validity check is switched on at the first tap on register. From then on
                // each text change runs the full check, including the password comparison.
                EnableOrDisableValidityCheck(IsValidityCheckEnabled);

                // The same full check runs again here, so a tap never signs up with invalid input,
                // even if the button was left enabled.
                if (CheckAllFieldsForValidInput())
                {
                    // The value is stored on the instance so IsRegistrationSuccessful can be read
                    // after the dialog is dismissed.
                    IsRegistrationSuccessful = await RegisterAccountTask();

                    if (IsRegistrationSuccessful)
                    {
                        // The registration dialog is dismissed before the success message is
                        // shown, so the message is not layered on top of the form.
                        await Presenter.DismissDialogAsync(this);
                        await Presenter.ShowMessageAsync(GetResString(Text.REGISTRATION_SUCCESSFULL_MESSAGE),
                                GetResString(Text.ALERT),
                                UITestAutomation.Account.REGISTRATION_SUCCESSFULL,
                                GetResString(Text.OK));
                    }
                }
            });

            #endregion Button Setup

            var createMenuItemCreator = CoreApp.GetService<IMenuItemCreator>();

            // The items are recreated here, replacing the password items created in the
            // constructor. The change callbacks are empty because validation is wired through
            // TextChanged below.
            FirstNameItem = createMenuItemCreator.FirstNameTextInputItem(string.Empty, (newName) => { }, InputColors);
            LastNameItem = createMenuItemCreator.LastNameTextInputItem(string.Empty, (newName) => { }, InputColors);
            BirthDayItem = createMenuItemCreator.BirthDateTextInputItem(null, (newDate) => { }, InputColors);
            MailItem = createMenuItemCreator.EMailAddressTextInputItem(string.Empty, (newText) => { }, InputColors);
            SelectGenderItem = createMenuItemCreator.GenderRadioInputItem(null, (newGender) => { }, true, RadioColors, RadioElementColors);
            PasswordInputItem = createMenuItemCreator.PasswordTextInputItem(string.Empty, (newText) => { }, null);
            RepeatNewPasswordInput = createMenuItemCreator.PasswordRepeatTextInputItem(string.Empty, (newText) => { }, null);
            FirstNameItem.RequestFocus = true;
            SelectGenderItem.TestAutomationId = UITestAutomation.RegistrationView.GenderSelectionTestAutomationId;
            MailItem.TestAutomationId = UITestAutomation.RegistrationView.MailItemTextInputTestAutomationId;
            PasswordInputItem.TestAutomationId = UITestAutomation.RegistrationView.PasswordTextInputTestAutomationId;
            // Each password field is checked alone against the password rules. Without a password
            // checker, every input counts as invalid.
            PasswordInputItem.InputValidControlFunction = (input) => PasswordChecker?.CheckPassword(input) ?? (false, null);
            RepeatNewPasswordInput.TestAutomationId = UITestAutomation.RegistrationView.RepeatPasswordTextInputTestAutomationId;
            RepeatNewPasswordInput.InputValidControlFunction = (input) => PasswordChecker?.CheckPassword(input) ?? (false, null);
            // Marked as the last input item of the form.
            RepeatNewPasswordInput.LastItem = true;

            DataProtectionSwitch.TestAutomationId = UITestAutomation.RegistrationView.DataProtectionTextId;
            DataProtectionSwitch.Title = GetResString(Text.ACCEPT_DATA_PROTECTION);
            DataProtectionSwitch.SubTitle = GetResString(TextOpenWithClick);
            // Touching the switch opens the data protection text. The switch state itself is
            // evaluated through StateChangedCommand below.
            DataProtectionSwitch.TouchCommand = new AsyncCommand(async () =>
            {
                await DataProtectionSwitchTouchTask();
            });

            GeneralTermsAndConditionsSwitch.TestAutomationId = UITestAutomation.RegistrationView.GeneralTermsAndConditionsSwitchTestAutomationId;
            GeneralTermsAndConditionsSwitch.Title = GetResString(Text.ACCEPT_TERMS);
            GeneralTermsAndConditionsSwitch.SubTitle = GetResString(TextOpenWithClick);
            GeneralTermsAndConditionsSwitch.TouchCommand = new AsyncCommand(async () =>
            {
                await GeneralTermsAndConditionsSwitchTouchTask();
            });

            RegisterButton.TestAutomationId = UITestAutomation.RegistrationView.RegisterButtonTestAutomationId;
            // The button starts disabled with the fill-out-form title until the text changes and
            // switch changes below enable it.
            RegisterButton.Title = CreateButtonEmptyForm;
            RegisterButton.ButtonCommand = registerTask;
            RegisterButton.IsEnabled = false;

            #region Checks After Text change

            // Every input and both switches rerun the check, so the button state follows each
            // edit. Gender is not hooked here.
            FirstNameItem.TextChanged += (s, e) => CheckAllFieldsForValidInput(); ;
            LastNameItem.TextChanged += (s, e) => CheckAllFieldsForValidInput(); ;
            BirthDayItem.TextChanged += (s, e) => CheckAllFieldsForValidInput(); ;
            MailItem.TextChanged += (s, e) => CheckAllFieldsForValidInput(); ;
            PasswordInputItem.TextChanged += (s, e) => CheckAllFieldsForValidInput(); ;
            RepeatNewPasswordInput.TextChanged += (s, e) => CheckAllFieldsForValidInput(); ;
            DataProtectionSwitch.StateChangedCommand = new ActionCommand(() => CheckAllFieldsForValidInput());
            GeneralTermsAndConditionsSwitch.StateChangedCommand = new ActionCommand(() => CheckAllFieldsForValidInput());

            #endregion Checks After Text change
        }
    }
}
