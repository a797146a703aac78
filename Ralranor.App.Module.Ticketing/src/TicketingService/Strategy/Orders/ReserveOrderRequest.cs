/*
 * Reserve request that carries exactly the same fields as PayOrderRequest.
 */
namespace Ralranor.App.Module.Ticketing.TicketingService.Strategy.Orders
{
	public class ReserveOrderRequest: PayOrderRequest
	{
	}
}
