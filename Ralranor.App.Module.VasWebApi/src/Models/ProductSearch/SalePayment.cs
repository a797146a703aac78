/*
 * Payment details recorded for a sale: the CustomerPayment used, a receipt reference, the raw
 * Response text with its SplittedRequest pieces, and the individual Req values. Every Req value is
 * a string except ReqInvalidCardholderData and ReqResponseHashOk, which are booleans. The model
 * checks no hash and parses no dates or codes; it only stores what it is given.
 */
using System.Collections.Generic;
using Ralranor.App.Module.VasWebApi.Models.Shop;

namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
    public class SalePayment
    {
        public CustomerPayment CustomerPayment { get; set; }
        public string ReceiptReferenceNumber { get; set; }
        public string Response { get; set; }
        /// <summary>
        /// Kept alongside Response; nothing here builds one from the other.
        /// </summary>
        public IEnumerable<string> SplittedRequest { get; set; }
        public string ReqApprovalCode { get; set; }
        public string ReqOid { get; set; }
        public string ReqRefnumber { get; set; }
        public string ReqStatus { get; set; }
        public string ReqTxndateProcessed { get; set; }
        public string ReqTdate { get; set; }
        public string ReqFailReason { get; set; }
        public string ReqResponeHash { get; set; }
        public string ReqProcessorResponseCode { get; set; }
        public string ReqFailRc { get; set; }
        public string ReqTerminalId { get; set; }
        public string ReqCcbin { get; set; }
        public string ReqCccountry { get; set; }
        public string ReqCcbrand { get; set; }
        public string ReqResponseCode3Dsecure { get; set; }
        public string ReqFailReasonDetail { get; set; }
        public bool ReqInvalidCardholderData { get; set; }
        public bool ReqResponseHashOk { get; set; }
    }
}
