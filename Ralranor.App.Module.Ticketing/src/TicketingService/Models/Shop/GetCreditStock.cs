/*
 * Request holding only the currency whose credit stock should be queried.
 */
using Ralranor.App.Module.Ticketing.Contracts.Shop;
// ReSharper disable ClassNeverInstantiated.Global

namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Shop
{
	public class GetCreditStock : IGetCreditStock
	{
		public Currencies Currency { get; set; }
	}
}
