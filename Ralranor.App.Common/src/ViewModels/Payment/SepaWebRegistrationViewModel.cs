/*
 * Collects the data for registering a SEPA pay method through a form: first and last name, birth
 * date, address and optional gender. It also shows a payment provider privacy note that opens a
 * link in the external browser. The constructor sets the titles and creates the note item before
 * building the item list, because that list includes the note. OnAddPayMethod turns the form into
 * SEPA creation parameters of type ExternalSepaOnly, and PreAddPayMethodCheck always succeeds with
 * the SEPA text.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.AuslagernTicketingModul;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.Settings;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.InputValidation;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.UITest.Shared;
using System;
using System.Threading.Tasks;

namespace Ralranor.App.Common.ViewModels.Payment
{
    public class SepaWebRegistrationViewModel : BaseRegisterPaymethodViewModel, ISepaWebRegistrationViewModel
    {
        private readonly IExternalBrowserService _browserService;

        public SepaWebRegistrationViewModel(ICoreApp coreApp, InputDataValidation inputDataValidation, ITicketingServiceApp ticketingService, 
            IPlatformService platformService, IPaymentHelper paymentHelper, IConnectivityChecker connectivityChecker, 
            IUserService userService, IFeatureFlags featureFlags, IKeyValueDatabase keyValueDatabase, IExternalBrowserService externalBrowserService)  
                : base(coreApp, inputDataValidation, ticketingService, platformService, paymentHelper, connectivityChecker, userService, featureFlags, keyValueDatabase)
        {
            Title = GetResString(Text.SEPAVIEWMODEL_TITLE);
            Header = GetResString(Text.NEW_SEPA);

            this.PaymentProviderInfo = new StyledTextMenuItem();
            _browserService = externalBrowserService;
            this.SaveAdress = true;
            SetupDataSourceItems();
        }

        public StyledTextMenuItem PaymentProviderInfo { get; }

        protected override string ErrorHeader => GetResString(Text.REGISTER_SEPA_ERROR);
        
        protected override UITestAutomation.Id ErrorUiTestID => UITestAutomation.REGISTER_SEPA_ERROR;

        /// <summary>
        /// The e-mail comes from the session credentials, not from the form. The device ID is
        /// looked up in the key-value store under the app ID read from configuration, and it stays
        /// null when no entry exists.
        /// </summary>
        protected override Task<IPayMethodCreationParameters> OnAddPayMethod()
        {
            var appId = base.CoreApp.GetService<IConfiguration>().GetValue<string>(CommonConfigValues.UniqueAppIdDbKey);

            var deviceId = KeyValueDatabase.GetValue<SettingDbEntry>(appId)?.Value;

            return Task.FromResult<IPayMethodCreationParameters>(new SepaCreationParameters(PayMethodType.ExternalSepaOnly, PayMethodMode.Sepa)
            {
                FirstName = PmMenuItems.FirstNameItem.Text,
                LastName = PmMenuItems.LastNameItem.Text,
                EMail = TicketingService.Session.Credentials.Email,
                BirthDate = ParseBirthDate(),
                Gender = GetGender(),

                HouseNumber = PmMenuItems.HouseNumberItem.Text,
                City = PmMenuItems.CityItem.Text,
                Street = PmMenuItems.StreetItem.Text,
                PostalCode = PmMenuItems.PostalCodeItem.Text,

                DeviceId = deviceId
            });
        }

        /// <summary>
        /// SEPA has no precondition here: the check always reports true, paired with the SEPA text.
        /// </summary>
        protected override Task<(bool, ITextResource)> PreAddPayMethodCheck()
        {
            return Task.FromResult((true, Text.SEPA));
        }

        private void SetupDataSourceItems()
        {            

            // City is the last input field in the list, so it gets the LastItem flag.
            PmMenuItems.CityItem.LastItem = true;

            PaymentProviderInfo.TestAutomationId = "PaymentProviderInfoId";
            PaymentProviderInfo.Text = GetResString(Text.LOGPAY_PRIVACY_POLICY_INFO);
            PaymentProviderInfo.Title = GetResString(Text.LOGPAY_PRIVACY_POLICY_INFO);
            PaymentProviderInfo.HasHtmlContent = true;
            // The note text size is 18 on iOS and 16 on every other platform.
            PaymentProviderInfo.TextSize = PlatformService.GetPlatform() == Platform.Ios ? 18 : 16;
            // Tapping the note resolves the privacy policy link resource and opens it in the
            // external browser.
            PaymentProviderInfo.ClickCommand = new AsyncCommand(PaymentProviderInfo, async () => 
            {
                var value = GetResString(Text.LOGPAY_PRIVACY_POLICY_LINK);

                await _browserService.ShowBrowser(value);
            });

            PmMenuItems.AddButton.Title = GetResString(Text.ADD_PAY_METHOD);
            PmMenuItems.AddButton.TestAutomationId = "AddSepaButton";

            // The order is fixed: name, birth date, address, privacy note, add button, then a
            // placeholder at the end.
            MenuItems = new InMemoryDataSource<MenuItem>(
                new Core.Collections.ObservableList<MenuItem>
            { 
                    PmMenuItems.FirstNameItem,
                    PmMenuItems.LastNameItem,
                    PmMenuItems.BirthDayItem,
                    PmMenuItems.StreetItem,
                    PmMenuItems.HouseNumberItem,
                    PmMenuItems.PostalCodeItem,
                    PmMenuItems.CityItem,
                    PaymentProviderInfo,
                    PmMenuItems.AddButton,
                    // placeholder
                    new StyledPlaceholderMenuItem(base.CoreApp),
            });

            if (FeatureFlags.HasGender)
            {
               // Position 3, counted from zero, puts the gender item right after the birth date
               // item and before the street.
               MenuItems.Insert(PmMenuItems.SelectGenderItem, 3);
            }
        }
    }
}
