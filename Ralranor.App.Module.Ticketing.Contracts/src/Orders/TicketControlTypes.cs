namespace Ralranor.App.Module.Ticketing.Contracts.Orders
{
    /// <summary>
    /// Starts at 1, so zero is not a valid control type.
    /// </summary>
    public enum TicketControlTypes
    {
        Name=1,
        Identification=2,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        OrderId = 3, BarCode
    }
}
