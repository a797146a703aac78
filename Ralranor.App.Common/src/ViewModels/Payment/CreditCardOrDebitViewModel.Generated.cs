/*
 * Gathers a user's name, birth date, optional gender and postal address in a menu. It turns them
 * into creation parameters for an interactive online SEPA direct-debit pay method. The constructor
 * sets the title, sets SaveAdress and builds the menu from the shared PmMenuItems. The overrides
 * supply the hooks declared by BaseRegisterPaymethodViewModel: the parameters to send, a pre-check
 * and the field check that also drives the Add button.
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
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.UITest.Shared;
using static Ralranor.App.UITest.Shared.UITestAutomation;
using Ralranor.Api.Core.Contracts;
using Text = Ralranor.App.Module.Ticketing.Text;

namespace Ralranor.App.Common.ViewModels.Payment
{
    public class CreditCardOrDebitViewModel : BaseRegisterPaymethodViewModel, ICreditCardOrDebitViewModel
    {
        public CreditCardOrDebitViewModel(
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
            Title = GetResString(Text.NEW_PAYMETHOD);
            SaveAdress = true;
            SetupMenuItems();
        }

        protected override string ErrorHeader => GetResString(Text.ALERT);
        protected override Id ErrorUiTestID => UITestAutomation.REGISTER_CREDIT_OR_DEBIT_ERROR;

        /// <summary>
        /// Nothing here awaits, so the result is wrapped with Task.FromResult. Names and address
        /// come from the menu items' current Text and the e-mail from the session credentials. IBAN
        /// and BIC are sent empty, with MandateAuthorized false.
        /// </summary>
        protected override Task<IPayMethodCreationParameters> OnAddPayMethod()
        {
            return Task.FromResult<IPayMethodCreationParameters>(new SepaCreationParameters(
                PayMethodType.SEPA_ONLINE_DIRECT_DEBIT, PayMethodMode.INTERACTIV)
            {
                FirstName = PmMenuItems.FirstNameItem.Text,
                LastName = PmMenuItems.LastNameItem.Text,
                Iban = "",
                EMail = TicketingService.Session.Credentials.Email,
                BirthDate = ParseBirthDate(),
                Gender = GetGender(),
                HouseNumber = PmMenuItems.HouseNumberItem.Text,
                City = PmMenuItems.CityItem.Text,
                Street = PmMenuItems.StreetItem.Text,
                PostalCode = PmMenuItems.PostalCodeItem.Text,
                MandateAuthorized = false,
                Bic = ""
            });
        }


        protected override Task<(bool, ITextResource)> PreAddPayMethodCheck()
        {
            // Always reports success and carries no error text, so this step never blocks adding.
            return Task.FromResult((true, (ITextResource)null));
        }

        /// <summary>
        /// Enables the Add button as soon as every required field has input, but returns true only
        /// when the validity check is enabled and all text fields also pass. For example, with
        /// every field filled and an invalid postal code, the button is enabled yet the result is
        /// false. The &amp;&amp; chain skips CheckAllTextFields when an earlier part is false.
        /// </summary>
        protected override bool CheckAllFieldsForValidInput()
        {
            //Alle Eingabefelder prüfen
            bool hasAllNeededUserInput = CheckAllRequiredTextItemsForInput();
            PmMenuItems.AddButton.IsEnabled = hasAllNeededUserInput;
            return hasAllNeededUserInput && _isValidityCheckEnabled && CheckAllTextFields();
        }

        /// <summary>
        /// Appends to the existing MenuItems in display order. The gender selector appears only
        /// when HasGender is set, and placeholders pad the Add button above and below. The button
        /// starts disabled until CheckAllFieldsForValidInput enables it.
        /// </summary>
        private void SetupMenuItems()
        {
            PmMenuItems.AddButton.Title = GetResString(Text.ADD_PAY_METHOD);
            PmMenuItems.AddButton.TestAutomationId = "AddSepaButton";
            PmMenuItems.AddButton.IsEnabled = false;

            MenuItems.Add(PmMenuItems.FirstNameItem);
            MenuItems.Add(PmMenuItems.LastNameItem);
            MenuItems.Add(PmMenuItems.BirthDayItem);
            if (FeatureFlags.HasGender)
            {
                MenuItems.Add(PmMenuItems.SelectGenderItem);
            }

            MenuItems.Add(PmMenuItems.StreetItem);
            MenuItems.Add(PmMenuItems.HouseNumberItem);
            MenuItems.Add(PmMenuItems.PostalCodeItem);
            MenuItems.Add(PmMenuItems.CityItem);

            MenuItems.Add(new StyledPlaceholderMenuItem(CoreApp));

            MenuItems.Add(PmMenuItems.AddButton);

            MenuItems.Add(new StyledPlaceholderMenuItem(CoreApp));
        }
    }
}
