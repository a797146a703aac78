/*
 * Pay-method parameters naming a holder and holding address parts, birth date, email and ISO
 * country code as plain strings, plus a pay-method type.
 */
using Ralranor.App.Module.Ticketing.Contracts.Payment;

namespace Ralranor.App.Module.Payment.Models
{
    public class PaymentProviderCreditCarParameters : PayMethodParameters
    {
        public string Holder { get; set; }

        public string Street { get; set; }

        public string Place { get; set; }

        public string PostCode { get; set; }

        public string Housenumber { get; set; }

        public string DateOfBirth { get; set; }

        public string Email { get; set; }

        public string IsoCountryCode { get; set; }

        public PayMethodType Type { get; set; }
    }
}
