/*
 * Sign-up data for a pseudonymous account: invoice email, names, salutation, culture name and an
 * optional birth date. Both acceptance flags are nullable bools, so an unanswered flag stays
 * distinct from an explicit false.
 */
using System;

namespace Ralranor.App.Module.Ticketing.Contracts.User
{
    public class SignUpPseudonymousRequestTs
    {
        public string InvoiceEmail { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public bool? GeneralTermsAndConditionsAcceptance { set; get; }

        public bool? DataProtectionRulesAcceptance { set; get; }

        public string Salutation { get; set; }

        public DateTime? BirthDate { set; get; }

        public string CultureName { set; get; }
    }
}
