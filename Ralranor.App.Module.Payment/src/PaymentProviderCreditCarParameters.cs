/*
 * Pay-method creation parameters of plain settable values: holder, address parts, birth date and
 * email as strings, a country code, a PayMethodType, and an untyped object for a platform-specific
 * view.
 */
using System;
using Ralranor.App.Module.Ticketing.Contracts.Payment;

namespace Ralranor.App.Module.Payment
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
        public object PlatformSpecificView { get; set; }
        public PayMethodType Type { get; set; }
    }
}
