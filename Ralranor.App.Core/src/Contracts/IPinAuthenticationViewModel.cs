/*
 * Bindable view model for PIN entry, exposing the required length and current PIN read-only and a
 * settable authentication result.
 */
using System.ComponentModel;
using Ralranor.App.Core.Architecture;

namespace Ralranor.App.Core.Contracts
{
    public interface IPinAuthenticationViewModel : IViewModel, INotifyPropertyChanged
    {
        bool AuthenticationResult { get; set; }

        int PinLength { get; }

        string CurrentPin { get; }
    }
}
