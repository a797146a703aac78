/*
 * Result of a completed pay method registration: holder, optional card expiry, ident, card type,
 * info text, and external reference and customer numbers.
 */
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using System;

namespace Ralranor.App.Module.VasWebApi.Models.Payment
{
    public class CompleteRegistrationResponse
    {
        public string Holder { get; set; }
        /// <summary>
        /// Null when no card expiry applies or none is known.
        /// </summary>
        public DateTime? CardValidUntil { get; set; }
        public string Ident { get; set; }
        public ChargeCardTypeEnum ChargeCardType { get; set; }
        public string Info { get; set; }
        public string ExternalReferenceNumber { get; set; }
        public string ExternalCustomerNumber { get; set; }
    }
}
