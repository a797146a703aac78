/*
 * Shows a profile menu with editable first and last name plus change-password and billing-address
 * entries, building on the MyProfileViewModel base, which supplies these items and
 * InitialUserData. Before saving or dismissing, it rebuilds User from InitialUserData with the
 * names taken from the text items, so only the names can differ from the loaded profile.
 */
using Ralranor.App.Common.AuslagernTicketingModul;
using Ralranor.App.Common.Commands;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.InputValidation;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.TicketingApp.TicketingService;
using System.Threading.Tasks;

namespace Ralranor.App.Common.ViewModels
{
    /// <summary>
    /// This View Model belongs to the <see cref="Views.DefaultMyProfileView"/>
    /// </summary>
    /// <seealso cref="Ralranor.App.Core.Menus.MenuViewModel" />
    public class DefaultMyProfileViewModel : MyProfileViewModel, IDefaultMyProfileViewModel
    {
        #region constructor
        
        public DefaultMyProfileViewModel(
            ICoreApp coreApp,
            IUserService userService,
            ILocalUserStorage userStorage,
            ITicketingServiceApp ticketingServiceApp,
            InputDataValidation inputDataValidation,
            IGlobalCommands globalCommands) : base(coreApp, userService, userStorage, ticketingServiceApp, inputDataValidation, globalCommands)
        {
            // The list order is the display order; the items come from the base constructor, which
            // must have created them by this point.
            var list = new ObservableList<MenuItem>
            {
                FirstNameItem!,
                LastNameItem!,
                ChangePasswordButton!,
                BillingAddressButton!,
            };

            MenuItems = new InMemoryDataSource<MenuItem>(list);
        }
        #endregion

        #region overrides

        protected override async Task<bool> OnNotifyDismissAsync()
        {
            // The user is rebuilt from the name fields before the base dismiss logic, which works
            // on User; without initial user data there is nothing to rebuild it from.
            User = InitialUserData == null ? null : CreateUser();
            return await base.OnNotifyDismissAsync();
        }

        /// <summary>
        /// User is replaced before the base save runs, so the base works with the edited names.
        /// </summary>
        protected override Task<bool> SaveUser()
        {
           User = CreateUser();
           return base.SaveUser();
        }

        /// <summary>
        /// Copies every other field unchanged from InitialUserData and takes only first and last
        /// name from the input items. InitialUserData must not be null here, which
        /// OnNotifyDismissAsync checks before calling.
        /// </summary>
        private User CreateUser()
        {
            return new User
            {
                Addresses = InitialUserData.Addresses,
                BirthDate = InitialUserData.BirthDate,
                CustomerNumber = InitialUserData.CustomerNumber,
                LastName = LastNameItem!.Text,
                FirstName = FirstNameItem!.Text,
                PhoneNumber = InitialUserData.PhoneNumber,
                Gender = InitialUserData.Gender,
                DataProtectionRulesAcceptanceDate = InitialUserData.DataProtectionRulesAcceptanceDate,
                DataProtectionRulesAccepted = InitialUserData.DataProtectionRulesAccepted,
                GeneralTermsAndConditionsAcceptanceDate = InitialUserData.GeneralTermsAndConditionsAcceptanceDate,
                GeneralTermsAndConditionsAccepted = InitialUserData.GeneralTermsAndConditionsAccepted,
                MarketingByMailAcceptanceDate = InitialUserData.MarketingByMailAcceptanceDate,
                MarketingByMailAccepted = InitialUserData.MarketingByMailAccepted,
                Addition = InitialUserData.Addition
            };
        }
    }
    #endregion
}
