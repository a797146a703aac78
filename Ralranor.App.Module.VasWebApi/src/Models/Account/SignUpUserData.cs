/*
 * Holds the data for creating an account: credentials, personal details, postal address, phone
 * number and consents. GetUniqueTestAccout builds a fully filled test account whose email varies
 * with each call. The consent flags are nullable, so an unset consent can be told apart from
 * false.
 */
using System;

namespace Ralranor.App.Module.VasWebApi.Models.Account
{
    public class SignUpUserData
    {
        /// <summary>
        /// The email embeds the absolute hash code of a new Guid, for example
        /// testaccount123456789@unit-test.com, so repeated calls are unlikely to reuse an address.
        /// RegistrationCode stays null because, per the inline note, empty codes are not allowed.
        /// </summary>
        public static SignUpUserData GetUniqueTestAccout()
        {
            return new SignUpUserData
            {
                Password = "#Kennwort1",
                Email = "testaccount" + Math.Abs(Guid.NewGuid().GetHashCode()) + "@unit-test.com",
                Salutation = "Herr",
                FirstName = "Unit",
                LastName = "McTest",
                Street = "Auf dem Mac",
                HouseNumber = "i7",
                Zip = "47119",
                City = "Kölln",
                CountryCode = "DEU",
                PhoneNumber = "0118 999 881 99 9119 7253",
                BirthDate = DateTime.Parse("16.06.1972"),
                GeneralTermsAndConditionsAcceptance = true,
                DataProtectionRulesAcceptance = true,
                MarketingByMailAcceptance = true,
                RegistrationCode = null    // null: Empty codes not allowed
            };
        }

        public string Email { get; set; }

        public string Password { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public bool? GeneralTermsAndConditionsAcceptance { get; set; }

        public bool? DataProtectionRulesAcceptance { get; set; }

        public bool? MarketingByMailAcceptance { get; set; }

        /// <summary>
        /// Leave this null rather than empty when there is no code, as the test account does.
        /// </summary>
        public string RegistrationCode { get; set; }

        public string Salutation { get; set; }

        public string Street { get; set; }

        public string HouseNumber { get; set; }

        public string Zip { get; set; }

        public string City { get; set; }

        public string CountryCode { get; set; }

        public string PhoneNumber { get; set; }

        public DateTime? BirthDate { get; set; }

        public string CultureName { get; set; }

        public Gender? Gender { get; set; }

        /// <summary>
        /// Addition is not set by the test account, so it stays null there.
        /// </summary>
        public string Addition { get; set; }
    }
}
