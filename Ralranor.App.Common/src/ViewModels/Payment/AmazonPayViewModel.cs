/*
 * Registers Amazon Pay through a form: the base class runs the add flow, and this subclass
 * supplies the error header and test id, the form items and the creation parameters. The
 * constructor sets the titles and builds the item list. OnAddPayMethod turns the entered values
 * into AmazonPayCreationParameters, and PreAddPayMethodCheck passes unconditionally.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.Settings;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.InputValidation;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Module.Payment.LogPay;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.UITest.Shared;
using Ralranor.Api.Core.BaseTypes;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Common.ViewModels.Payment
{
    public class AmazonPayViewModel : BaseRegisterPaymethodViewModel, IAmazonPayViewModel
    {
        protected override string ErrorHeader => GetResString(Text.REGISTER_AMAZON_PAY_ERROR);
        protected override UITestAutomation.Id ErrorUiTestID => UITestAutomation.REGISTER_AMAZON_ERROR;

        public AmazonPayViewModel(ICoreApp coreApp, InputDataValidation inputDataValidation, ITicketingServiceApp ticketingService, IPlatformService platformService, IPaymentHelper paymentHelper, IConnectivityChecker connectivityChecker, Common.AuslagernTicketingModul.IUserService userService,
            IFeatureFlags featureFlags, IKeyValueDatabase keyValueDatabase)
            : base(coreApp, inputDataValidation, ticketingService, platformService, paymentHelper, connectivityChecker, userService, featureFlags, keyValueDatabase)
        {
            Title = GetResString(Text.AMAZON_PAY_VIEWMODEL_TITLE);
            Header = GetResString(Text.AMAZONPAY);
            SetupMenuItems();
        }

        /// <summary>
        /// Builds parameters from the form fields; the e-mail comes from the session credentials,
        /// not the form.
        /// </summary>
        protected override Task<IPayMethodCreationParameters> OnAddPayMethod()
        {
            DateTime parsedBirthDate;
            // Parses exactly dd.MM.yyyy with the invariant culture, so "24.12.1990" gives 24 Dec
            // 1990, while "1990-12-24" or empty text leaves default(DateTime).
            DateTime.TryParseExact(PmMenuItems.BirthDayItem.Text, "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsedBirthDate);

            var countryCode = default(string);

            // The country item is a dropdown on iOS and a list selection elsewhere; a mismatched
            // item type or no selection makes the whole null-conditional chain yield a null
            // country code. Otherwise the code's string form is lower-cased.
            if (PlatformService.GetPlatform() == Core.Contracts.Platform.iOS)
            {
                countryCode = ((PmMenuItems.CountryItem as DropDownMenuItem)?.SelectedItem as CountryModel)?.CountryCode.ToString().ToLowerInvariant();
            }
            else
            {
                countryCode = ((PmMenuItems.CountryItem as ListSelectionMenuItem)?.SelectedItem as CountryModel)?.CountryCode.ToString().ToLowerInvariant();
            }

            // The device id is the value stored in the key-value database under a configured key;
            // it is null when no entry exists.
            var uniqueAppIdDbKey = CoreApp.GetService<IConfiguration>().GetValue<string>(CommonConfigValues.UniqueAppIdDbKey);
            var saveValue = KeyValueDatabase.GetValue<SettingDbEntry>(uniqueAppIdDbKey)?.Value;

            // Gender is chosen by comparing the shown text with the localized MALE and FEMALE
            // strings; any other text gives Gender.Unknown.
            return Task.FromResult<IPayMethodCreationParameters>(new AmazonPayCreationParameters(PayMethodType.Amazonpay, PayMethodMode.Creation)
            {
                FirstName = PmMenuItems.FirstNameItem.Text,
                LastName = PmMenuItems.LastNameItem.Text,
                EMail = TicketingService.Session.Credentials.Email,
                Birth = parsedBirthDate,
                Gender = PmMenuItems.SelectGenderItem.CurrentSelectedItem.Text == GetResString(Text.MALE) ? Gender.Male : PmMenuItems.SelectGenderItem.CurrentSelectedItem.Text == GetResString(Text.FEMALE) ? Gender.Female : Gender.Unknown,
                Housenumber = PmMenuItems.HouseNumberItem.Text,
                Place = PmMenuItems.CityItem.Text,
                Street = PmMenuItems.StreetItem.Text,
                PostCode = PmMenuItems.PostalCodeItem.Text,
                CountryCode = countryCode,
                DeviceId = saveValue
            });
        }

        /// <summary>
        /// No pre-check is needed for this method, so it passes unconditionally.
        /// </summary>
        protected override Task<(bool, ITextResource)> PreAddPayMethodCheck()
        {
            return Task.FromResult((true, Text.AMAZONPAY as ITextResource));
        }

        /// <summary>
        /// CityItem is flagged as the last input item; the list ends with the add button and a
        /// placeholder.
        /// </summary>
        private void SetupMenuItems()
        {
            PmMenuItems.AddButton.TestAutomationId = "AddAmazonPayButton";
            PmMenuItems.AddButton.Title = GetResString(Text.ADD_AMAZON_PAY);

            PmMenuItems.CityItem.LastItem = true;

            MenuItems = new InMemoryDataSource<MenuItem>(new ObservableList<MenuItem>
            {
                PmMenuItems.FirstNameItem,
                PmMenuItems.LastNameItem,
                PmMenuItems.BirthDayItem,
                PmMenuItems.StreetItem,
                PmMenuItems.HouseNumberItem,
                PmMenuItems.PostalCodeItem,
                PmMenuItems.CityItem,
                PmMenuItems.CountryItem,
                PmMenuItems.AddButton,
                new StyledPlaceholderMenuItem(CoreApp, null),
            });

            // Index 3 places the gender item after the birthday: first name 0, last name 1,
            // birthday 2, gender 3, street 4.
            if (FeatureFlags.HasGender)
            {
                MenuItems.Insert(PmMenuItems.SelectGenderItem, 3);
            }
        }
    }
}
