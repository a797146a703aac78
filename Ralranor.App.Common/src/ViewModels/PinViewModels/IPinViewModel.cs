/*
 * Declares the bindable surface of a PIN entry screen: texts, images, a header color, a close
 * command, a validate command, and the entered PIN with its length and error state. Implementers
 * report changes through INotifyPropertyChanged so that bound views refresh.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.Api.Core.Contracts;
using System.ComponentModel;

namespace Ralranor.App.Common.ViewModels.PinViewModels
{
    public interface IPinViewModel : IViewModel, INotifyPropertyChanged
    {
        int PinLength { get; set; }

        ITextResource Header { get; set; }

        ITextResource PinLabel { get; }

        ITextResource PinError { get; set; }

        bool PinErrorEnabled { get; set; }

        string Pin { get; set; }

        IImage HidePasswordImage { get; }

        IImage ShowPasswordImage { get; }

        IImage CloseImage { get; }

        ICommand CloseCommand { get; }

        ICommand ValidatePinCommand { get; }

        IColor HeaderColor { get; }
    }
}
