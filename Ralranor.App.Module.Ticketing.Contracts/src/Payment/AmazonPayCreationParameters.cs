using System;
using Ralranor.App.Module.Ticketing.Contracts.Common;

namespace Ralranor.App.Module.Ticketing.Contracts.Payment
{
    /// <summary>
    /// Personal and address data entered for a new Amazon Pay pay method, with the app's device id.
    /// </summary>
    public class AmazonPayCreationParameters : PayMethodCreationParameters
    {
        public AmazonPayCreationParameters(PayMethodType type, PayMethodMode mode) : base(type, mode)
        {
        }

        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EMail { get; set; }
        public DateTime Birth { get; set; }
        public Gender Gender { get; set; }
        public string Street { get; set; }
        public string Housenumber { get; set; }
        public string Place { get; set; }
        public string PostCode { get; set; }
        public string CountryCode { get; set; }
        public string DeviceId { get; set; }
    }
}
