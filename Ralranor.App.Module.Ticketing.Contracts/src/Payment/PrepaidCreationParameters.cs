/*
 * Carries the personal and address data for creating a prepaid pay method, next to the type and
 * mode held by the base class. The class adds no checks or conversions. Each value is stored
 * exactly as the caller sets it.
 */
using System;
using Ralranor.App.Module.Ticketing.Contracts.Common;

namespace Ralranor.App.Module.Ticketing.Contracts.Payment
{
    /// <summary>
    /// Personal and address data entered for a new prepaid pay method.
    /// </summary>
    public class PrepaidCreationParameters : PayMethodCreationParameters
    {
        /// <summary>
        /// Type and mode are handed unchanged to PayMethodCreationParameters.
        /// </summary>
        public PrepaidCreationParameters(PayMethodType type, PayMethodMode mode) : base(type, mode)
        {
        }

        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EMail { get; set; }
        public DateTime BirthDate { get; set; }
        public Gender Gender { get; set; }
        public string Street { get; set; }
        public string HouseNumber { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        public string CountryCode { get; set; }
    }
}
