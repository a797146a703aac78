/*
 * Pay-method parameters holding first and last name, address parts, birth date, email and ISO
 * country code as plain strings, plus a pay-method type; the name is split in two where the
 * credit-card variant has a single holder.
 */
using Ralranor.App.Module.Ticketing.Contracts.Payment;

namespace Ralranor.App.Module.Payment.Models
{
    public class PaymentProviderPayMethodParameters : PayMethodParameters
    {
        public string Firstname { get; set; }

        public string Lastname { get; set; }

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
