namespace Ralranor.App.Module.Ticketing.Contracts.User
{
    /// <summary>
    /// Zero means the notification succeeded.
    /// </summary>
    public enum NotificationError
    {
        NoError = 0,
        NotificationError = 1
    }
}
