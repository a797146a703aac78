/*
 * Extends the PIN entry contract with two values a setup flow adds: a settable new PIN string and
 * a settable result flag.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.Api.Core.Contracts;
using System.ComponentModel;

namespace Ralranor.App.Common.ViewModels.PinViewModels
{
    public interface IPinSetupViewModel : IPinViewModel, IViewModel, INotifyPropertyChanged
    {
        bool PinSetupResult { get; set; }

        string NewPin { get; set; }
    }
}
