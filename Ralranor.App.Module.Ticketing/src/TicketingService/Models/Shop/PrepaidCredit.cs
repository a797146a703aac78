/*
 * Prepaid credit amount as a decimal in a currency held as a string.
 */
using Ralranor.App.Module.Ticketing.Contracts.Payment;

namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Shop
{
	public class PrepaidCredit : IPrepaidCredit
	{
		public string Currency { get; set; }
		public decimal Credit { get; set; }
	}
}
