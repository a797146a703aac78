/*
 * Describes a failed order: the error kind, the cart item that failed, and the payment-side error
 * code and message.
 */
using Ralranor.App.Module.Ticketing.Contracts.Purchase;
// ReSharper disable ClassNeverInstantiated.Global

namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Purchase
{
	public class OrderingError : IOrderingError
	{
		public OrderErrors Error { get; set; }
		/// <summary>
		/// Uses the contract interface rather than the local ShoppingCartItem, so any
		/// IShoppingCartItem implementation fits.
		/// </summary>
		public Contracts.Purchase.IShoppingCartItem FailingItem { get; set; }
		public string PspErrorCode { get; set; }
		public string PaymentErrorMessage { get; set; }
	}
}
