/*
 * Pairs the original PayOrderRequestModel with the PayId, Cres and PspOrderId strings used to
 * complete that payment order.
 */
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
	public class CompletePayOrderRequest
	{
		public PayOrderRequestModel PayOrderRequest { get; set; }
		public string PayId { get; set; }
		public string Cres { get; set; }
		public string PspOrderId { get; set; }
	}
}
