/*
 * Supplies the prepaid-wallet details to BaseRegisterPaymethodViewModel: title, header, error
 * header, UI test id, the creation parameters built from the shared PmMenuItems fields, and the
 * order in which those fields appear. The overrides give the base class its prepaid-specific
 * inputs, and the constructor lays out the list once. Gender is inserted only when the feature
 * flag allows it.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.InputValidation;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.UITest.Shared;
using Ralranor.App.Core.Contracts;
using System.Threading.Tasks;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.AuslagernTicketingModul;

namespace Ralranor.App.Common.ViewModels.Payment
{
    public class PrepaidViewModel : BaseRegisterPaymethodViewModel, IPrepaidViewModel
    {
        public PrepaidViewModel(ICoreApp coreApp, InputDataValidation inputDataValidation, ITicketingServiceApp ticketingService, IPlatformService platformService, IPaymentHelper paymentHelper, IConnectivityChecker connectivityChecker, IUserService userService, IFeatureFlags featureFlags, IKeyValueDatabase keyValueDatabase)  
            : base(coreApp, inputDataValidation, ticketingService, platformService, paymentHelper, connectivityChecker, userService, featureFlags, keyValueDatabase)
        {
            this.Title = GetResString(Text.PREPAIDVIEWMODEL_TITLE);
            this.Header = GetResString(Text.PREPAID);

            // Runs after the base constructor, and PmMenuItems must already hold all its items
            // here, because the list is built from them directly.
            this.SetupMenuItems();
        }

        protected override string ErrorHeader => GetResString(Text.REGISTER_PREPAID_ERROR);

        protected override UITestAutomation.Id ErrorUiTestID => UITestAutomation.REGISTER_PREPAID_ERROR;

        /// <summary>
        /// All values are read synchronously from the inputs and the session at call time and
        /// returned as an already completed task. The e-mail comes from the session credentials,
        /// not from an input field.
        /// </summary>
        protected override Task<IPayMethodCreationParameters> OnAddPayMethod()
        {
            return Task.FromResult<IPayMethodCreationParameters>(
                new PrepaidCreationParameters(PayMethodType.PrepaidWallet, PayMethodMode.Wallet)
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
                    CountryCode = GetCountry()
                });
        }

        protected override Task<(bool, ITextResource)> PreAddPayMethodCheck()
        {
            // There is no prepaid-specific precondition: the check always passes, with
            // Text.PREPAID as the accompanying header.
            return Task.FromResult<(bool result, ITextResource errorHeader)>((true, Text.PREPAID));
        }

        private void SetupMenuItems()
        {
            // City is flagged as the last item even though the country item follows it in the
            // list.
            this.PmMenuItems.CityItem.LastItem = true;
            PmMenuItems.AddButton.TestAutomationId = "AddPrepaidButton";
            PmMenuItems.AddButton.Title = GetResString(Text.ADD_PREPAID);

            // Aufbau der View
            this.MenuItems = new InMemoryDataSource<MenuItem>(new ObservableList<MenuItem>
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

            // Index 3 places the salutation item after first name, last name and birthday.
            if (this.FeatureFlags.HasGender)
            {
                this.MenuItems.Insert(PmMenuItems.SelectGenderItem, 3);
            }
        }
    }
}
