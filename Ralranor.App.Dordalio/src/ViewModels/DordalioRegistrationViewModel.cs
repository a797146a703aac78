/*
 * Drives a registration form that is shown as a dialog. It builds the text inputs, the switches
 * and the register button, re-checks the form whenever a field or a required switch changes, and
 * sends the collected data to the ticketing service. The constructor configures every item through
 * SetupDataSourceElements, but the item list is only assigned when presentation is announced, and
 * the password rules for the hint are loaded after presentation completes. Each edit calls
 * CheckAllFieldsForValidInput, which sets the state of the register button. Tapping that button
 * turns on strict checking and validates again. If the form passes, RegisterAccountTask runs: a
 * success dismisses the dialog and shows a confirmation, and a failure is mapped to an error
 * dialog.
 */
using Ralranor.App.Common;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.LoginAndRegistration;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.BaseTypes;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.InputValidation;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.Dordalio.Settings;
using Ralranor.App.Dordalio.Theme;
using Ralranor.App.UITest.Shared;
using Ralranor.App.UITest.Shared.Dordalio;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;

namespace Ralranor.App.Dordalio.ViewModels
{
    /// <summary>
    /// Colours, texts and images exposed as public properties are read by the view. The protected
    /// items and virtual methods allow a subclass to change the fields, the checks or the
    /// submission.
    /// </summary>
    public class DordalioRegistrationViewModel : MenuViewModel, IRegistrationViewModel
    {
        /// <summary>
        /// Returns the static current app, not the IAppContext passed to the constructor; that
        /// argument is only used to resolve the ICoreApp for the base class.
        /// </summary>
        protected IAppContext App => CoreApp.Current;
        /// <summary>
        /// A single static colour model handed to all six text inputs of every instance.
        /// </summary>
        private static SimpleTextInputColorsModel _inputColors = new SimpleTextInputColorsModel()
        {
            HeaderTextColor = DordalioColor.RegistrationText,
            HeaderShadowColor = DordalioColor.RegistrationTextShadow,
            AdditionalActionImageColor = DordalioColor.RegistrationText
        };

        /// <summary>
        /// Static colour model for the gender radio group; unlike the input colours it is public.
        /// </summary>
        public static RadioButtonItemColorsModel _radioColors = new RadioButtonItemColorsModel()
        {
            HeaderColor = DordalioColor.RegistrationText,
            HeaderShadowColor = DordalioColor.RegistrationTextShadow
        };

        /// <summary>
        /// Used three ways: to parse the birth date on submit, to validate it while typing, and
        /// through its length of ten characters as the input's maximum length and formatter limit.
        /// </summary>
        private const string BirthDateFormat = "dd.MM.yyyy";
        private readonly IPlatformService _platformService;
        private readonly InputDataValidation _validation;
        /// <summary>
        /// Each item is created in its field initializer, which runs before the constructor body,
        /// so it resolves ICoreApp through the static CoreApp rather than through the constructor
        /// argument.
        /// </summary>
        protected StyledTextInputMenuItem BirthDayItem { get; } = new StyledTextInputMenuItem(Core.CoreApp.Resolve<ICoreApp>(), _inputColors);

        public IColor WtaLogoColor { get; protected set; } = DordalioColor.LoginRegistrationLogoImage;

        protected StyledTextInputMenuItem FirstNameItem { get; } = new StyledTextInputMenuItem(Core.CoreApp.Resolve<ICoreApp>(), _inputColors);

        protected StyledTextInputMenuItem LastNameItem { get; } = new StyledTextInputMenuItem(Core.CoreApp.Resolve<ICoreApp>(), _inputColors);

        protected StyledTextInputMenuItem MailItem { get; } = new StyledTextInputMenuItem(Core.CoreApp.Resolve<ICoreApp>(), _inputColors);

        protected StyledTextInputMenuItem PasswordInputItem { get; } = new StyledTextInputMenuItem(Core.CoreApp.Resolve<ICoreApp>(), _inputColors);

        protected StyledTextInputMenuItem RepeatNewPasswordInput { get; } = new StyledTextInputMenuItem(Core.CoreApp.Resolve<ICoreApp>(), _inputColors);

        /// <summary>
        /// The data protection and terms switches must both be on before the register button
        /// enables; the marketing switch is optional and only feeds the sign-up data.
        /// </summary>
        protected SwitchItem DataProtectionSwitch { get; } = new StyledSwitchMenuItem(SwitchColorsModel.DEFAULT_INVERTED);

        protected SwitchItem GeneralTermsAndConditionsSwitch { get; } =
            new StyledSwitchMenuItem(SwitchColorsModel.DEFAULT_INVERTED);

        protected SwitchItem MarketingByMailSwitch { get; } = new StyledSwitchMenuItem(SwitchColorsModel.DEFAULT_INVERTED);

        /// <summary>
        /// Filled in SetupDataSourceElements with exactly two options, male and female.
        /// </summary>
        protected RadioButtonMenuItem SelectGenderItem { get; } = new StyledRadioButtonMenuItem(_radioColors);

        public DordalioRegistrationViewModel(IAppContext app) : base(app.Resolve<ICoreApp>())
        {
            // Services are resolved before SetupDataSourceElements runs, because the birth date
            // input type reads _platformService at once and the validator lambdas use _validation
            // and PasswordChecker.
            PasswordChecker = App.Resolve<IPasswordChecker>();
            _validation = App.Resolve<InputDataValidation>();
            _platformService = App.Resolve<IPlatformService>();
            
            // Created here because SetupDataSourceElements configures it and
            // CheckAllFieldsForValidInput writes its enabled state and title.
            RegisterButton = new StyledButtonMenuItem(CoreApp);
            
            BackgroundColor = DordalioColor.RegistrationBackground;
            BackImageColor = DordalioColor.RegistrationBackImage;
            DividerColor = DordalioColor.RegistrationDivider;
            AccountAlreadyExistTextColor = DordalioColor.RegistrationAccountAlreadyExists;

            BackImage = CommonImageRessource.ICON_NAV_CLOSE;
            // Closing the registration dialog is the whole back action; no entered data is kept
            // elsewhere.
            BackCommand = new AsyncCommand(async () =>
            {
                await App.Presenter.DismissDialogAsync(this);
            });
            
            Header = App.GetResString(DordalioText.WT_APP);
             
            LoginCommand = new AsyncCommand(async () =>
            {
                var loginVm = App.Resolve<ILoginHelper>().GetLoginViewModel(OnLoginSuccessful);
                
                // If the second entry of the presenter's view-model stack has the same type as the
                // login view model, this dialog is only dismissed. Otherwise the new login view
                // model is presented, with OnLoginSuccessful as its success callback.
                if (App.Presenter.CurrentViewModelStack.Count() >= 2 && App.Presenter.CurrentViewModelStack.ElementAt(1).GetType() == loginVm.GetType())
                {
                    await App.Presenter.DismissDialogAsync(this);
                }
                else
                {
                    await App.Presenter.PresentDialogAsync(loginVm);
                }
            });
            
            // Runs last, so the colours, the register button and the resolved services already
            // exist when the items are configured.
            SetupDataSourceElements();
        }
        public ITextResource AccountAlreadyExistsText => DordalioText.REGISTER_ACCOUNT_ALREADY_EXISTS;
        public IImage Background => DordalioImageRessource.LOGIN_BACKGROUND_BLUR;

        public IImage WtaLogo => DordalioImageRessource.ICON_LOGO_WT_WITH_TEXT;

        /// <summary>
        /// Falls back to false when the resolved logo config is null.
        /// </summary>
        public virtual bool WtaLogoIsTemplate => App.Resolve<DordalioLogoConfig>()?.IsTemplate ?? false;

        public IColor BackgroundColor { get; protected set; }

        public IColor BackImageColor { get; protected set; }

        public IColor DividerColor { get; protected set; }

        public IColor AccountAlreadyExistTextColor { get; protected set; }

        public ITextResource LoginButtonText => Text.LOGIN;
        public virtual ButtonColorsModel LoginButtonColors => ButtonColorsModel.MY_APP_ACCOUNT_ACTION;

        public ICommand LoginCommand { get; }

        protected StyledButtonMenuItem RegisterButton { get; }
        
        protected string CreateButtonEmptyForm => App.GetResString(Text.FILL_ALL_MANDATORY_INFOS);
        protected string CreateButtonText => App.GetResString(Text.CREATE);

        /// <summary>
        /// Stays off until the first register tap. While it is off, CheckAllFieldsForValidInput
        /// only updates the button and returns false without running the field or password checks.
        /// </summary>
        protected bool IsValidityCheckEnabled { get; set; }
        protected IPasswordChecker PasswordChecker { get; }

        /// <summary>
        /// Written by the register command with the result of RegisterAccountTask, so it stays
        /// false until a sign-up succeeds.
        /// </summary>
        public bool IsRegistrationSuccessful { get; private set; }

        public string ScrollViewTestAutomationId => UITestAutomation.RegistrationView.ScrollViewTestAutomationId;

        /// <summary>
        /// Returns true only when every required text item has input, both mandatory switches are
        /// on, strict checking is enabled and the field checks pass. The button reflects only the
        /// first two conditions. For example, with all texts filled and the terms switch on but
        /// data protection off, the button is disabled, carries the fill-all-mandatory title, and
        /// the method returns false.
        /// </summary>
        protected virtual bool CheckAllFieldsForValidInput()
        {
            bool allFieldsGavePassedTest = CheckAllRequiredTextItemsForInput() && GeneralTermsAndConditionsSwitch.State && 
                                           DataProtectionSwitch.State;
            
            RegisterButton.IsEnabled = allFieldsGavePassedTest;

            RegisterButton.Title = allFieldsGavePassedTest ? CreateButtonText : CreateButtonEmptyForm;
        
            // Password matching only runs when both password fields already pass their own rule
            // check; otherwise the result rests on CheckAllTextFields alone.
            if (allFieldsGavePassedTest && IsValidityCheckEnabled)
            {
                if (PasswordInputItem.IsInputValid && RepeatNewPasswordInput.IsInputValid)
                {
                    // Without a password checker the comparison counts as failed with no error
                    // data, so both fields are flagged with a null error text.
                    var (passwordValidationResult, corruptedData) = PasswordChecker?.ComparePasswords(PasswordInputItem.Text, RepeatNewPasswordInput.Text) ?? (false, null);
                    var errorPassword = new MenuItemError { Error = corruptedData?.Error };

                    // Both fields receive the same error object and the same flag, so a mismatch
                    // marks both and a match clears both.
                    PasswordInputItem.Error = errorPassword;
                    PasswordInputItem.ErrorEnabled = !passwordValidationResult;
                
                    RepeatNewPasswordInput.Error = errorPassword;
                    RepeatNewPasswordInput.ErrorEnabled = !passwordValidationResult;
                    
                    return passwordValidationResult && base.CheckAllTextFields(); 
                }
                
                return CheckAllTextFields();
            }

            return false;
        }
        
        /// <summary>
        /// The order of this list is the order of the items in the form, with the register button
        /// last. Each call replaces the previous data source, and it runs on every presentation
        /// notification.
        /// </summary>
        protected virtual void FillDataSource()
        {

            MenuItems = new InMemoryDataSource<MenuItem>(new List<MenuItem>
            {
                FirstNameItem, LastNameItem, BirthDayItem,SelectGenderItem, MailItem, PasswordInputItem,
                RepeatNewPasswordInput, GeneralTermsAndConditionsSwitch, DataProtectionSwitch,
                MarketingByMailSwitch, RegisterButton
            });
        }
        
        /// <summary>
        /// Passed to the login view model as its success callback. Payment methods are awaited
        /// before the dialog closes, while the ticket store refresh is started without waiting;
        /// services that resolve to null are skipped.
        /// </summary>
        protected virtual async Task OnLoginSuccessful()
        {
            var payment = App.Resolve<IPaymentHelper>();
            if (payment != null)
            {
                await payment.GetPayMethodModelsAsync();
            }
            var ticketStore = App.Resolve<ITicketStore>();
            if (ticketStore != null)
            {
                ticketStore.RefreshTicketStoreAsync().DoNotWait();
            }
            await App.Presenter.DismissDialogAsync(this);
        }
        
        /// <summary>
        /// Run when the switch is touched, separately from its on/off state; each of these opens
        /// the related text through ITermsHelper.
        /// </summary>
        protected virtual async Task DataProtectionSwitchTouchTask()
        {
            await App.Resolve<ITermsHelper>().OpenDataProtectionCommand();
        }
            
        protected virtual async Task GeneralTermsAndConditionsSwitchTouchTask()
        {
            await App.Resolve<ITermsHelper>().OpenTermsCommand();
        }

        protected virtual async Task MarketingByMailSwitchTouchTask()
        {
            await App.Resolve<ITermsHelper>().OpenMarketingByMailCommand();
        }

        /// <summary>
        /// The item list is built here rather than in the constructor, so it is set only when the
        /// view is about to show, after every item has been configured.
        /// </summary>
        protected override void OnNotifyPresentation()
        {
            FillDataSource();
        }

        /// <summary>
        /// Replaces the password hint, which was first set to the password label, with a rules text
        /// once the rules load. The template receives the minimum length as its first argument and
        /// the numeric character count as its second. If there is no checker or no rules, the
        /// original hint stays.
        /// </summary>
        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            if (PasswordChecker != null)
            {
                IPasswordCheckerRules passwordRules = await PasswordChecker.LoadPasswordRulesAsync();

                if (passwordRules != null)
                {
                    string hintTxt = string.Format(App.GetResString(Text.PWD_REQUIREMENTS_TEMPLATE), passwordRules.MinPasswordLength, passwordRules.NumericCharacterCount);
                    PasswordInputItem.Hint = hintTxt;
                }
            }

            // The base call comes after the hint update, so the hint is already set when the base
            // completion logic runs.
            await base.OnNotifyPresentationCompletedAsync();
        }
        
        /// <summary>
        /// Builds the sign-up data from the current field values, sends it through a
        /// progress-tracked command and returns whether it worked. On failure it also shows an
        /// error dialog before returning false.
        /// </summary>
        protected virtual async Task<bool> RegisterAccountTask()
        {
            // The parse result is not checked; if the text does not match dd.MM.yyyy exactly,
            // birthdate keeps DateTime's default value.
            DateTime.TryParseExact(
                BirthDayItem.Text,
                BirthDateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime birthdate);
            
            bool isRegistrationSuccessful = false;
            
            var ticketingService = App.Resolve<ITicketingService>();

            // The address list is always sent empty, because the form collects no addresses.
            var signUpUserData = new SignupInformation
            {
                FirstName = FirstNameItem.Text,
                LastName = LastNameItem.Text,
                Email = MailItem.Text,
                Password = PasswordInputItem.Text,
                BirthDate = birthdate,
                Gender = SelectGenderItem.CurrentSelectedItem.Text ==
                         App.Resolve<IResourcesCacheService>().GetResString(Text.MALE)
                    ? Gender.Male
                    : Gender.Female,
                Addresses = new ReadOnlyCollection<IAddress>(new List<IAddress>()),
                MarketingByMailAccepted = MarketingByMailSwitch.State,
                MarketingByMailAcceptanceDate = MarketingByMailSwitch.State? DateTime.Now : null
            };
            // Captured by the command lambda and read after Execute returns; on success both stay
            // Unknown.
            CommonError commonError = CommonError.Unknown;
            SignUpError specificError = SignUpError.Unknown;
            
            AsyncCommand registerCommand = new AsyncCommand(async (cmd, cmdParam) =>
            {
                cmd.StatusCode = Text.NEW_ACCOUNT_CREATE_REQUEST;
                var result = await ticketingService.SignUp(signUpUserData);
                // The success flag is written both to the command and to the captured local that
                // decides the return value.
                isRegistrationSuccessful = cmd.Successfull = result.Success;
                if (!result.Success)
                {
                    commonError = result.CommonError; 
                    specificError = result.SpecificError;
                }
            }) ;

            // The command is handed to the shared progress view model before it runs.
            CoreApp.GetService<ICommandProgressViewModel>().Command = registerCommand;
                            
            await registerCommand.Execute();

            if (!isRegistrationSuccessful)
            {
                string errorMessage = App.GetResString(Text.REGISTRATION_ERROR);
                UITestAutomation.Id errorAutomationId = UITestAutomation.UNKNOWN_ERROR;
                
                // Connection problems decide the message first, and the specific sign-up error is
                // only read when the common error is neither timeout, server nor no connection.
                // For example, CommonError.Server together with SignUpError.AccountAlreadyExists
                // still yields the connection message.
                if (commonError == CommonError.TimeOut || commonError == CommonError.Server)
                {
                    errorMessage = App.GetResString(Text.COULD_NOT_ESTABLISH_CONNECTION_TO_APEX_SERVER);
                    errorAutomationId = UITestAutomation.INTERNET_CONNECTION_TIMEOUT_ERROR;
                }
                else if (commonError == CommonError.NoConnection)
                {
                    errorMessage = App.GetResString(Text.NO_INTERNET_CONNECTION);
                    errorAutomationId = UITestAutomation.NO_INTERNET_CONNECTION_ERROR;
                }
                else
                {
                    // Unknown and RegistrationNotAllowed both show the generic registration error
                    // and keep the unknown-error automation id; any enum value without a case
                    // throws ArgumentOutOfRangeException.
                    switch (specificError)
                    {
                        case SignUpError.Unknown: 
                        {
                            errorMessage = App.GetResString(Text.REGISTRATION_ERROR);
                            break;
                        } 
                        case SignUpError.MissingData:
                        {
                            errorMessage = App.GetResString(Text.APP_REGISTRATION_DATAMISSING_MESSAGE);
                            errorAutomationId = UITestAutomationDordalio.SIGNUP_MISSING_DATA;
                            break;
                        }
                        case SignUpError.InvalidData: 
                        {
                            errorMessage = App.GetResString(Text.APP_REGISTRATION_INVALIDDATA_MESSAGE);
                            errorAutomationId = UITestAutomationDordalio.SIGNUP_INVALID_DATA;
                            break;
                        }
                        case SignUpError.AccountAlreadyExists: 
                        {
                            errorMessage = App.GetResString(DordalioText.REGISTER_ACCOUNT_ALREADY_EXISTS);
                            errorAutomationId = UITestAutomationDordalio.ACCOUNT_ALREADY_EXISTS;
                            break;
                        }
                        case SignUpError.InactiveRegistration:
                        {
                            errorMessage = App.GetResString(Text.REGISTRATION_ERROR_ACCOUNT_INACTVIE);
                            errorAutomationId = UITestAutomationDordalio.ACCOUNT_INACTIVE_REGISTRATION;
                            break;
                        }
                        // A pending deregistration is reported in the same way as a completed one.
                        case SignUpError.AccountDeregistered:
                        case SignUpError.AccountDeregistrationPending:
                        {
                            errorMessage = App.GetResString(Text.REGISTRATION_ERROR_ACCOUNT_DEREGISTERED);
                            errorAutomationId = UITestAutomationDordalio.REGISTRATION_ACCOUNT_DEREGISTERED;
                            break;
                        }
                        case SignUpError.RegistrationNotAllowed:
                        {
                            errorMessage = App.GetResString(Text.REGISTRATION_ERROR);
                            break;
                        }
                        default: throw new ArgumentOutOfRangeException();
                    }
                }
                
                // The action list is passed to Setup before the OK button is added, because the
                // button needs the dialog's accept-button automation id and dismisses that same
                // dialog instance.
                ObservableList<MenuItem> actions = new ObservableList<MenuItem>();
                 var errorDialogVm = App.Resolve<IErrorDialogViewModel>();
                 errorDialogVm.Setup(errorMessage, errorMessage,
                        errorAutomationId, actions);
                
                actions.Add(new StyledButtonMenuItem(CoreApp)
                {
                    TestAutomationId = errorDialogVm.ErrorDialogAcceptButtonAutomationId,
                    Title = App.GetResString(Text.OK),
                    ButtonCommand = new AsyncCommand(async () =>
                    {
                        await App.Presenter.DismissDialogAsync(errorDialogVm);
                    })
                });
                
                await App.Presenter.PresentDialogAsync(errorDialogVm);
            }

            // Also false when the dialog was shown, so callers only act on a completed sign-up.
            return isRegistrationSuccessful;
        }

        /// <summary>
        /// Configures every form item once, from the constructor: automation ids, titles, hints,
        /// input types, formatters, validators, touch commands, and the handlers that re-run
        /// CheckAllFieldsForValidInput.
        /// </summary>
        private void SetupDataSourceElements()
        {
            AsyncCommand registerCommand = new AsyncCommand(async () =>
            {
                // Strict checking is turned on before validating, so from the first tap onward
                // every later edit also runs the field and password checks.
                IsValidityCheckEnabled = true;
                EnableOrDisableValidityCheck(IsValidityCheckEnabled);
                if (CheckAllFieldsForValidInput())
                {
                    IsRegistrationSuccessful = await RegisterAccountTask();

                    if (IsRegistrationSuccessful)
                    {
                        // The registration dialog is dismissed before the success message is
                        // awaited.
                        await App.Presenter.DismissDialogAsync(this);

                        await App.Presenter.ShowMessageAsync(
                            App.GetResString(Text.REGISTRATION_SUCCESS),
                            App.GetResString(Text.SUCCESS), UITestAutomation.Account.REGISTRATION_SUCCESSFULL,
                            new string[] {App.GetResString(Text.OK)});
                    }
                }
            });
            
            FirstNameItem.TestAutomationId = UITestAutomation.RegistrationView.FirstNameTextInputTestAutomationId;
            FirstNameItem.Title = FirstNameItem.Hint = App.GetResString(Text.GIVEN_NAME);
            // Both name fields share this formatter and the CheckName rule; only the first name
            // also requests focus.
            FirstNameItem.InputFormatter = input => InputDataFormatter.UppercaseCharFormatter(input, InputDataFormatter.UppercaseFormatterType.All);
            FirstNameItem.InputValidControlFunction = input => _validation.CheckName(input); 
            FirstNameItem.Type = TextInputTyp.Name;
            FirstNameItem.RequestFocus = true;

            LastNameItem.TestAutomationId = UITestAutomation.RegistrationView.LastNameTextInputTestAutomationId;
            LastNameItem.Title = App.GetResString(Text.SURNAME);
            LastNameItem.Hint = App.GetResString(Text.SURNAME);
            LastNameItem.Type = TextInputTyp.Name;
            LastNameItem.InputFormatter = input => InputDataFormatter.UppercaseCharFormatter(input, InputDataFormatter.UppercaseFormatterType.All);
            LastNameItem.InputValidControlFunction = input => _validation.CheckName(input);

            BirthDayItem.TestAutomationId = UITestAutomation.RegistrationView.BirthDateTextInputTestAutomationId;
            BirthDayItem.FormattingType = FormattingType.NumberWithDividerPoint;
            BirthDayItem.Hint = BirthDayItem.Title = App.GetResString(Text.DATE_OF_BIRTH);
            // Android gets a numerical input type and other platforms a date input type; both use
            // the same dd.MM.yyyy validator and formatter.
            BirthDayItem.Type = _platformService.GetPlatform() == Platform.Android ? TextInputTyp.Numerical : TextInputTyp.Date;
            BirthDayItem.InputValidControlFunction = input => _validation.ValidateBirth(input, BirthDateFormat);
            // The group sizes 2, 2 and 4 line up with dd, MM and yyyy, joined by dots and capped
            // at the format's ten characters.
            BirthDayItem.InputFormatter =
                input => InputDataFormatter.GroupStringWithDivider(input, new[] {2, 2, 4}, BirthDateFormat.Length, ".");
            BirthDayItem.MaxLength = BirthDateFormat.Length;

            SelectGenderItem.TestAutomationId = UITestAutomation.RegistrationView.GenderSelectionTestAutomationId;
            SelectGenderItem.Title = App.Resolve<IResourcesCacheService>().GetResString(Text.SALUTATION);
            // The male option starts checked and is also set as CurrentSelectedItem, so a
            // selection exists for RegisterAccountTask before the user touches the group.
            SelectGenderItem.Items = new InMemoryDataSource<RadioButtonElement>(
                new List<RadioButtonElement>
                {
                    new StyledRadioButtonElement(null)
                    {
                        TestAutomationId = UITestAutomation.RegistrationView.GenderMaleTestAutomationId,
                        Text = App.Resolve<IResourcesCacheService>().GetResString(Text.MALE), Checked = true
                    },
                    new StyledRadioButtonElement(null)
                    {
                        TestAutomationId = UITestAutomation.RegistrationView.GenderFemaleTestAutomationId,
                        Text = App.Resolve<IResourcesCacheService>().GetResString(Text.FEMALE)
                    }
                });

            SelectGenderItem.CurrentSelectedItem = SelectGenderItem.Items.First();
            
            MailItem.TestAutomationId = UITestAutomation.RegistrationView.MailItemTextInputTestAutomationId;
            MailItem.Title = MailItem.Hint = App.GetResString(Text.EMAIL);
            MailItem.Type = TextInputTyp.Email;
            MailItem.InputValidControlFunction = input => _validation.ValidateEmail(input);
            MailItem.MaxLength = 254;

            PasswordInputItem.TestAutomationId = UITestAutomation.RegistrationView.PasswordTextInputTestAutomationId;
            PasswordInputItem.Title = PasswordInputItem.Hint = App.GetResString(Text.PASSWORD);
            PasswordInputItem.HidePasswordImage = CommonImageRessource.ICON_INPUT_PASSWORD_NOVIEW;
            PasswordInputItem.ShowPasswordImage = CommonImageRessource.ICON_INPUT_PASSWORD_VIEW;
            PasswordInputItem.Type = TextInputTyp.Password;
            // Both password fields use the same rule check. Without a checker every input counts
            // as invalid, which also prevents the comparison in CheckAllFieldsForValidInput from
            // running.
            PasswordInputItem.InputValidControlFunction = input => PasswordChecker?.CheckPassword(input) ?? (false, null);

            RepeatNewPasswordInput.TestAutomationId = UITestAutomation.RegistrationView.RepeatPasswordTextInputTestAutomationId;
            RepeatNewPasswordInput.Title = RepeatNewPasswordInput.Hint = App.GetResString(Text.PASSWORD_CONFIRM);
            RepeatNewPasswordInput.HidePasswordImage = CommonImageRessource.ICON_INPUT_PASSWORD_NOVIEW;
            RepeatNewPasswordInput.ShowPasswordImage = CommonImageRessource.ICON_INPUT_PASSWORD_VIEW;
            RepeatNewPasswordInput.Type = TextInputTyp.Password;
            RepeatNewPasswordInput.InputValidControlFunction = input => PasswordChecker?.CheckPassword(input) ?? (false, null);
            RepeatNewPasswordInput.LastItem = true;

            // Each switch pairs a state with a touch command that opens its text, and all three
            // share the open-with-click subtitle.
            DataProtectionSwitch.TestAutomationId = UITestAutomation.RegistrationView.DataProtectionTextId;
            DataProtectionSwitch.Title = App.GetResString(Text.FILL_IN_PROTECTION_CONFIRM);
            DataProtectionSwitch.SubTitle = App.GetResString(DordalioText.DORDALIO_OPEN_WITH_CLICK);
            DataProtectionSwitch.TouchCommand = new AsyncCommand(async () => await DataProtectionSwitchTouchTask());
            
            GeneralTermsAndConditionsSwitch.TestAutomationId = UITestAutomation.RegistrationView.GeneralTermsAndConditionsSwitchTestAutomationId;
            GeneralTermsAndConditionsSwitch.Title = App.GetResString(Text.GENERAL_TERMS_NOTE);
            GeneralTermsAndConditionsSwitch.SubTitle = App.GetResString(DordalioText.DORDALIO_OPEN_WITH_CLICK);
            GeneralTermsAndConditionsSwitch.TouchCommand = new AsyncCommand(async () =>
                await GeneralTermsAndConditionsSwitchTouchTask());

            MarketingByMailSwitch.TestAutomationId = UITestAutomation.RegistrationView.MarketingByMailSwitchTestAutomationId;
            MarketingByMailSwitch.Title = App.GetResString(Text.MARKETING_ADVERTISEMENT_PERMISSION);
            MarketingByMailSwitch.SubTitle = App.GetResString(DordalioText.DORDALIO_OPEN_WITH_CLICK);
            MarketingByMailSwitch.TouchCommand = new AsyncCommand(async () => await MarketingByMailSwitchTouchTask());

            RegisterButton.TestAutomationId = UITestAutomation.RegistrationView.RegisterButtonTestAutomationId;
            // The button starts disabled with the fill-all-mandatory title;
            // CheckAllFieldsForValidInput changes both once the requirements are met.
            RegisterButton.Title = CreateButtonEmptyForm;
            RegisterButton.ButtonCommand = registerCommand;
            RegisterButton.IsEnabled = false;
            
            // Only the six text inputs and the two mandatory switches trigger a re-check; the
            // gender and marketing choices do not affect whether the form may be sent.
            FirstNameItem.TextChanged += (s, e) => CheckAllFieldsForValidInput();
            LastNameItem.TextChanged += (s, e) => CheckAllFieldsForValidInput();
            BirthDayItem.TextChanged += (s, e) => CheckAllFieldsForValidInput();
            MailItem.TextChanged += (s, e) => CheckAllFieldsForValidInput();
            PasswordInputItem.TextChanged += (s, e) => CheckAllFieldsForValidInput();
            RepeatNewPasswordInput.TextChanged += (s, e) => CheckAllFieldsForValidInput();
            DataProtectionSwitch.StateChangedCommand = new ActionCommand(() => CheckAllFieldsForValidInput());
            GeneralTermsAndConditionsSwitch.StateChangedCommand = new ActionCommand(() => CheckAllFieldsForValidInput()); 
        }
    }
}
