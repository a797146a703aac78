namespace Ralranor.App.Module.Ticketing.Contracts.Payment
{
    /// <summary>
    /// Zero is an error, not success, unlike the other error enums.
    /// </summary>
    public enum PrepaidError
    {
        InvalidPayMethodStrategy=0,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        AdyenComponent = 100
    }
}
