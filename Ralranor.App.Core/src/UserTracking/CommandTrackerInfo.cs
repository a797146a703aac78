namespace Ralranor.App.Core.UserTracking
{
    using System.ComponentModel;
    using Ralranor.App.Core.Contracts;

    /// <summary>
    /// Tracker info for trackable commands
    /// </summary>
    public class CommandTrackerInfo : ICommandTrackerInfo
    {
        /// <summary>
        /// Gets or sets the view model.
        /// </summary>
        /// <value>The view model.</value>
        public INotifyPropertyChanged ViewModel { get; set; }

        /// <summary>
        /// Gets or sets the command.
        /// </summary>
        /// <value>The command.</value>
        public ICommand Command { get; set; }

        /// <summary>
        /// Gets or sets the command path.
        /// </summary>
        /// <value>The command path.</value>
        public string CommandPath { get; set; }

        /// <summary>
        /// Gets or sets the command parameter.
        /// </summary>
        /// <value>The command parameter.</value>
        public object CommandParameter { get; set; }
    }
}
