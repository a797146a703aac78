/*
 * Wraps a PayOrderRequestModel with the success, cancel and error URLs for starting a payment.
 */
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
	public class StartPayOrderRequest
	{
		public PayOrderRequestModel PayOrderRequest { get; set; }
		public string SuccessUrl { get; set; }
		public string CancelUrl { get; set; }
		public string ErrorUrl { get; set; }
	}
}
