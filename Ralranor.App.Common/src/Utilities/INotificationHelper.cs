/*
 * Adds notifications for wallet items, selects from a sequence of orders those that can get
 * notifications, and returns a notification command for a given gattungsId string.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Common.Utilities
{
    /// <summary>
    /// Notification helper
    /// </summary>
    public interface INotificationHelper
    {
        Task AddNotificationsAsync(IEnumerable<WalletItem> itemsToAdd);

        IEnumerable<Order> GetPossibleNotifications(IEnumerable<Order> orders);

        ICommand GetNotificationCommand(string gattungsId);
    }
}
