namespace Ralranor.App.Module.Ticketing.Contracts.Orders
{
    /// <summary>
    /// Has no zero member, so a default value already reads as InvalidOrderNumber.
    /// </summary>
    public enum OrderImageErrors
    {
        InvalidOrderNumber,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        LogPayUnavailable = 100
    }
}
