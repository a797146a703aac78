/*
 * Registration result data: holder, card validity, identifier, card type, info text, and external
 * reference and customer numbers. CardValidUntil is nullable, so a result without an expiry leaves
 * it null.
 */
using System;

namespace Ralranor.App.Module.Ticketing.Contracts.GenericPayment
{
    public class CompleteRegistrationResult
    {
        public string Holder { get; set; }
        public DateTime? CardValidUntil { get; set; }
        public string Ident { get; set; }
        public ChargeCardType ChargeCardType { get; set; }
        public string Info { get; set; }
        public string ExternalReferenceNumber { get; set; }
        public string ExternalCustomerNumber { get; set; }
    }
}
