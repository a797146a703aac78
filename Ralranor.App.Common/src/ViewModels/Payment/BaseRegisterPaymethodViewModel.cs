/*
 * Abstract base for pay-method registration forms that validates the entered fields, creates the
 * pay method and can optionally save a billing address. The constructor stores its services,
 * builds the shared menu items and calls SetupMenuItems. SetupMenuItems ties every text change to
 * CheckAllFieldsForValidInput and the add button to AddPaymethodTask. AddPaymethodTask switches
 * validation on, runs the subclass pre-check, then runs AddPayMethod under a progress command.
 * AddPayMethod checks connectivity, gets creation parameters from the subclass and calls
 * CreatePayMethod. On success the user is offered to save the billing address and the view closes;
 * on failure an error dialog built from ErrorHeader and the returned text appears. Subclasses
 * supply the parameters, the pre-check, the header and the test id.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.AuslagernTicketingModul;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.InputValidation;
using Ralranor.App.UITest.Shared;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using static Ralranor.App.Module.Ticketing.Text;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Common.UserTracker;
using Ralranor.Api.Core.Extensions;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Gender = Ralranor.App.Module.Ticketing.Contracts.Common.Gender;

namespace Ralranor.App.Common.ViewModels.Payment
{
    public abstract class BaseRegisterPaymethodViewModel : MenuViewModel, IBaseRegisterPaymethodViewModel
    {
        /// <summary>
        /// Stays false until the first tap on the add button and is never reset in this class;
        /// until then CheckAllFieldsForValidInput only toggles the add button and returns false.
        /// </summary>
        protected bool _isValidityCheckEnabled;
        public IPayMethodsViewModel PayMethodsVm { get; set; }

        protected InputDataValidation Validity { get; }
        protected ITicketingServiceApp TicketingService { get; }
        protected IPlatformService SystemCheck { get; }
        protected IPaymentHelper PaymentHelper { get; }
        protected IConnectivityChecker ConnectivityChecker { get; }
        protected IPlatformService PlatformService { get; }
        protected IFeatureFlags FeatureFlags { get; }
        protected IUserService UserService { get; }
        protected IKeyValueDatabase KeyValueDatabase { get; }

        public BaseRegisterPaymethodViewModel(ICoreApp coreApp, InputDataValidation inputDataValidation, ITicketingServiceApp ticketingService, IPlatformService platformService,
            IPaymentHelper paymentHelper, IConnectivityChecker connectivityChecker, IUserService userService, IFeatureFlags featureFlags, IKeyValueDatabase keyValueDatabase) : base(coreApp)
        {
            Validity = inputDataValidation;
            TicketingService = ticketingService;
            // SystemCheck and PlatformService are assigned the same instance.
            SystemCheck = platformService;
            PaymentHelper = paymentHelper;
            ConnectivityChecker = connectivityChecker;
            PlatformService = platformService;
            UserService = userService;
            FeatureFlags = featureFlags;
            KeyValueDatabase = keyValueDatabase;

            // The menu items must exist before SetupMenuItems subscribes to their TextChanged
            // events.
            PmMenuItems = new BaseRegisterPayMethodVmMenuItems(base.CoreApp, ResourcesCacheService, Validity, PlatformService, FeatureFlags);
            // A country selection re-runs the same validation as a text change.
            PmMenuItems.SetupCountryItem(CoreApp, CheckAllFieldsForValidInput);

            BackImage = CommonImageRessource.ICON_NAV_BACK;

            BackCommand = new AsyncCommand(async () => await Presenter.DismissDialogAsync(this));

            SetupMenuItems();
        }


        public BaseRegisterPayMethodVmMenuItems PmMenuItems { get; }
        protected bool SaveAdress { get; set; }

        public bool RegistrationSuccessful { get; protected set; }

        /// <summary>
        /// The add button is enabled as soon as every required text item has input. The return
        /// value is true only if validation has been switched on and all text fields pass; for
        /// example, complete fields before the first add tap enable the button but still return
        /// false.
        /// </summary>
        protected virtual bool CheckAllFieldsForValidInput()
        {
            var ret = base.CheckAllRequiredTextItemsForInput();
            PmMenuItems.AddButton.IsEnabled = ret;

            if (ret && _isValidityCheckEnabled)
            {
                return base.CheckAllTextFields();
            }

            return false;
        }

        protected DateTime ParseBirthDate()
        {
            // The parse result is ignored, so a null or malformed text returns DateTime.MinValue;
            // "31.12.1990" returns 31 December 1990.
            var ret = DateTime.TryParseExact(PmMenuItems?.BirthDayItem?.Text, "dd.MM.yyyy", System.Globalization.CultureInfo.InvariantCulture,
                System.Globalization.DateTimeStyles.None, out var birthDate);
            return birthDate;
        }

        /// <summary>
        /// The selected item's text is compared with the localized male and female strings; any
        /// other selection maps to Gender.Transgender.
        /// </summary>
        protected Gender GetGender()
            => (PmMenuItems.SelectGenderItem.CurrentSelectedItem.Text == GetResString(MALE))
                ? Gender.Male : (PmMenuItems.SelectGenderItem.CurrentSelectedItem.Text == GetResString(FEMALE))
                    ? Gender.Female : Gender.Transgender;

        protected string GetCountry()
        {
            // The country item is a ListSelectionMenuItem on non-iOS platforms and a
            // DropDownMenuItem on iOS; a wrong type or no selection gives null. A code whose
            // string form is "DE" is returned as "de".
            if (PlatformService.GetPlatform() != Platform.iOS)
            {
                return (PmMenuItems?.CountryItem as ListSelectionMenuItem)?.SelectedItem is CountryModel country
                    ? country.CountryCode.ToString().ToLowerInvariant()
                    : null;
            }
            else
            {
                return (PmMenuItems?.CountryItem as DropDownMenuItem)?.SelectedItem is CountryModel country
                    ? country.CountryCode.ToString().ToLowerInvariant()
                    : null;
            }
        }

        protected abstract string ErrorHeader { get; }
        protected abstract UITestAutomation.Id ErrorUiTestID { get; }

        /// <summary>
        /// Returning null skips CreatePayMethod, so AddPayMethod reports (false, "") and the error
        /// dialog has an empty description.
        /// </summary>
        protected abstract Task<IPayMethodCreationParameters> OnAddPayMethod();
        /// <summary>
        /// False aborts the add silently, without a progress command or a dialog. The text resource
        /// names the method in the progress text, and null selects the generic text.
        /// </summary>
        protected abstract Task<(bool, ITextResource)> PreAddPayMethodCheck();

        private async Task AddPaymethodTask(ICommand trackCommand, object[] param)
        {
            // Validation is switched on here before the check below, so this tap is the first one
            // to be judged by CheckAllTextFields.
            _isValidityCheckEnabled = true;
            base.EnableOrDisableValidityCheck(_isValidityCheckEnabled);
            if (CheckAllFieldsForValidInput())
            {
                // Marked only after validation passes; this pairs with
                // HasTrackablePreCheckConditions on the add button's command.
                trackCommand.TrackableCheckPassed = true;
                var (runPreCheck, text) = await PreAddPayMethodCheck();
                if (runPreCheck)
                {
                    // Written inside the command lambda and read after Execute, so it must be
                    // declared out here.
                    var addPayMethodResult = (false, "");
                    string progressText = "";
                    if (text != null)
                    {
                        progressText = string.Format(GetResString(REGISTER_PAY_METHOD_IN_PROGRESS), GetResString(text));
                    }
                    else
                    {
                        progressText = GetResString(REGISTER_UNKNOWN_PAY_METHOD_IN_PROGRESS);
                    }
                    var asyncAddPayMethodCmd = new AsyncCommand(async (cmd, cmdParam) =>
                    {
                        addPayMethodResult = await AddPayMethod();
                        cmd.Successfull = addPayMethodResult.Item1;
                    })
                    { Status = progressText };
                    var progressViewModel = CoreApp.GetService<ICommandProgressViewModel>();
                    progressViewModel.Command = asyncAddPayMethodCmd;
                    progressViewModel.RedirectExternal = true;
                    await asyncAddPayMethodCmd.Execute();
                    // Item2 is the service's error message, the no-connection text, or empty or
                    // null when there is no message.
                    if (addPayMethodResult.Item1 == false)
                    {
                        var dialogMenuItems = new ObservableList<MenuItem>();
                        var errorDialog = CoreApp.GetService<IErrorDialogViewModel>();
                        errorDialog.Title = ErrorHeader;
                        errorDialog.Description = addPayMethodResult.Item2;
                        errorDialog.TestAutomationId = ErrorUiTestID;
                        errorDialog.SetItems(dialogMenuItems);
                        var closeButton = new StyledButtonMenuItem(CoreApp)
                        {
                            TestAutomationId = errorDialog.ErrorDialogAcceptButtonAutomationId,
                            Title = GetResString(OK)
                        };
                        closeButton.ButtonCommand = new AsyncCommand(closeButton, async () => await Presenter.DismissDialogAsync(errorDialog));
                        dialogMenuItems.Add(closeButton);
                        await Presenter.PresentDialogAsync(errorDialog);
                    }
                    else
                    {
                        // The address prompt is awaited before dismissing, so the form stays open
                        // while the user answers.
                        await SaveAddress();
                        await Presenter.DismissDialogAsync(this);
                    }
                }
            }
            else
            {
                // The invalid-input dialog appears only when all required fields have input but
                // another check failed; missing required input shows nothing.
                if (base.CheckAllRequiredTextItemsForInput())
                {
                    var dialogViewModel = base.CoreApp.GetService<IInfoDialogViewModel>();
                    dialogViewModel.Title = GetResString(INPUT_INCORRECT);
                    dialogViewModel.Text = GetResString(FAIL_INPUT);
                    dialogViewModel.TestAutomationId = UITestAutomation.INPUT_VALIDATION_FAILED;
                    dialogViewModel.YPosition = -1;
                    await Presenter.PresentDialogAsync(dialogViewModel);
                }
            }

            // Runs after every path through this method, including a failed pre-check, and is not
            // awaited.
            var userTracker = CoreApp.GetService<IUserTrackerHelper>();
            userTracker?.EvaluateTextInputItems(MenuItems.OfType<TextInputItem>().ToList()).DoNotWait(CoreApp.AppLog);
        }

        private async Task<(bool, string)> AddPayMethod()
        {
            string errorText = "";
            bool isRegistrationSuccessful = false;

            var connectivityError = await ConnectivityChecker.CheckConnectionAsync();

            if (connectivityError == ConnectivityError.None)
            {
                var creationData = await OnAddPayMethod();
                if (creationData != null)
                {
                    var result = await TicketingService.CreatePayMethod(creationData);
                    // Success follows result.Success alone; the favorite and the list refresh also
                    // need non-null content.
                    isRegistrationSuccessful = result.Success;
                    errorText = result.SpecificError?.Message;

                    if (result.Success && result.Content != null)
                    {
                        await PaymentHelper.SetFavoritePayMethodAsync(result.Content);
                        if (PayMethodsVm != null)
                            await PayMethodsVm.LoadPayMethods();
                    }
                    else if (creationData.Type == PayMethodType.brain)
                    {
                        // For a brain pay method that fails because only one such account is
                        // allowed, the pay methods are reloaded and the first BonGuthabenKonto
                        // entry is deleted. The registration is still reported as failed, and no
                        // retry happens here.
                        if (PayMethodsVm != null && result.SpecificError is ICreatePayMethodError error && error.Error == CreatePayMethodErrors.MaximumOfOneBrainAccountReached)
                        {
                            var payMethods = await PayMethodsVm.LoadPayMethods();
                            var firstTicketPayMethod = payMethods.FirstOrDefault(payMethod => payMethod.Type == ChargeCardTypeEnum.BonGuthabenKonto);
                            if (firstTicketPayMethod != null)
                            {
                                await PaymentHelper.DeletePayMethodAsync(firstTicketPayMethod);
                            }
                        }
                    }
                }
            }
            else
            {
                errorText = GetResString(NO_INTERNET_CONNECTION_ERROR);
            }

            // Set on every path, including false for a missing connection.
            RegistrationSuccessful = isRegistrationSuccessful;
            return (isRegistrationSuccessful, errorText);
        }

        private async Task SaveAddress()
        {
            string salutation = "";
            // The salutation comes from the gender item only if that item is part of the shown
            // menu; otherwise it stays empty.
            if (MenuItems.Contains(PmMenuItems.SelectGenderItem))
            {
                salutation = (PmMenuItems.SelectGenderItem.CurrentSelectedItem.Text == GetResString(MALE)) ? "Sir"
                : (PmMenuItems.SelectGenderItem.CurrentSelectedItem.Text == GetResString(FEMALE)) ? "Madam" : "";
            }

            var billingAddress = new Address
            {
                Firstname = PmMenuItems.FirstNameItem.Text,
                Lastname = PmMenuItems.LastNameItem.Text,
                Salutation = salutation,
                Street = PmMenuItems.StreetItem.Text,
                HouseNumber = PmMenuItems.HouseNumberItem.Text,
                IsCompanyAddress = false,
                Zip = PmMenuItems.PostalCodeItem.Text,
                City = PmMenuItems.CityItem.Text,
                Type = AddressTypes.Billing
            };

            // The prompt appears only if the session user has no billing address and the address
            // from the form is complete.
            var address = TicketingService?.Session?.User?.Addresses.FirstOrDefault(a => a.AddressType == Module.Ticketing.Contracts.User.AddressType.BillingAddress);
            if (address == null && billingAddress.CheckCompleteness())
            {
                string alert = GetResString(ALERT);
                string message = GetResString(UPDATE_BILLING_ADDRESS_DIALOG);
                string textYes = GetResString(YES);
                string textNo = GetResString(NO);

                var result = await Presenter.ShowMessageAsync(message, alert, UITestAutomation.UPDATE_BILLING_ADDRESS, textYes, textNo);
                // 0 is the first button, the Yes text.
                if (result == 0)
                {
                    await UserService.SaveAddress(Module.Ticketing.TicketingService.Utilities.WebApiModelsToTicketingServiceModelsConverter.ConvertAddress(billingAddress));
                }
            }
        }

        private void SetupMenuItems()
        {
            // The command passes itself in as trackCommand, so AddPaymethodTask can mark the
            // trackable pre-check as passed.
            PmMenuItems.AddButton.ButtonCommand = new AsyncCommand(PmMenuItems.AddButton, async (trackCommand, param) => await AddPaymethodTask(trackCommand, param))
            { HasTrackablePreCheckConditions = true };
            // Each of these fields re-runs the full validation on every text change, which keeps
            // the add button's enabled state current.
            PmMenuItems.HolderItem.TextChanged += (s, e) => CheckAllFieldsForValidInput();
            PmMenuItems.CreditCardNumber.TextChanged += (s, e) => CheckAllFieldsForValidInput();
            PmMenuItems.ExpirationItem.TextChanged += (s, e) => CheckAllFieldsForValidInput();
            PmMenuItems.CvcItem.TextChanged += (s, e) => CheckAllFieldsForValidInput();
            PmMenuItems.FirstNameItem.TextChanged += (s, e) => CheckAllFieldsForValidInput();
            PmMenuItems.LastNameItem.TextChanged += (s, e) => CheckAllFieldsForValidInput();
            PmMenuItems.BirthDayItem.TextChanged += (s, e) => CheckAllFieldsForValidInput();
            PmMenuItems.StreetItem.TextChanged += (s, e) => CheckAllFieldsForValidInput();
            PmMenuItems.HouseNumberItem.TextChanged += (s, e) => CheckAllFieldsForValidInput();
            PmMenuItems.PostalCodeItem.TextChanged += (s, e) => CheckAllFieldsForValidInput();
            PmMenuItems.CityItem.TextChanged += (s, e) => CheckAllFieldsForValidInput();
        }
    }
}
