/*
 * Request to confirm a reservation, identifying it by order number. It carries the billing address
 * id, authentication, the shopping cart and an online ticket request.
 */
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Orders;
using Ralranor.App.Module.Ticketing.Contracts.Purchase;
// ReSharper disable ClassNeverInstantiated.Global

namespace Ralranor.App.Module.Ticketing.TicketingService.Strategy.Orders
{
	public class ConfirmReservationRequest : IConfirmReservationRequest
	{
		// IConfirmReservationRequest
		public long OrderNumber { get; set; }
		public string BillingAddressId { get; set; }
		public IAuthentication Auth { get; set; }

		public Contracts.Purchase.IShoppingCart ShoppingCart { get; set; }

		/// <summary>
		/// OnlineTicket holds request data for an online ticket.
		/// </summary>
		public OnlineTicketRequest OnlineTicket { get; set; }
	}
}
