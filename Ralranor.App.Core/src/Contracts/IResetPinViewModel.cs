/*
 * Bindable view model for resetting the PIN with a password, plus a cancellation flag.
 */
using System.ComponentModel;
using Ralranor.App.Core.Architecture;

namespace Ralranor.App.Core.Contracts
{
    public interface IResetPinViewModel : IViewModel, INotifyPropertyChanged
    {
        string Password { get; set; }

        bool IsCancelled { get; set; }
    }
}
