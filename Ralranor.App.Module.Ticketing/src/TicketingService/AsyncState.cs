namespace Ralranor.App.Module.Ticketing.TicketingService
{
    /// <summary>
    /// Caller state handed along with an asynchronous order request (GetOrders,
    /// GetOrdersByOrderNumbersList); the service itself does not read it.
    /// </summary>
    public class AsyncState
    {
    }
}
