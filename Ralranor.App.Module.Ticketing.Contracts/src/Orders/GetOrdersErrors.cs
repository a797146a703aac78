namespace Ralranor.App.Module.Ticketing.Contracts.Orders
{
    /// <summary>
    /// InvalidOrderNumber is used when a single order is looked up by number.
    /// </summary>
    public enum GetOrdersErrors
    {
        NoError = 0,
        GetOrdersError = 1,
        InvalidOrderNumber = 2,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        ConnectionError = 100, NoValidOrders
    }
}
