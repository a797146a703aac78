/*
 * Bindable view model for choosing a PIN: the new PIN, its required length, and a settable
 * outcome.
 */
using System.ComponentModel;
using Ralranor.App.Core.Architecture;

namespace Ralranor.App.Core.Contracts
{
    public interface IPinSetupViewModel : IViewModel, INotifyPropertyChanged
    {
        bool PinSetupResult { get; set; }

        int PinLength { get; }

        string NewPin { get; set; }
    }
}
