/*
 * Carries the personal, address and bank data for creating a SEPA pay method, next to the type and
 * mode held by the base class. The values are plain settable properties with no checks here. IBAN
 * and BIC stay strings exactly as given.
 */
using System;
using Ralranor.App.Module.Ticketing.Contracts.Common;

namespace Ralranor.App.Module.Ticketing.Contracts.Payment
{
    /// <summary>
    /// Personal and address data entered for a new SEPA mandate registered through a web view.
    /// </summary>
    public class SepaCreationParameters : PayMethodCreationParameters
    {
        public SepaCreationParameters(PayMethodType type, PayMethodMode mode) : base(type, mode)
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
        public string DeviceId { get; set; }
        public string Iban { get; set; }
        public string Bic { get; set; }
        /// <summary>
        /// A plain flag that the caller sets; nothing in this class reads or enforces it.
        /// </summary>
        public bool MandateAuthorized { get; set; }
    }
}
