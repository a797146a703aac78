namespace Ralranor.App.Module.VasWebApi.Models.Information
{
    /// <summary>
    /// All is 0, which is also the default value.
    /// </summary>
    public enum NotificationPlatform
    {
        All = 0,
        Android = 1,
        Ios = 2,
        // Name the shared app (007 UserNotificationService) uses.
        Both = All
    }

    /// <summary>
    /// Default is 0; the other values choose where the notification is shown.
    /// </summary>
    public enum NotificationTypes
    {
        Default = 0,
        AsWalletItem = 1,
        AsTicketShopItem = 2,
        // Names the shared app (007 UserNotificationService) uses.
        Wallet = AsWalletItem, TicketShop = AsTicketShopItem
    }
}
