/*
 * Describes a tracked command: the command, its parameter, a path string, and a view model that
 * notifies property changes.
 */
using Ralranor.App.Core.Contracts;
using System.ComponentModel;

namespace Ralranor.App.Core.UserTracking
{
    public interface ICommandTrackerInfo
     {
         ICommand Command { get; set; }
         object CommandParameter { get; set; }
         string CommandPath { get; set; }
         INotifyPropertyChanged ViewModel { get; set; }
     }
}
