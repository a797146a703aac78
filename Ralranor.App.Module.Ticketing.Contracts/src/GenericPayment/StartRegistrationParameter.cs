/*
 * Personal and address data, success and failure redirect URLs, and the pay-method type for
 * starting a registration. DateOfBirth is a plain string, so no date format is enforced here. Type
 * is the PayMethodType value 0 when not set.
 */
using Ralranor.App.Module.Ticketing.Contracts.Payment;

namespace Ralranor.App.Module.Ticketing.Contracts.GenericPayment
{
    public class StartRegistrationParameter
    {
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Street { get; set; }
        public string Place { get; set; }
        public string PostCode { get; set; }
        public string Housenumber { get; set; }
        public string DateOfBirth { get; set; }
        public string Email { get; set; }
        public string SuccessRedirectUrl { get; set; }
        public string FailureRedirectUrl { get; set; }
        public PayMethodType Type { get; set; }
    }
}
