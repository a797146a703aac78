/*
 * Shopping cart sent for purchase: its items, three return URLs for the success, cancel and
 * failure outcomes, and a CancelImmediately flag.
 */
using System.Collections.Generic;
using Ralranor.App.Module.Ticketing.Contracts.Purchase;
// ReSharper disable ClassNeverInstantiated.Global

namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Purchase
{
	public class ShoppingCart : Contracts.Purchase.IShoppingCart
	{
		/// <summary>
		/// Items is settable and may be null; nothing in this class creates an empty collection.
		/// </summary>
		public IEnumerable<Contracts.Purchase.IShoppingCartItem> Items { get; set; }
		public string SuccessUrl { get; set; }
		public string CancelUrl { get; set; }
		public string FailUrl { get; set; }
		public bool CancelImmediately { get;set; }
	}
}
