/*
 * Holds Android-specific settings on top of the shared subscription notification resources: icon
 * names, channel text, banner and LED options, an activity type and a logging tag.
 */
using System;
using Ralranor.App.Common.Enquiry.Services;
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Common.Enquiry.Droid.Services.Subscriptions
{
    public class AndroidSubscriptionNotificationResources : BaseSubscriptionNotificationResources
    {
        public string IconResourceName { get; set; }
        public string LargeIconResourceName { get; set; }
        public string ChannelTitle { get; set; }
        public string ChannelMessage { get; set; }
        public bool ShowBanner { get; set; }
        public bool UseLedColor { get; set; }
        public IColor LedColor { get; set; }
        /// <summary>
        /// Stores a type, not an instance; nothing here checks what kind of type it is.
        /// </summary>
        public Type ActivityType { get; set; }
        public string LoggingTag { get; set; }
    }
}
