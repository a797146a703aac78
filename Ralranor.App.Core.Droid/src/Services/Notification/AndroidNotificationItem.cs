using System;
using Android.Content;

namespace Ralranor.App.Core.Droid.Services.Notification
{
    /// <summary>
    /// One notification as Android shows it: texts, icons, the channel it is filed under and the
    /// activity (by name and assembly) that a tap opens.
    /// </summary>
    public class AndroidNotificationItem
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
        public int IconResourceId { get; set; }
        public int LargeIconResourceId { get; set; }
        public DateTime NotificationDate { get; set; }
        public bool VibrationEnabled { get; set; }
        public bool PlaySound { get; set; }
        public bool ShowBanner { get; set; }
        public bool UseLedColor { get; set; }
        public int LedColor { get; set; }
        public string ChannelId { get; set; }
        public string ChannelTitle { get; set; }
        public string ChannelMessage { get; set; }
        public string ActivityName { get; set; }
        public string ActivityAssembly { get; set; }
        public Context Context { get; set; }
    }

    /// <summary>
    /// The app's notification settings: the activity that a tapped notification opens, and the log tag.
    /// </summary>
    public class AndroidNotificationServiceConfig
    {
        public string FullActivityExtraName { get; set; }
        public string ActivityAssemblyExtraName { get; set; }
        public string LoggingTag { get; set; }
    }
}
