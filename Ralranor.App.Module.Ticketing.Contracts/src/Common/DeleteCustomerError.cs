namespace Ralranor.App.Module.Ticketing.Contracts.Common
{
    /// <summary>
    /// Zero means the customer was deleted; other values give the reason it was not.
    /// </summary>
    public enum DeleteCustomerError
    {
        NoError = 0,
        InvalidEmail = 1,
        UnKnownError = 2,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        EmailNotFound = 100
    }
}
