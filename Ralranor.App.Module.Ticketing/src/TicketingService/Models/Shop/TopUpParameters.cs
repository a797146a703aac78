/*
 * Parameters for a top-up, holding only the pay method to charge.
 */
using Ralranor.App.Module.Ticketing.Contracts.Payment;
// ReSharper disable ClassNeverInstantiated.Global

namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Shop
{
	public class TopUpParameters 
	{
		public IPayMethod PayMethod { get; set; }
	}
}
