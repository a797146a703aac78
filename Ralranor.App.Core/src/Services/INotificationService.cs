/*
 * Contract for adding a batch of notifications asynchronously, clearing all of them, or deleting
 * one by its string id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralranor.App.Core.Services
{
    public interface INotificationService
    {
        Task AddNotifications(List<NotificationItem> notifications);
        void RemoveAllNotifications();
        void DeleteNotification(string id);
    }
}
