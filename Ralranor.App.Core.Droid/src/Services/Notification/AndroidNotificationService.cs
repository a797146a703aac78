/*
 * Schedules local notifications through NotificationHelper and remembers the ids it scheduled so
 * they can be cancelled later. Each incoming item becomes an AndroidNotificationItem, with
 * drawable names resolved to resource ids and the LED color converted, and is then handed to the
 * alarm service. Removing all cancels only the ids this instance recorded, while deleting one
 * cancels that id's alarm and any shown notification. The id set is shared between calls and
 * locked on every access.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Core.Droid.Services.Notification
{
    /// <summary>
    /// The app's local notifications: each is scheduled for its date in its channel and opens the
    /// configured activity when tapped.
    /// </summary>
    public class AndroidNotificationService : INotificationService
    {
        private readonly ICoreApp _coreApp;
        private readonly AndroidNotificationServiceConfig _config;
        /// <summary>
        /// Holds the ids scheduled by this instance and not yet cancelled; the set lives only in
        /// memory.
        /// </summary>
        private readonly HashSet<string> _scheduledIds = new HashSet<string>();

        public AndroidNotificationService(ICoreApp coreApp, AndroidNotificationServiceConfig config)
        {
            _coreApp = coreApp;
            _config = config;
        }

        private Context Context => (Context)TopActivity.Of(_coreApp) ?? Android.App.Application.Context;

        /// <summary>
        /// Completes synchronously, so the returned task is already done. Adding the same id again
        /// replaces its alarm, because the helper derives the alarm from the id.
        /// </summary>
        public Task AddNotifications(List<INotificationItem> notifications)
        {
            var context = Context;
            foreach (var notification in notifications)
            {
                var item = new AndroidNotificationItem
                {
                    Id = notification.Id,
                    Title = notification.Title,
                    Message = notification.Message,
                    IconResourceId = context.Resources.GetIdentifier(notification.Icon, "drawable", context.PackageName),
                    LargeIconResourceId = context.Resources.GetIdentifier(notification.LargeIcon, "drawable", context.PackageName),
                    NotificationDate = notification.Date,
                    VibrationEnabled = notification.Vibrate,
                    PlaySound = notification.PlayDefaultSound,
                    ShowBanner = notification.DisplayBanner,
                    UseLedColor = notification.UseLedColor,
                    LedColor = _coreApp.ConvertColorRes(notification.LedColor),
                    ChannelId = notification.ChannelId,
                    ChannelTitle = notification.ChannelTitle,
                    ChannelMessage = notification.ChannelMessage,
                    ActivityName = _config.FullActivityExtraName,
                    ActivityAssembly = _config.ActivityAssemblyExtraName,
                    Context = context,
                };

                // Scheduling happens before recording, so an id is recorded only when scheduling
                // did not throw.
                NotificationHelper.ScheduleNotification(item);
                lock (_scheduledIds)
                {
                    _scheduledIds.Add(item.Id);
                }
            }

            return Task.CompletedTask;
        }

        public void RemoveAllNotifications()
        {
            string[] ids;
            lock (_scheduledIds)
            {
                // The ids are copied and the set cleared while the lock is held; the cancels run
                // after the lock is released, so it is not held during the system calls.
                ids = new string[_scheduledIds.Count];
                _scheduledIds.CopyTo(ids);
                _scheduledIds.Clear();
            }

            foreach (var id in ids)
            {
                NotificationHelper.CancelNotification(Context, id);
            }
        }

        public void DeleteNotification(string id)
        {
            // A null id is ignored.
            if (id == null)
            {
                return;
            }

            lock (_scheduledIds)
            {
                _scheduledIds.Remove(id);
            }

            NotificationHelper.CancelNotification(Context, id);
        }
    }
}
