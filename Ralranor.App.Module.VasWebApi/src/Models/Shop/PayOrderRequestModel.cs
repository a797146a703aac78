/*
 * Holds a pay order request: pay method id, external reference, order number, ticket and statistic
 * data, a third-party data string, and flags for invoice, confirmation mail and immediate
 * cancellation.
 */
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
	public class PayOrderRequestModel
	{
		public string PayMethodId { get; set; }
		public string ExternalReferenceNumber { get; set; }
		public long OrderNumber { get; set; }
		public OnlineTicketRequest OnlineTicket { get; set; }
		public EndpointStatistic EndpointStatistic { get; set; }
		public string ThirdPartyData { get; set; } 
		public bool SendInvoice { get; set; }
		/// <summary>
		/// Nullable, unlike SendInvoice, so an unset value stays distinct from false.
		/// </summary>
		public bool? SendOrderConfirmationMail { get; set; }
		public bool CancelImmediately { get; set; }
	}

	/// <summary>
	/// Signals failure through the Error flag, with a message and a number alongside.
	/// </summary>
	public class PayOrderResult
	{
		public bool Error { get; set; }
		public string ErrorMessage { get; set; }
		public int ErrorNumber { get; set; }
	} 
}
