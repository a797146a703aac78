/*
 * Data for creating an account: contact and identity fields, card and customer numbers, addresses,
 * credentials and consent answers.
 */
using System;
using System.Collections.Generic;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;


namespace TicketingApiWrapper
{
    public class SignupInformation
    {
        public string PhoneNumber { get; set; }
        public DateTime? BirthDate { get; set; }
        public string SocialPassNumber { get; set; }
        public string ApprenticeCardNumber { get; set; }
        public string CustomerNumber { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public List<Address> Addresses { get; set; }
        public Gender? Gender { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Each consent is a nullable flag paired with a nullable date, so null means no answer was
        /// given, which is distinct from false; nothing here requires the date when the flag is
        /// set.
        /// </summary>
        public DateTime? DataProtectionRulesAcceptanceDate { get; set; }
        public bool? DataProtectionRulesAccepted { get; set; }
        public DateTime? GeneralTermsAndConditionsAcceptanceDate { get; set; }
        public bool? GeneralTermsAndConditionsAccepted { get; set; }
        public DateTime? MarketingByMailAcceptanceDate { get; set; }
        public bool? MarketingByMailAccepted { get; set; }
        public string Addition { get; set; }

    }
}
