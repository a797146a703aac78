/*
 * Credit balance in one currency; the amount is held as a whole int, not a decimal.
 */
using Ralranor.App.Module.Ticketing.Contracts.Shop;
// ReSharper disable ClassNeverInstantiated.Global

namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Shop
{
	public class CreditStock : ICreditStock
	{
		public Currencies Currency { get; set; }
		public int CreditStockValue { get; set; }
	}
}
