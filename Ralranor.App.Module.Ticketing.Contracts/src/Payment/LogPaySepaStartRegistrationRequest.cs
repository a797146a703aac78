/*
 * Collects a person's name and gender, an address with separate street, house number and post
 * code, a country code, email, device id, and the URLs for success and failure.
 */
using System;
using Ralranor.App.Module.Ticketing.Contracts.Common;

namespace Ralranor.App.Module.Ticketing.Contracts.Payment
{
    /// <summary>
    /// Request object for the StartSepaRegistration action.
    /// </summary>
    public class LogPaySepaStartRegistrationRequest
    {
        public string Firstname { get; set; }

        public string Lastname { get; set; }

        public Gender Gender { get; set; }

        public string Street { get; set; }

        public string City { get; set; }

        public string PostCode { get; set; }

        public string Housenumber { get; set; }
        
        public string CountryCode { get; set; }

        /// <summary>
        /// A single non-nullable DateTime, unlike the split ints in CreditCardRegistration; if
        /// unset it is DateTime.MinValue rather than null.
        /// </summary>
        public DateTime Birth { get; set; }

        public string Email { get; set; }

        public string SuccessUrl { get; set; }

        public string FailUrl { get; set; }

        public string DeviceId { get; set; }
    }
}
