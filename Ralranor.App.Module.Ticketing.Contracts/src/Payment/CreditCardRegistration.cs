/*
 * Data for a credit card registration: success and cancel URLs, contact and name, gender, an
 * address with street and number in one string, and the birth date as separate year, month and day
 * ints. An unset birth part is 0, which is not a valid month or day.
 */
using Ralranor.App.Module.Ticketing.Contracts.Common;

namespace Ralranor.App.Module.Ticketing.Contracts.Payment
{
    public class CreditCardRegistration
    {
        public string SuccessUrl { get; set; }
        public string CancelUrl { get; set; }
        public string Email { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public Gender Gender { get; set; }
        public int BirthYear { get; set; }
        public int BirthMonth { get; set; }
        public int BirthDay { get; set; }
        public string CountryCode { get; set; }
        public string City { get; set; }
        public string Zip { get; set; }
        public string StreetWithNumber { get; set; }
    }
}
