/*
 * Error result of creating a pay method: a message alongside the error value.
 */
using Ralranor.App.Module.Ticketing.Contracts.Payment;

namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Shop
{
	public class CreatePayMethodError: ICreatePayMethodError
	{
		public string Message { get; set; }
		public CreatePayMethodErrors Error { get; set; }
	}
}
