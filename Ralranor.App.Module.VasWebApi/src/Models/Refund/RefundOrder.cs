using System.Collections.Generic;

namespace Ralranor.App.Module.VasWebApi.Models.Refund
{
	/// <summary>
	/// Refund request addressed by receipt references, order number or sale identifiers.
	/// </summary>
	public class RefundOrder
    {
        public IEnumerable<string> ReceiptReferenceNumbers { get; set; }

        /// <summary>
        /// Do not refund Credits to PSP.
        /// </summary>
        public bool SkipPaymentProvider { get; set; }

        /// <summary>
        /// Only refund at PSP, otherwise fail. No internal refunding at all, only at PSP. HAS to be used in combination with a token at PaymentRefundHandlerDesktop(parameter returnToken)
        /// </summary>
        public bool OnlyPaymentProviderRefund { get; set; }


        /// <summary>
        /// When set, failures at the payment provider do not stop the refund.
        /// </summary>
        public bool IgnorePaymentProviderErrors { get; set; }

        public string CustomerEmail { get; set; }

        public long? OrderNumber { get; set; }

        /// <summary>
        /// No exceptions... etc. Ever and ONLY per call. NOT in the class. So, if an error occurs, the calling
        /// method MUST check the RefundRequestResult-Object. If this is true, the calling method MUST check if
        /// an error has occured (item.Title = "Error") and handle properly.
        /// </summary>
        public bool EnableApiErrorResponse { get; set; }

        /// <summary>
        /// Marks the order as a reservation.
        /// </summary>
        public bool IsReservation { get; set; }

        public bool IsCiboRefund { get; set; }

        public IEnumerable<string> SaleIdentifiers { get; set; }
    }
}
