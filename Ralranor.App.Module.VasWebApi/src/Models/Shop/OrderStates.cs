namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
    /// <summary>
    /// All is 0 and works as a filter value, not as a state an order can be in.
    /// </summary>
    public enum OrderStates
    {
        All = 0,
        NotCanceled = 1,
        Canceled = 2,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        Confirmed = 100, Created,
        // The state the shared app (007 PendingTransactionsHelper) asks pending orders in; sent by its name.
        WaitingForDelivery
    }
}
