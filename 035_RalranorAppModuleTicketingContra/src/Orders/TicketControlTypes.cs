namespace Ralranor.App.Module.Ticketing.Contracts.Orders
{
    /// <summary>
    /// Starts at 1, so zero is not a valid control type.
    /// </summary>
    public enum TicketControlTypes
    {
        Name=1,
        Identification=2
    }
}
