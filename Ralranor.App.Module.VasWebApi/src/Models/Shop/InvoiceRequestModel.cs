/*
 * Requests the invoice for one order number, together with an order state.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
	public class InvoiceRequestModel
	{
		public long OrderNumber { get; set; }
		public OrderStates OrderState { get; set; }
	}
}
