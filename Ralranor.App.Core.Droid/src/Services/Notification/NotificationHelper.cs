/*
 * Turns notification items into system notifications. Scheduling stores the item's fields as
 * intent extras and sets a wake-up alarm at its date. When the alarm fires,
 * NotificationAlarmReceiver rebuilds the item from those extras and SendNotification shows it.
 * TextToNumber turns each text id into a number that serves as both the alarm's request code and
 * the notification's id, so scheduling, replacing and cancelling the same id all reach the same
 * alarm and notification.
 */
using System;
using Android.App;
using Android.Content;
using AndroidX.Core.App;

namespace Ralranor.App.Core.Droid.Services.Notification
{
    /// <summary>
    /// Creates notification channels, shows notifications and schedules them with the alarm service.
    /// </summary>
    public static class NotificationHelper
    {
        /// <summary>
        /// These extra names are shared by ScheduleNotification and the receiver; changing one side
        /// breaks reading on the other.
        /// </summary>
        internal const string IdExtra = "TicketId";
        internal const string DateExtra = "NotificationDateId";
        internal const string MessageExtra = "Message";
        internal const string TitleExtra = "Title";
        internal const string IconExtra = "IconResourceId";
        internal const string ChannelExtra = "ChannelId";
        internal const string ActivityExtra = "ActivityName";
        internal const string AssemblyExtra = "ActivityAssembly";

        /// <summary>
        /// A stable number for a text id, the same in every run (Java's string hash).
        /// </summary>
        public static int TextToNumber(string text)
        {
            // For example, "ab" gives 31 × 97 + 98 = 3105, and null or an empty string gives 0.
            // Long texts wrap around the int range instead of throwing. Two texts with the same
            // number share one alarm and one notification slot.
            var hash = 0;
            foreach (var c in text ?? string.Empty)
            {
                hash = unchecked(31 * hash + c);
            }

            return hash;
        }

        public static void CreateNotificationChannel(AndroidNotificationItem item)
        {
            // High importance is used when a banner is wanted, and default importance otherwise.
            var channel = new NotificationChannel(item.ChannelId, new Java.Lang.String(item.ChannelTitle),
                item.ShowBanner ? NotificationImportance.High : NotificationImportance.Default)
            {
                Description = item.ChannelMessage,
                LightColor = item.LedColor,
            };
            channel.EnableVibration(item.VibrationEnabled);
            channel.EnableLights(item.UseLedColor);
            ((NotificationManager)item.Context.GetSystemService(Context.NotificationService)).CreateNotificationChannel(channel);
        }

        /// <summary>
        /// Shows the notification now; a tap opens the item's activity with its id, date and message.
        /// </summary>
        public static void SendNotification(AndroidNotificationItem item)
        {
            var context = item.Context;
            // The activity is looked up by its assembly-qualified name: the type name and the
            // assembly joined by a comma.
            var tapIntent = new Intent(context, Type.GetType(item.ActivityName + ", " + item.ActivityAssembly));
            tapIntent.PutExtra(IdExtra, item.Id);
            // The date travels as ticks so it fits in a long extra.
            tapIntent.PutExtra(DateExtra, item.NotificationDate.Ticks);
            tapIntent.PutExtra(MessageExtra, item.Message);

            // The id-derived request code keeps each notification's tap intent separate, and
            // UpdateCurrent replaces the extras of an earlier intent with the same id. Auto-cancel
            // removes the notification once it is tapped.
            var notification = new NotificationCompat.Builder(context, item.ChannelId)
                .SetContentTitle(new Java.Lang.String(item.Title))
                .SetContentText(new Java.Lang.String(item.Message))
                .SetSmallIcon(item.IconResourceId)
                .SetAutoCancel(true)
                .SetContentIntent(PendingIntent.GetActivity(context, TextToNumber(item.Id), tapIntent, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable))
                .Build();

            NotificationManagerCompat.From(context).Notify(TextToNumber(item.Id), notification);
        }

        /// <summary>
        /// Has the alarm service hand the item to NotificationAlarmReceiver at its date.
        /// </summary>
        public static void ScheduleNotification(AndroidNotificationItem item)
        {
            var intent = new Intent(item.Context, typeof(NotificationAlarmReceiver));
            intent.PutExtra(IdExtra, item.Id);
            intent.PutExtra(DateExtra, item.NotificationDate.Ticks);
            intent.PutExtra(MessageExtra, item.Message);
            intent.PutExtra(TitleExtra, item.Title);
            intent.PutExtra(IconExtra, item.IconResourceId);
            intent.PutExtra(ChannelExtra, item.ChannelId);
            intent.PutExtra(ActivityExtra, item.ActivityName);
            intent.PutExtra(AssemblyExtra, item.ActivityAssembly);

            // DateTimeOffset reads a local or unspecified date as local time and a UTC date as
            // UTC, and the result is converted to milliseconds since 1970.
            var triggerAt = new DateTimeOffset(item.NotificationDate).ToUnixTimeMilliseconds();
            // RtcWakeup wakes the device at that wall-clock time.
            AlarmManagerOf(item.Context).Set(AlarmManager.RtcWakeup, triggerAt, AlarmIntent(item.Context, item.Id, intent));
        }

        public static void CancelNotification(Context context, string id)
        {
            // A bare intent for the receiver still matches the scheduled alarm, because pending
            // intents are matched by request code and intent target, not by extras.
            AlarmManagerOf(context).Cancel(AlarmIntent(context, id, new Intent(context, typeof(NotificationAlarmReceiver))));
            // Also removes the notification if it has already been shown.
            NotificationManagerCompat.From(context).Cancel(TextToNumber(id));
        }

        private static AlarmManager AlarmManagerOf(Context context) => (AlarmManager)context.GetSystemService(Context.AlarmService);

        /// <summary>
        /// The same id always gives the same request code, so a new schedule for an id replaces its
        /// earlier alarm.
        /// </summary>
        private static PendingIntent AlarmIntent(Context context, string id, Intent intent) =>
            PendingIntent.GetBroadcast(context, TextToNumber(id), intent, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);
    }

    /// <summary>
    /// Shows a scheduled notification when its alarm goes off.
    /// </summary>
    [BroadcastReceiver(Enabled = true, Exported = false)]
    public class NotificationAlarmReceiver : BroadcastReceiver
    {
        /// <summary>
        /// The receiver is not exported, so only broadcasts from within the app reach it. Missing
        /// extras come back as null strings and 0 numbers, and the date is rebuilt from ticks with
        /// an unspecified kind.
        /// </summary>
        public override void OnReceive(Context context, Intent intent)
        {
            NotificationHelper.SendNotification(new AndroidNotificationItem
            {
                Id = intent.GetStringExtra(NotificationHelper.IdExtra),
                NotificationDate = new DateTime(intent.GetLongExtra(NotificationHelper.DateExtra, 0)),
                Message = intent.GetStringExtra(NotificationHelper.MessageExtra),
                Title = intent.GetStringExtra(NotificationHelper.TitleExtra),
                IconResourceId = intent.GetIntExtra(NotificationHelper.IconExtra, 0),
                ChannelId = intent.GetStringExtra(NotificationHelper.ChannelExtra),
                ActivityName = intent.GetStringExtra(NotificationHelper.ActivityExtra),
                ActivityAssembly = intent.GetStringExtra(NotificationHelper.AssemblyExtra),
                Context = context,
            });
        }
    }
}
