/*
 * Carries the order number to pay, a pay method id and a single-payment nonce, online ticket and
 * endpoint statistic data, and flags for invoice, confirmation mail and immediate cancellation.
 */
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
	public class PayOrderBraintree
	{
		public string PayMethodId { get; set; }
		public string SinglePaymentNonce { get; set; }
		public long OrderNumber { get; set; }
		public OnlineTicketRequest OnlineTicket { get; set; }
		public EndpointStatistic EndpointStatistic { get; set; }
		public bool SendInvoice { get; set; }
		public bool? SendOrderConfirmationMail { get; set; }
		public bool CancelImmediately { get; set; }
	}
}
