/*
 * Holds the card holder's personal and address data for a new credit card; the constructor passes
 * type and mode to the base, and callers fill the properties afterwards.
 */
using System;
using Ralranor.App.Module.Ticketing.Contracts.Common;

namespace Ralranor.App.Module.Ticketing.Contracts.Payment
{
    /// <summary>
    /// Personal and address data entered for a new credit card registered through a web view.
    /// </summary>
    public class CreditCardCreationParameters : PayMethodCreationParameters
    {
        /// <summary>
        /// Sets no property, so strings stay null until assigned.
        /// </summary>
        public CreditCardCreationParameters(PayMethodType type, PayMethodMode mode) : base(type, mode)
        {
        }

        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EMail { get; set; }
        /// <summary>
        /// Stays DateTime.MinValue when never set.
        /// </summary>
        public DateTime Birth { get; set; }
        /// <summary>
        /// Left unset, this is zero, which reads as NotProvided.
        /// </summary>
        public Gender Gender { get; set; }
        public string Street { get; set; }
        public string Housenumber { get; set; }
        public string Place { get; set; }
        public string PostCode { get; set; }
        public string CountryCode { get; set; }
        public string Holder { get; set; }
    }
}
