/*
 * Holds sign-up data for a pseudonymous account: invoice email, name, salutation, birth date,
 * culture, gender and nullable consents. It has no password or address.
 */
using System;

namespace Ralranor.App.Module.VasWebApi.Models.Account
{
    public class SignUpPseudonymousRequest
    {
        public string InvoiceEmail { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public bool? GeneralTermsAndConditionsAcceptance { get; set; }

        public bool? DataProtectionRulesAcceptance { get; set; }

        public string Salutation { get; set; }

        public DateTime? BirthDate { get; set; }

        public string CultureName { get; set; }

        public Gender? Gender { get; set; }
    }
}
