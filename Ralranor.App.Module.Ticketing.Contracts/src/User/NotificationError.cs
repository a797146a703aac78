namespace Ralranor.App.Module.Ticketing.Contracts.User
{
    /// <summary>
    /// Zero means the notification succeeded.
    /// </summary>
    public enum NotificationError
    {
        NoError = 0,
        NotificationError = 1,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        LoadingFailed = NotificationError
    }
}
