namespace Ralranor.App.Module.Ticketing.Contracts.Common
{
    /// <summary>
    /// Parts of an IFOPT stop identifier, ordered from the widest part to the narrowest.
    /// </summary>
    public enum IfoptComponents
    {
        Country,
        Municipal,
        Stop,
        Platform,
        Pole,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        StopLocalId = Stop,
        StopArea = Stop,
        StopGroup = Stop
    }
}
