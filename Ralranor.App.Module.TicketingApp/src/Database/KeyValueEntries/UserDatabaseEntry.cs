/*
 * Stores a user profile as a key-value database entry, including its addresses and its consent
 * flags with their dates, and converts it to and from the account model's user. Addresses are held
 * as a list of AddressDatabaseEntry, so each one is converted through that class's own ToAddress
 * and FromAddress. ToUser always hands back a read-only address collection, while FromUser keeps
 * null when the source user has no address list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Module.TicketingApp.Database.KeyValueEntries
{
    public class UserDatabaseEntry : IKeyValueDatabaseEntry
    {
        public string PhoneNumber { get; set; }

        public DateTime? BirthDate { get; set; }

        public string SocialPassNumber { get; set; }

        public string ApprenticeCardNumber { get; set; }

        public string CustomerNumber { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        /// <summary>
        /// This may be null when the source user had no addresses. ToUser treats null here as an
        /// empty list.
        /// </summary>
        public List<AddressDatabaseEntry> Addresses { get; set; }

        public Gender? Gender { get; set; }

        public DateTime? DataProtectionRulesAcceptanceDate { get; set; }

        /// <summary>
        /// The flag is nullable, so an unset value stays distinct from false through the round
        /// trip. The same holds for the other acceptance flags and their dates.
        /// </summary>
        public bool? DataProtectionRulesAccepted { get; set; }

        public DateTime? GeneralTermsAndConditionsAcceptanceDate { get; set; }

        public bool? GeneralTermsAndConditionsAccepted { get; set; }

        public DateTime? MarketingByMailAcceptanceDate { get; set; }

        public bool? MarketingByMailAccepted { get; set; }

        /// <summary>
        /// FromUser fills this only when the source is the concrete User type, because it reads
        /// Email through a cast to User. Any other IUser implementation leaves this null.
        /// </summary>
        public string Email { get; set; }

        public string Addition { get; set; }
        
        /// <summary>
        /// Returns a new User with the address list wrapped by AsReadOnly. A null list becomes an
        /// empty read-only one, so the returned user's Addresses is never null.
        /// </summary>
        public IUser ToUser()
        {
            return new User
            {
                Addition = Addition,
                Addresses = Addresses != null ? Addresses.Select(address => address.ToAddress()).ToList().AsReadOnly() : new List<IAddress>().AsReadOnly(),
                ApprenticeCardNumber = ApprenticeCardNumber,
                BirthDate = BirthDate,
                CustomerNumber = CustomerNumber,
                DataProtectionRulesAcceptanceDate = DataProtectionRulesAcceptanceDate,
                DataProtectionRulesAccepted = DataProtectionRulesAccepted,
                Email = Email,
                FirstName = FirstName,
                Gender = Gender,
                GeneralTermsAndConditionsAcceptanceDate = GeneralTermsAndConditionsAcceptanceDate,
                GeneralTermsAndConditionsAccepted = GeneralTermsAndConditionsAccepted,
                LastName = LastName,
                MarketingByMailAcceptanceDate = MarketingByMailAcceptanceDate,
                MarketingByMailAccepted = MarketingByMailAccepted,
                PhoneNumber = PhoneNumber,
                SocialPassNumber = SocialPassNumber,
            };
        }

        public static UserDatabaseEntry FromUser(IUser user)
        {
            if (user == null)
            {
                return null;
            }

            return new UserDatabaseEntry
            {
                Addition = user.Addition,
                Addresses = user.Addresses?.Select((address) => AddressDatabaseEntry.FromAddress(address)).ToList(),
                ApprenticeCardNumber = user.ApprenticeCardNumber,
                BirthDate = user.BirthDate,
                CustomerNumber = user.CustomerNumber,
                DataProtectionRulesAcceptanceDate = user.DataProtectionRulesAcceptanceDate,
                DataProtectionRulesAccepted = user.DataProtectionRulesAccepted,
                Email = (user as User)?.Email,
                FirstName = user.FirstName,
                Gender = user.Gender,
                GeneralTermsAndConditionsAcceptanceDate = user.GeneralTermsAndConditionsAcceptanceDate,
                GeneralTermsAndConditionsAccepted = user.GeneralTermsAndConditionsAccepted,
                LastName = user.LastName,
                MarketingByMailAcceptanceDate = user.MarketingByMailAcceptanceDate,
                MarketingByMailAccepted = user.MarketingByMailAccepted,
                PhoneNumber = user.PhoneNumber,
                SocialPassNumber = user.SocialPassNumber,
            };
        }
    }
}
