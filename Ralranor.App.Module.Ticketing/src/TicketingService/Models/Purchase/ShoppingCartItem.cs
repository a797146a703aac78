/*
 * Single cart entry that wraps exactly one IProduct, implementing the contract IShoppingCartItem.
 */
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.Ticketing.Contracts.Purchase;
// ReSharper disable ClassNeverInstantiated.Global

namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Purchase
{
	public class ShoppingCartItem : Contracts.Purchase.IShoppingCartItem
	{
		public IProduct Product { get; set; }
	}
}
