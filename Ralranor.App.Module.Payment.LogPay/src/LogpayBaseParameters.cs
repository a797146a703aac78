/*
 * Holds the personal and address data shared by LogPay pay-method parameters. Subclasses must
 * implement Holder, and PayMethodType is settable so a subclass constructor can preset it.
 */
using System;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Gender = Ralranor.App.Module.Ticketing.Contracts.Common.Gender;
using Ralranor.App.Module.VasWebApi.Models.LogPay;

namespace Ralranor.App.Module.Payment.LogPay
{
    public abstract class LogpayBaseParameters : PayMethodParameters
    {
        public  abstract string Holder { get; set; }
        /// <summary>
        /// Yields "Herr" only for Gender.Male and "Frau" for every other Gender value.
        /// </summary>
        public string Salutation => Gender == Gender.Male ? "Herr" : "Frau";

        public string Firstname { get; set; }
        public string Lastname { get; set; }

        public Gender Gender { get; set; }

        public string Street { get; set; }


        public string Place { get; set; }

        public string PostCode { get; set; }

        public LogpayCountry Country { get; set; }

        public string Housenumber { get; set; }

        public DateTime Birth { get; set; }

        public string Email { get; set; }

        public LogpayPaymethodType PayMethodType { get; set; }
    }
}
