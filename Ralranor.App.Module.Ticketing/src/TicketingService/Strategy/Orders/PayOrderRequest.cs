/*
 * Input for paying an order: cart, pay method, auth, billing address id, endpoint statistics, a
 * flag to skip ticket creation, extra payment data and a flag allowing a ticket in the past.
 */
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.Ticketing.Contracts.Purchase;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.App.Module.Ticketing.TicketingService.Strategy.Orders
{
	public class PayOrderRequest
	{
		public Contracts.Purchase.IShoppingCart ShoppingCart { get; set; }
		public IPayMethod PayMethod { get; set; }
		/// <summary>
		/// IAuthentication here resolves from the imported namespaces, since no namespace qualifier
		/// is given.
		/// </summary>
		public IAuthentication Auth { get; set; }
		public string BillingAddressId { get; set; }
		public EndpointStatistics EndpointStatistic { get; set; }
		public bool DoNotCreateTicketOnPurchase { get; set; }
		public string AdditionalPaymentData { get; set; }
		/// <summary>
		/// EnableBuyingTicketInThePast is a plain bool flag passed along with the request.
		/// </summary>
		public bool EnableBuyingTicketInThePast { get; set; }
	}
}
