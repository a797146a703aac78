/*
 * Builds the screen for registering a credit card interactively. It shows name, birth date,
 * optional gender, address and country fields and turns them into credit-card creation parameters
 * that hold no card number. The constructor sets title and header and replaces the menu. The
 * overrides give BaseRegisterPaymethodViewModel the parameters, a pre-check result, the error
 * header and the UI test id.
 */
using System.Threading.Tasks;
using Ralranor.App.Common.AuslagernTicketingModul;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Payment;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.InputValidation;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.UITest.Shared;
using static Ralranor.App.UITest.Shared.UITestAutomation;
using Ralranor.Api.Core.Contracts;
using Text = Ralranor.App.Module.Ticketing.Text;

namespace Ralranor.App.Common.ViewModels.Payment
{
    public class CreditCardWebRegistrationViewModel : BaseRegisterPaymethodViewModel, ICreditCardWebRegistrationViewModel
    {
        public CreditCardWebRegistrationViewModel(
            ICoreApp coreApp,
            InputDataValidation inputDataValidation,
            ITicketingServiceApp ticketingService,
            IPlatformService platformService,
            IPaymentHelper paymentHelper,
            IConnectivityChecker connectivityChecker,
            IUserService userService,
            IFeatureFlags featureFlags,
            IKeyValueDatabase keyValueDatabase
        ) : base(
            coreApp,
            inputDataValidation,
            ticketingService,
            platformService,
            paymentHelper,
            connectivityChecker,
            userService,
            featureFlags,
            keyValueDatabase
        )
        {
            Title = GetResString(Text.CREDITCARDVIEWMODEL_TITLE);
            Header = GetResString(Text.CREDIT_CARD);

            SetupMenuItems();
        }

        protected override string ErrorHeader => GetResString(Text.REGISTER_CREDIT_CARD_ERROR);
        protected override Id ErrorUiTestID => UITestAutomation.REGISTER_CREDIT_CARD_ERROR;

        protected override Task<IPayMethodCreationParameters> OnAddPayMethod()
        {
            // Every read goes through null-conditional operators, so a missing item or session
            // yields null instead of throwing. Holder joins first and last name with a space,
            // giving " " when both are null. Gender compares the selected radio text with the
            // localized male and female strings. Any other text, or no selection at all, maps to
            // DIVERSE.
            return Task.FromResult<IPayMethodCreationParameters>(new CreditCardCreationParameters(
                PayMethodType.LOGPAY_CREDIT_CARD, PayMethodMode.INTERACTIV)
            {
                FirstName = PmMenuItems?.FirstNameItem?.Text,
                LastName = PmMenuItems?.LastNameItem?.Text,
                Holder =
                    (PmMenuItems?.FirstNameItem?.Text + " " + PmMenuItems?.LastNameItem?.Text),
                EMail = TicketingService?.Session?.Credentials?.Email,
                Birth = ParseBirthDate(),
                Gender = (PmMenuItems?.SelectGenderItem?.CurrentSelectedItem?.Text == GetResString(Text.MALE)
                    ? Gender.MALE
                    : PmMenuItems?.SelectGenderItem?.CurrentSelectedItem?.Text == GetResString(Text.FEMALE)
                        ? Gender.FEMALE
                        : Gender.DIVERSE),
                Housenumber = PmMenuItems?.HouseNumberItem?.Text,
                Place = PmMenuItems?.CityItem?.Text,
                Street = PmMenuItems?.StreetItem?.Text,
                PostCode = PmMenuItems?.PostalCodeItem?.Text,
                CountryCode = GetCountry()
            });
        }

        protected override Task<(bool, ITextResource)> PreAddPayMethodCheck()
        {
            // Always passes; the CREDIT_CARD resource is returned alongside the success flag.
            return Task.FromResult((valid: true, (ITextResource)Text.CREDIT_CARD));
        }

        private void SetupMenuItems()
        {
            PmMenuItems.AddButton.TestAutomationId = "AddCreditCardButton";

            PmMenuItems.AddButton.Title = GetResString(Text.ADD_CREDITCARD);

            PmMenuItems.CityItem.LastItem = true;

            // Replaces MenuItems with a fresh data source instead of appending to it, after
            // marking CityItem as the last text field. CountryItem is whatever PmMenuItems holds
            // at this moment, since only SetupCountryItem assigns it.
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
                new StyledPlaceholderMenuItem(CoreApp)
            });

            if (FeatureFlags.HasGender)
            {
                // Index 3 falls just after BirthDayItem (first name 0, last name 1, birthday 2),
                // so when HasGender is set the gender selector shows before the street.
                MenuItems.Insert(PmMenuItems.SelectGenderItem, 3);
            }
        }
    }
}
