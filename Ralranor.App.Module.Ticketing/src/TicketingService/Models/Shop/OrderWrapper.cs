/*
 * Wraps an order together with the payment-provider data needed to continue payment: a URL,
 * provider data, a pay id and a numeric order number.
 */
using Ralranor.App.Module.Ticketing.Contracts.Orders;
// ReSharper disable ClassNeverInstantiated.Global

namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Shop
{
	public class OrderWrapper : IOrderWrapper
	{
		public IOrder Order { get; set; }
		public string UrlToPsp { get; set; }
		public string PspData { get; set; }
		public string PayId { get; set; }
		public long OrderNumber { get; set; }
	}
}
