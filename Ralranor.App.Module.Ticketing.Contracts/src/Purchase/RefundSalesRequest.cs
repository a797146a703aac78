/*
 * Identifies sales by receipt reference numbers, sale identifiers or an optional order number, and
 * also carries an ApiKey and a customer email. Four independent booleans complete it; nothing here
 * stops SkipPaymentProvider and OnlyPaymentProviderRefund from both being true.
 */
using System.Collections.Generic;

namespace Ralranor.App.Module.Ticketing.Contracts.Purchase
{
    public class RefundSalesRequest
    {
        public string ApiKey { get; set; }
        public List<string> ReceiptReferenceNumbers { get; set; }
        public bool SkipPaymentProvider { get; set; }
        public bool OnlyPaymentProviderRefund { get; set; }
        public string CustomerEmail { get; set; }
        public long? OrderNumber { get; set; }

        public bool IsReservation { get; set; }
        public bool IsCiboRefund { get; set; }
        public IEnumerable<string> SaleIdentifiers { get; set; }
    }
}
