namespace Ralranor.App.Core.Contracts
{
    using System;
    using Ralranor.App.Core.Contracts.UserInterface.Style;

    /// <summary>
    /// Single notification
    /// </summary>
    public interface INotificationItem
    {
        /// <summary>
        /// Gets the id
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Gets or sets the date
        /// </summary>
        DateTime Date { get; set; }

        /// <summary>
        /// Gets the icon
        /// </summary>
        string Icon { get; }

        /// <summary>
        /// Gets or sets the large icon
        /// </summary>
        string LargeIcon { get; set; }

        /// <summary>
        /// Gets the title
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Gets the message
        /// </summary>
        string Message { get; }

        /// <summary>
        /// Gets the task executed on selection
        /// </summary>
        ICommand ExecuteTask { get; }

        /// <summary>
        /// Gets or sets whether to vibrate
        /// </summary>
        bool Vibrate { get; set; }

        /// <summary>
        /// Gets or sets whether to play the default sound
        /// </summary>
        bool PlayDefaultSound { get; set; }

        /// <summary>
        /// Gets or sets whether to display a banner
        /// </summary>
        bool DisplayBanner { get; set; }

        /// <summary>
        /// Gets or sets whether to use the led color
        /// </summary>
        bool UseLedColor { get; set; }

        /// <summary>
        /// Gets or sets the led color
        /// </summary>
        IColor LedColor { get; set; }

        /// <summary>
        /// Gets or sets the channel id
        /// </summary>
        string ChannelId { get; set; }

        /// <summary>
        /// Gets or sets the channel title
        /// </summary>
        string ChannelTitle { get; set; }

        /// <summary>
        /// Gets or sets the channel message
        /// </summary>
        string ChannelMessage { get; set; }
    }
}
