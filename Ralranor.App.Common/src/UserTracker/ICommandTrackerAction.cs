using System.ComponentModel;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Common.UserTracker
{
    /// <summary>
    /// Builds a tracking string from a command and its view model context.
    /// </summary>
    public interface ICommandTrackerAction
    {
        /// <summary>
        /// Gets which a command with additional information for user tracking.
        /// Used e.g. to track clicks on menu items.
        /// </summary>
        string GetTrackableCommand(INotifyPropertyChanged viewModel, ICommand command, string commandName, string parentId, object commandParameter = null);
    }
}
