/*
 * Holds one notification: id, icon, title, message and the command to run are fixed by the
 * constructor. The date and the presentation options (vibration, sound, large icon, banner, LED
 * colour, channel details) can be set afterwards and stay false or null until then.
 */
using System;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Core.Services
{
    public class NotificationItem : INotificationItem
    {
        /// <summary>
        /// executeTask is stored as given and exposed through ExecuteTask as an ICommand.
        /// </summary>
        public NotificationItem(string id,
                                DateTime date,
                                string icon,
                                string title,
                                string message,
                                AsyncCommand executeTask)
        {
            Id          = id;
            Date        = date;
            Icon        = icon;
            Title       = title;
            Message     = message;
            ExecuteTask = executeTask;
        }

        public string Id { get; }

        public DateTime Date { get; set; }

        public string Icon { get; }

        public string Title { get; }

        public string Message { get; }

        public ICommand ExecuteTask { get; }

        public bool Vibrate { get; set; }

        public bool PlayDefaultSound { get; set; }

        public string LargeIcon { get; set; }

        public bool DisplayBanner { get; set; }

        public bool UseLedColor { get; set; }

        public IColor LedColor { get; set; }

        public string ChannelId { get; set; }

        public string ChannelTitle { get; set; }

        public string ChannelMessage { get; set; }
    }
}
