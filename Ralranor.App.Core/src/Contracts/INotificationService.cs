namespace Ralranor.App.Core.Contracts
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    /// <summary>
    /// Service for local notifications
    /// </summary>
    public interface INotificationService
    {
        /// <summary>
        /// Adds the notifications
        /// </summary>
        /// <param name="notifications">Notifications.</param>
        Task AddNotifications(List<INotificationItem> notifications);

        /// <summary>
        /// Removes all notifications
        /// </summary>
        void RemoveAllNotifications();

        /// <summary>
        /// Deletes the notification with the given id
        /// </summary>
        /// <param name="id">Id.</param>
        void DeleteNotification(string id);
    }
}
