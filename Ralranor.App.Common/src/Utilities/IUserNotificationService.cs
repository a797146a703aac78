/*
 * Loads customer notifications for the wallet and for the ticket shop, each with its own Loaded
 * event, displays them, and records which have already been shown.
 */
using System;
using System.Threading.Tasks;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.Information;

namespace Ralranor.App.Common.Utilities
{
    public interface IUserNotificationService
    {
        Task DisplayNotifications();

        /// <summary>
        /// Marks one notification as already displayed and reports success as a bool.
        /// </summary>
        Task<bool> SetNotificationsAlreadyDisplayedAsync(ICustomerNotification notification);

        Task GetWalletNotificationsAsync();

        event EventHandler WalletNotificationsLoaded;

        Task GetTicketShopNotificationsAsync();

        event EventHandler TicketShopNotificationsLoaded;

        Task UpdateShownUserNotifications();
    }
}
