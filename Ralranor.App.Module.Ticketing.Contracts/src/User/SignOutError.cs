namespace Ralranor.App.Module.Ticketing.Contracts.User
{
    /// <summary>
    /// Zero means the account was signed out.
    /// </summary>
    public enum SignOutError
    {
        NoError = 0,
        AccountNotFound = 1,
        InvalidData = 2,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        DeregistrationFailed = 100
    }
}
